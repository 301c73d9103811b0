/*
 * Each test drives the game as a player would and then checks what the game shows, saves or
 * prints. Scene.Load builds GameScene on a fresh preferences file unless told to keep it.
 * StartSingle and StartBattle press a start button and wait 2.1 seconds. Game time moves through
 * Scene.Run and Engine.Run, or frame by frame through Engine.Frame and Scene.Made. Sounds, ads and
 * store links appear as console lines, so Scene.Printed and Scene.Run capture the output and the
 * tests look for those lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job: taps as a player would, then what the player would see or the game keeps.</summary>
public class JobTests
{
    /// <summary>
    /// Player1 is placed at x = -25.6, which the game treats as outside the arena. After 0.5 s
    /// PlayerPref[1] is hidden and Player_win goes up by one.
    /// </summary>
    [Fact]
    public void Battle_a_player_on_the_boundary_gives_the_other_a_win_and_the_third_ends_the_match()
    {
        Scene.Load();
        Scene.StartBattle();
        GameUI ui = GameUI.instance;
        Assert.Equal("ROUND 1", ui.menttxt.text);
        Assert.True(ui.PlayerPref[0].activeSelf && ui.PlayerPref[1].activeSelf);

        // The win stars light at indices 0, 1 and 2 in turn. The third win shows the final message
        // and starts no further round.
        for (int win = 1; win <= 3; win++)
        {
            Player1.instance.transform.position = new Vector3(-25.6f, 1, 0);
            Scene.Run(0.5f);
            Assert.False(ui.PlayerPref[1].activeSelf);
            Assert.Equal(win, ui.Player_win);
            Assert.True(ui.WinStarImg[win - 1].gameObject.activeSelf);
            if (win < 3)
            {
                Assert.Equal("PLAYER1 WIN", ui.menttxt.text);
                // The next round's message comes within 2.5 s. Both players are back after another
                // 2.1 s.
                Scene.Run(2.5f);
                Assert.Equal("ROUND " + (win + 1), ui.menttxt.text);
                Scene.Run(2.1f);
                Assert.True(ui.PlayerPref[0].activeSelf && ui.PlayerPref[1].activeSelf);
            }
        }
        Assert.Equal("PLAYER1 FINAL WIN", ui.menttxt.text);
        // The match ends 3 s after the final win, and the scene is loaded again. GameUI.instance
        // is then a new object with the menu showing.
        Scene.Run(3);
        Assert.NotSame(ui, GameUI.instance);
        Assert.True(GameUI.instance.MenuObj.activeSelf);
    }

    [Fact]
    public void Single_play_shows_the_best_score_an_enemy_chases_a_hit_scores_and_game_over_saves_a_better_best()
    {
        Scene.Load();
        Scene.StartSingle();
        // Scene.Load deleted the preferences, so the best score starts at 0.
        Assert.Equal("KILL ALL ENEMY\nBEST : 0", GameUI.instance.menttxt.text);
        Assert.False(GameUI.instance.PlayerPref[1].activeSelf);

        Scene.Run(5);
        // Single throws unless exactly one enemy is active 5 s into the game.
        Transform enemy = Scene.Tagged("Enemy").Single().transform, player = Player.instance.transform;
        Vector3 from = enemy.position, toward = player.position - from;
        Scene.Run(0.5f);
        Vector3 moved = enemy.position - from;
        // A positive dot product in the x-z plane means the enemy moved toward the player. Height
        // is ignored.
        Assert.True(moved.x * toward.x + moved.z * toward.z > 0);

        // The enemy is put 5 units straight ahead of the player. A 0.5 s hold and then a release
        // is enough to destroy it. The check relies on == null being true for a destroyed object.
        enemy.position = player.position + player.forward * 5;
        Player.instance.TriggerHoldBtn();
        Scene.Run(0.5f);
        Player.instance.TriggerReleaseBtn();
        Assert.True(enemy == null);
        Assert.Equal("1", GameUI.instance.ScoreTxt.text);

        // With the HP bar at 0.1, an enemy dropped on the player ends the game within a second.
        // The score of 1 is saved as BEST.
        Player.instance.PlayerHPImg.fillAmount = 0.1f;
        Scene.Drop(GameUI.instance.EnemyPref[0], Player.instance);
        Scene.Run(1);
        Assert.Equal("GAME OVER", GameUI.instance.menttxt.text);
        Assert.Equal(1, EncryptedPlayerPrefs.GetInt("BEST", 0));

        // The second start is not preceded by Scene.Load, so the preferences file survives and the
        // saved best of 1 is shown.
        Scene.Run(3);
        Scene.StartSingle();
        Assert.Equal("KILL ALL ENEMY\nBEST : 1", GameUI.instance.menttxt.text);
    }

    [Fact]
    public void Co_op_brings_both_players_and_enemies_of_both_kinds_and_keeps_its_own_best()
    {
        Scene.Load();
        // BEST2 is set to 4 and then shown at the start, so the two-player mode reads its own key.
        EncryptedPlayerPrefs.SetInt("BEST2", 4);
        GameUI.instance.StartGame_2play();
        Scene.Run(2.1f);
        GameUI ui = GameUI.instance;
        Assert.Equal("KILL ALL ENEMY\nBEST : 4", ui.menttxt.text);
        Assert.True(ui.PlayerPref[0].activeSelf && ui.PlayerPref[1].activeSelf);

        // Spawns every 0.2 s and super mode on both players keep enemies from ending the game. The
        // loop runs at most 80 × 0.1 = 8 s and stops once both tags have been seen.
        ui.enemygentime = 0.2f;
        Player.instance.isSupermode = Player1.instance.isSupermode = true;
        bool enemy = false, enemy1 = false;
        for (int i = 0; i < 80 && !(enemy && enemy1); i++)
        {
            Scene.Run(0.1f);
            enemy |= Scene.Tagged("Enemy").Any();
            enemy1 |= Scene.Tagged("Enemy1").Any();
        }
        Assert.True(enemy && enemy1);

        // Only the first player loses super mode, so the dropped enemy hits that player. The score
        // of 5 goes to BEST2, and BEST keeps the default of a fresh file.
        ui.score = 5;
        Player.instance.isSupermode = false;
        Player.instance.PlayerHPImg.fillAmount = 0.1f;
        Scene.Drop(ui.EnemyPref[0], Player.instance);
        Scene.Run(1);
        Assert.Equal("GAME OVER", ui.menttxt.text);
        Assert.Equal(5, EncryptedPlayerPrefs.GetInt("BEST2", 0));
        Assert.Equal(0, EncryptedPlayerPrefs.GetInt("BEST", 0));
    }

    [Fact]
    public void Driving_drifts_forward_the_buttons_speed_up_and_hold_back_and_TurnLeft_flips_the_steering()
    {
        Scene.Load();
        Scene.StartSingle();
        Player player = Player.instance;
        // Drive gives the change in x over one second of game time.
        float Drive()
        {
            float x = player.transform.position.x;
            Scene.Run(1);
            return player.transform.position.x - x;
        }
        // Idle, the car drifts about 3.5 units a second. MoveGoOn doubles this to 7, and
        // MoveBackOn holds it at 0. The precision of 1 allows for frame rounding.
        Assert.Equal(3.5, Drive(), 1);
        player.MoveGoOn();
        Assert.Equal(7, Drive(), 1);
        player.MoveGoOff();
        player.MoveBackOn();
        Assert.Equal(0, Drive(), 1);
        player.MoveBackOff();

        // Half a second of TurnRight gives -10. After TurnLeft, the same TurnRight gives 90, so
        // the steering is flipped.
        player.TurnRight();
        Scene.Run(0.5f);
        Assert.Equal(-10, player.currentRotation, 0);
        player.TurnLeft();
        player.TurnRight();
        Scene.Run(0.5f);
        Assert.Equal(90, player.currentRotation, 0);
    }

    [Fact]
    public void Shooting_fires_at_the_guns_shotspeed_with_a_sound_and_a_single_gun_needs_a_release()
    {
        Scene.Load();
        Scene.StartSingle();
        // Holding the trigger for 1.5 s gives about ten bullets, one per 0.15 s. The range allows
        // one shot either way for frame alignment.
        Player.instance.TriggerHoldBtn();
        int shots = 0;
        string printed = Scene.Printed(() => shots = Scene.Made("Bullet(Clone)", 1.5f));
        Assert.InRange(shots, 9, 11);
        // Each bullet prints exactly one "sound: pistol" line. Count compares whole trimmed lines.
        Assert.Equal(shots, Scene.Count(printed, "sound: pistol"));
        Assert.Contains(Engine.Live(), o => o.name == "Flash" && o.activeInHierarchy);

        // Item number 5 picked from slot 1 selects a gun that fires once per press. Holding for a
        // further second gives only one bullet.
        Player.instance.itemnumbers[1] = 5;
        Player.instance.SelectItem_2();
        Assert.Equal(1, Scene.Made("Bullet(Clone)", 1));
        Player.instance.TriggerReleaseBtn();
        // The frame between the release and the next hold lets the game see the trigger go up.
        // After that, the next hold fires exactly one more bullet over 2 s.
        Engine.Frame();
        Player.instance.TriggerHoldBtn();
        Assert.Equal(1, Scene.Made("Bullet(Clone)", 2));
    }

    [Fact]
    public void A_shot_lowers_the_other_players_HP_by_the_guns_shotpower_and_an_empty_bar_ends_the_round()
    {
        Scene.Load();
        Scene.StartBattle();
        // Shoot puts the players 6 units apart on x and holds the trigger for one frame. It then
        // releases and waits 0.5 s for the bullet to land.
        void Shoot(System.Action hold, System.Action release)
        {
            Player.instance.transform.position = new Vector3(-3, 1, 0);
            Player1.instance.transform.position = new Vector3(3, 1, 0);
            hold();
            Engine.Frame();
            release();
            Scene.Run(0.5f);
        }
        Shoot(Player.instance.TriggerHoldBtn, Player.instance.TriggerReleaseBtn);
        // The defaults take 0.12 off the target, and the shooter keeps a full bar.
        Assert.Equal(1 - 0.12, Player1.instance.PlayerHPImg.fillAmount, 3);
        Assert.Equal(1, Player.instance.PlayerHPImg.fillAmount);

        // Player 2's shot: 0.12 * (1 + 0.5) - 0.05.
        Player1.instance.Attack = 0.5f;
        Player.instance.Defense = 0.05f;
        Shoot(Player1.instance.TriggerHoldBtn, Player1.instance.TriggerReleaseBtn);
        Assert.Equal(1 - 0.13, Player.instance.PlayerHPImg.fillAmount, 3);
        // The second shot is worth the same 0.13 and empties the 0.1 bar. PlayerPref[0] is hidden,
        // and the other player's star lights at index 3.
        Player.instance.PlayerHPImg.fillAmount = 0.1f;
        Shoot(Player1.instance.TriggerHoldBtn, Player1.instance.TriggerReleaseBtn);
        Assert.False(GameUI.instance.PlayerPref[0].activeSelf);
        Assert.Equal("PLAYER2 WIN", GameUI.instance.menttxt.text);
        Assert.True(GameUI.instance.WinStarImg[3].gameObject.activeSelf);
    }

    [Fact]
    public void Items_fill_the_gauge_by_level_open_the_item_box_and_apply_the_pick_storm_and_heart()
    {
        Scene.Load();
        // No item, big item or heart appears in the menu. Some do within 3 s of a started game.
        Scene.Run(3);
        Assert.Empty(Scene.Tagged("Item").Concat(Scene.Tagged("Bigitem")).Concat(Scene.Tagged("Heart")));
        Scene.StartSingle();
        Scene.Run(3);
        Assert.NotEmpty(Scene.Tagged("Item").Concat(Scene.Tagged("Bigitem")).Concat(Scene.Tagged("Heart")));

        Player player = Player.instance;
        StarSpawnCtrl stars = StarSpawnCtrl.instance;
        Image gauge = GameUI.instance.ItemGaugebar[0];
        string printed = Scene.Printed(() =>
        {
            // Engine.Run is used rather than Scene.Run, because Scene.Run would capture the sounds
            // itself and hide them from the outer Printed. Each drop adds 0.2: 0.2, 0.4, 0.6, 0.8.
            for (int i = 1; i <= 4; i++)
            {
                Scene.Drop(stars.ItemPref, player);
                Engine.Run(0.1f);
                Assert.Equal(0.2 * i, gauge.fillAmount, 3);
            }
        });
        Assert.Equal(4, Scene.Count(printed, "sound: itemget"));
        Assert.False(player.ItemBoxObj.activeSelf);
        // The fifth item fills the gauge, resets it to 0, raises the level to LV.1 and opens the
        // item box. At that level an item adds 0.17 rather than 0.2.
        Scene.Drop(stars.ItemPref, player);
        Scene.Run(0.1f);
        Assert.Equal(0, gauge.fillAmount);
        Assert.Equal("LV.1", GameUI.instance.Player_Leveltxt.text);
        Assert.True(player.ItemBoxObj.activeSelf);
        Scene.Drop(stars.ItemPref, player);
        Scene.Run(0.1f);
        Assert.Equal(0.17, gauge.fillAmount, 3);

        // Item number 8 from slot 1 closes the box and sets gunindex 5. Within 0.1 s the bazooka
        // replaces the pistol.
        player.itemnumbers[1] = 8;
        player.SelectItem_2();
        Assert.False(player.ItemBoxObj.activeSelf);
        Assert.Equal(5, player.gunindex);
        Scene.Run(0.1f);
        Assert.Contains(Engine.Live(), o => o.name == "bazooka(Clone)");
        Assert.DoesNotContain(Engine.Live(), o => o.name == "pistol(Clone)");

        // A big item on a 0.17 gauge also raises the level, to LV.2. The storm sound then comes
        // within 2.5 s.
        Scene.Drop(stars.BigitemPref, player);
        Scene.Run(0.1f);
        Assert.Equal("LV.2", GameUI.instance.Player_Leveltxt.text);
        Assert.Equal(0, gauge.fillAmount);
        Assert.True(player.ItemBoxObj.activeSelf);
        Assert.Contains("sound: storm", Scene.Run(2.5f));

        // A heart restores 0.3 of HP: 0.5 becomes 0.8.
        player.PlayerHPImg.fillAmount = 0.5f;
        Assert.Contains("sound: heart", Scene.Printed(() =>
        {
            Scene.Drop(stars.HeartPref, player);
            Engine.Run(0.1f);
        }));
        Assert.Equal(0.8, player.PlayerHPImg.fillAmount, 3);
    }

    [Fact]
    public void A_minion_trails_the_player_and_shoots_every_minionShotSpeed()
    {
        Scene.Load();
        Scene.StartSingle();
        // Item_GetMinion adds exactly one body part, or Single throws.
        Player.instance.Item_GetMinion();
        Transform minion = Player.instance.bodyParts.Single(), player = Player.instance.transform;
        Scene.Run(1);
        Vector3 behind = player.position - minion.position;
        Assert.InRange(behind.magnitude, 0.5f, 2);
        // A positive x-z dot product of the minion-to-player vector with forward places the minion
        // behind the player.
        Assert.True(behind.x * player.forward.x + behind.z * player.forward.z > 0);
        // Exactly one minion bullet appears in the next 2.2 s, then one more in the following 3 s.
        Assert.Equal(1, Scene.Made("Bullet(Clone)", 2.2f));
        Assert.Equal(1, Scene.Made("Bullet(Clone)", 3));
    }

    [Fact]
    public void Pause_stops_game_time_and_the_music_and_a_second_tap_resumes_both()
    {
        Scene.Load();
        Scene.StartSingle();
        GameUI ui = GameUI.instance;
        // The first PauseGame pauses the music and shows the pause panel. A second of Run then
        // changes neither Time.time nor the player's x.
        Assert.Contains("sound paused: bgm", Scene.Printed(ui.PauseGame));
        Assert.True(ui.PauseObj.activeSelf);
        float time = Time.time;
        Vector3 at = Player.instance.transform.position;
        Scene.Run(1);
        Assert.Equal(time, Time.time);
        Assert.Equal(at.x, Player.instance.transform.position.x);

        // The second tap resumes the music, and Time.time gains the full second again.
        Assert.Contains("sound: bgm", Scene.Printed(ui.PauseGame));
        Assert.False(ui.PauseObj.activeSelf);
        Scene.Run(1);
        Assert.Equal(time + 1, Time.time, 3);
        Assert.NotEqual(at.x, Player.instance.transform.position.x);
    }

    [Fact]
    public void Sound_off_in_the_settings_stops_the_music_silences_shots_and_outlives_a_reload()
    {
        Scene.Load();
        GameUI.instance.OpenSettingObj();
        Assert.Equal("ON", GameUI.instance.Soundtxt.text);
        Assert.True(GameUI.instance.SettingObj.activeSelf && !GameUI.instance.MenuObj.activeSelf);
        // SoundClick on ON stops the music and shows OFF.
        Assert.Contains("sound stopped: bgm", Scene.Printed(GameUI.instance.SoundClick));
        Assert.Equal("OFF", GameUI.instance.Soundtxt.text);
        GameUI.instance.CloseSettingObj();

        Scene.StartSingle();
        // A pause and resume does not restart the music while sound is off.
        Assert.DoesNotContain("sound: bgm", Scene.Printed(() => { GameUI.instance.PauseGame(); GameUI.instance.PauseGame(); }));
        Player.instance.TriggerHoldBtn();
        // With sound off, a second of firing prints no line with "sound:" at all.
        Assert.DoesNotContain("sound:", Scene.Run(1));

        // Load(true) keeps the preferences file, so the OFF setting is read back and the music
        // stays silent.
        Assert.DoesNotContain("sound: bgm", Scene.Printed(() => Scene.Load(true)));
        GameUI.instance.OpenSettingObj();
        Assert.Equal("OFF", GameUI.instance.Soundtxt.text);
    }

    [Fact]
    public void OpenMarket_opens_the_store_page_of_the_platform()
    {
        Scene.Load();
        // Scene.Load set Android, so this opens the Android store page. IPhonePlayer switches to
        // the iPhone store address.
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID", Scene.Printed(GameUI.instance.OpenMarket));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Contains("Open URL: itms-apps://itunes.apple.com/app/idYOUR_APP_ID", Scene.Printed(GameUI.instance.OpenMarket));
    }

    [Fact]
    public void Escape_brings_back_the_menu_from_a_game_and_quits_from_the_menu()
    {
        Scene.Load();
        Scene.StartSingle();
        GameUI ui = GameUI.instance;
        // Escape during a game loads the scene again, so the GameUI is new and the menu shows, but
        // the application does not quit.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.NotSame(ui, GameUI.instance);
        Assert.True(GameUI.instance.MenuObj.activeSelf);
        Assert.False(Engine.quit);
        // The reloaded menu can still start a battle.
        GameUI.instance.StartGame();
        Assert.Equal("ROUND 1", GameUI.instance.menttxt.text);
        Scene.Load();

        // After a fresh load the menu is showing, and Escape there sets Engine.quit.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Starting_a_game_zooms_the_camera_in_from_15_to_about_8_6()
    {
        Scene.Load();
        Camera camera = UnityEngine.Object.FindObjectOfType<Camera>();
        // The menu camera shows an orthographic size of 15. It is about 8.6 after 1.5 s of a
        // started game.
        Assert.Equal(15, camera.orthographicSize);
        GameUI.instance.StartGame();
        Scene.Run(1.5f);
        Assert.Equal(8.6, camera.orthographicSize, 1);
    }

    [Fact]
    public void Every_second_start_shows_an_ad_unless_the_no_ads_purchase_is_recorded()
    {
        Scene.Load();
        // The first start of a fresh file shows no ad. Load(true) keeps the start count, so the
        // second start shows one.
        Assert.DoesNotContain("showing ad", Scene.Printed(GameUI.instance.StartGame));
        Scene.Load(true);
        Assert.Contains("Unity Ads stand-in: showing ad rewardedVideo", Scene.Printed(GameUI.instance.StartGame));

        // A plain "ADBUY=1" line written into the file is not taken as a purchase: the no-ads
        // button stays and an ad still shows.
        File.AppendAllText(Scene.prefs, "ADBUY=1\n");
        Scene.Load(true);
        Assert.True(GameUI.instance.NoADBuyBtn.activeSelf);
        EncryptedPlayerPrefs.SetInt("Playnum", 3);
        Assert.Contains("showing ad", Scene.Printed(GameUI.instance.StartGame));

        // Only the value written through EncryptedPlayerPrefs.SetInt hides the button and stops
        // the ad.
        EncryptedPlayerPrefs.SetInt("ADBUY", 1);
        Scene.Load(true);
        Assert.False(GameUI.instance.NoADBuyBtn.activeSelf);
        EncryptedPlayerPrefs.SetInt("Playnum", 5);
        Assert.DoesNotContain("showing ad", Scene.Printed(GameUI.instance.StartGame));
    }

    [Fact]
    public void SignIn_reaches_the_sign_in_service_and_its_answer()
    {
        Scene.Load();
        GPGCtrl gpg = UnityEngine.Object.FindObjectOfType<GPGCtrl>();
        // With no account, SignIn prints a line saying so.
        Assert.Contains("no account can sign in here", Scene.Printed(gpg.SignIn));
    }

    [Fact]
    public void The_character_jumps_once_per_press_and_goes_flat_when_the_first_player_drives_into_it()
    {
        Scene.Load();
        ChracCtrl charac = UnityEngine.Object.FindObjectOfType<ChracCtrl>();
        Rigidbody body = charac.GetComponent<Rigidbody>();
        // One frame after the jump button, the vertical speed is between 24 and 25. A frame later
        // it is lower, and after 6 s the character is back at y = 0.
        charac.CharacJumpBtn();
        Engine.Frame();
        float rising = body.velocity.y;
        Assert.InRange(rising, 24, 25);
        Engine.Frame();
        Assert.True(body.velocity.y < rising);
        Scene.Run(6);
        Assert.Equal(0, charac.transform.position.y);

        Assert.True(charac.CharacObj.activeSelf);

        // Two seconds into a single game, the first player's car has reached the character. It
        // swaps to its flat form.
        Scene.StartSingle();
        Scene.Run(2);
        Assert.False(charac.CharacObj.activeSelf);
        Assert.True(charac.FlatCharacObj.activeSelf);
    }
}
