/*
 * These tests call the game's rule methods directly and check the numbers that the job tests
 * depend on. They cover damage, item upgrades, item draws, win stars, spawning, the best score and
 * item messages. Each test starts with Scene.Load, and most start a game first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// With Attack 0.1 and Defense 0.1, a hit of 0.2 costs 0.2 × 1.1 − 0.1 = 0.12. With Defense 0.5
    /// the result would be −0.28, so the floor of 0.1 applies: 0.12 + 0.1 = 0.22.
    /// </summary>
    [Fact]
    public void Damage_takes_the_others_Attack_and_Defense_keeps_a_floor_of_0_1_and_none_lands_in_super_mode()
    {
        Scene.Load();
        Scene.StartBattle();
        Player player = Player.instance;
        Player1.instance.Attack = 0.1f;
        player.Defense = 0.1f;
        player.Damage(0.2f);
        Assert.Equal(1 - 0.12, player.PlayerHPImg.fillAmount, 3);
        player.Defense = 0.5f;
        player.Damage(0.2f);
        Assert.Equal(1 - 0.22, player.PlayerHPImg.fillAmount, 3);

        // Item_NoDamage blocks the hit. After 10.1 s the next hit lands at the 0.1 floor, giving
        // 0.32.
        player.Item_NoDamage();
        player.Damage(0.2f);
        Assert.Equal(1 - 0.22, player.PlayerHPImg.fillAmount, 3);
        Scene.Run(10.1f);
        player.Damage(0.2f);
        Assert.Equal(1 - 0.32, player.PlayerHPImg.fillAmount, 3);

        // Alone, the other player's Attack no longer counts.
        GameUI.instance.PlayerPref[1].SetActive(false);
        Player1.instance.Attack = 0.1f;
        player.Defense = 0.05f;
        player.Damage(0.2f);
        // 0.2 − 0.05 = 0.15 with no Attack factor, which makes 0.32 + 0.15 = 0.47.
        Assert.Equal(1 - 0.47, player.PlayerHPImg.fillAmount, 3);
    }

    [Fact]
    public void Item_upgrades_climb_their_ladders_and_stop_at_their_limits()
    {
        Scene.Load();
        Scene.StartSingle();
        Player player = Player.instance;

        var ladder = new List<(int, int)>();
        for (int i = 0; i < 7; i++)
        {
            player.Item_PlusBullet();
            ladder.Add((player.bulletspawnstart, player.bulletspawnend));
        }
        // The seventh call repeats (0, 7), so the ladder ends there.
        Assert.Equal(new[] { (1, 3), (0, 3), (1, 5), (0, 5), (1, 7), (0, 7), (0, 7) }, ladder);

        var speeds = new List<float>();
        for (int i = 0; i < 3; i++)
        {
            player.Item_ShotSpeedUp();
            speeds.Add(GameUI.instance.shotspeed[0]);
        }
        // Each step multiplies the shot interval by 0.8: 0.12 × 0.8 = 0.096. The next would be
        // 0.0768, so it stops at the floor of 0.09. Rounding to four places avoids float noise.
        Assert.Equal(new[] { 0.12f, 0.096f, 0.09f }, speeds.Select(s => (float)System.Math.Round(s, 4)));

        player.minionShotSpeed = 0.8f;
        player.Item_MinionShotSpeedUp();
        // The second upgrade stops at 0.5.
        Assert.Equal(0.6, player.minionShotSpeed, 3);
        player.Item_MinionShotSpeedUp();
        Assert.Equal(0.5, player.minionShotSpeed, 3);

        for (int i = 0; i < 6; i++)
            player.Item_Size();
        Assert.Equal(1.4, player.transform.localScale.x, 3);
    }

    [Fact]
    public void SetItem_draws_each_slot_from_its_own_range_with_its_picture()
    {
        Scene.Load();
        Scene.StartSingle();
        Player player = Player.instance;
        var drawn = new[] { new HashSet<int>(), new HashSet<int>(), new HashSet<int>() };
        // The check is statistical: 300 draws make a missed number in any slot unlikely. Slot 0
        // draws 0–4, slot 1 draws 5–9 and slot 2 draws 10–16. Each button shows ItemImgs at its
        // number.
        for (int i = 0; i < 300; i++)
        {
            player.SetItem();
            for (int slot = 0; slot < 3; slot++)
            {
                drawn[slot].Add(player.itemnumbers[slot]);
                Assert.Same(player.ItemImgs[player.itemnumbers[slot]], player.ItemBtns[slot].image.sprite);
            }
        }
        Assert.Equal(Enumerable.Range(0, 5), drawn[0].OrderBy(n => n));
        Assert.Equal(Enumerable.Range(5, 5), drawn[1].OrderBy(n => n));
        Assert.Equal(Enumerable.Range(10, 7), drawn[2].OrderBy(n => n));
    }

    [Fact]
    public void SetWinStar_lights_the_first_players_stars_from_0_and_the_seconds_from_3()
    {
        Scene.Load();
        Scene.StartBattle();
        GameUI ui = GameUI.instance;
        ui.Player_win = 2;
        ui.Player1_win = 1;
        ui.SetWinStar();
        // Two first-player wins light indices 0 and 1. One second-player win lights index 3.
        Assert.Equal(new[] { true, true, false, true, false, false }, ui.WinStarImg.Select(s => s.gameObject.activeSelf));
    }

    [Fact]
    public void Single_play_spawns_one_enemy_per_enemygentime()
    {
        Scene.Load();
        Scene.StartSingle();
        // One enemy appears in the first 5.1 s, and exactly one more in the next 5 s.
        Assert.Equal(1, Scene.Made("Enemy(Clone)", 5.1f));
        Assert.Equal(1, Scene.Made("Enemy(Clone)", 5));
    }

    [Fact]
    public void UpdateBestScore_saves_only_a_better_score()
    {
        Scene.Load();
        EncryptedPlayerPrefs.SetInt("BEST", 5);
        Scene.StartSingle();
        Enemy enemy = Scene.Drop(GameUI.instance.EnemyPref[0], Player.instance).GetComponent<Enemy>();
        // One frame lets the dropped enemy start before its method is called. A score of 3 keeps
        // the best of 5, while 6 replaces it.
        Engine.Frame();
        GameUI.instance.score = 3;
        enemy.UpdateBestScore();
        Assert.Equal(5, EncryptedPlayerPrefs.GetInt("BEST", 0));
        GameUI.instance.score = 6;
        enemy.UpdateBestScore();
        Assert.Equal(6, EncryptedPlayerPrefs.GetInt("BEST", 0));
    }

    [Fact]
    public void Player_two_Exp_Up_raises_its_gauge_gain_and_its_message_clears_player_ones()
    {
        Scene.Load();
        Scene.StartBattle();
        Player1.instance.Item_ExpUp();
        Scene.Drop(StarSpawnCtrl.instance.ItemPref, Player1.instance);
        Scene.Run(1.1f);
        // After Item_ExpUp, one item fills the second gauge by 0.2 × 1.1 = 0.22.
        Assert.Equal(0.2 * 1.1, GameUI.instance.ItemGaugebar[1].fillAmount, 3);

        Player.instance.Item_SpeedUp();
        Player1.instance.Item_SpeedUp();
        // The second player's SPEED UP message empties the first player's text.
        Assert.Equal(string.Empty, Player.instance.ItemExplainTxt.text);
        Assert.Equal("Player2 SPEED UP", Player1.instance.ItemExplainTxt.text);
    }
}
