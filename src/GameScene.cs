using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's one scene, "GameScene", built in code with the engine's own calls: the objects and
/// references that the scripts look up or are handed, with blank placeholders for art and sound.
/// Prefabs sit under one inactive holder, so they neither run nor are found by tag.
/// </summary>
public static class GameScene
{
    static readonly string[] itemNames = { "SpeedUp", "AttackUp", "ShotGun", "DefenseUp", "ExpUp", "CamoSniper", "PlusBullet", "MoreHPRecover", "Bazooka", "AllStateUp", "ShotSpeedUp", "MachineGun", "GetMinion", "NoDamage", "UziGun", "MinionShotSpeedUp", "Size" };
    static readonly string[] gunNames = { "pistol", "machinegun", "shotgun", "sniper", "uzi", "bazooka" };
    // 0 Auto, 1 Burst, 2 Single, for guns 0 to 5
    static readonly int[] fireModes = { 0, 0, 2, 2, 1, 2 };

    public static void Build()
    {
        // GameUI is made first, so its Start (Encrypt) runs before any script reads a preference.
        GameUI ui = Make("GameUI").AddComponent<GameUI>();

        Transform prefabs = Make("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        GameObject particle = Make("Particle", prefabs);

        // The arena: the ground, a boundary that a player loses on, walls beyond it that stop
        // shots, a few obstacles and six spawn points.
        Solid("Ground", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 44));
        for (int i = -1; i <= 1; i += 2)
        {
            Solid("Boundry", new Vector3(26 * i, 2, 0), new Vector3(1, 4, 37));
            Solid("Boundry", new Vector3(0, 2, 18 * i), new Vector3(53, 4, 1));
            Solid("Wall", new Vector3(28 * i, 2, 0), new Vector3(2, 4, 42));
            Solid("Wall", new Vector3(0, 2, 20 * i), new Vector3(58, 4, 2));
            Solid("Obs", new Vector3(8 * i, 1, 6 * i), new Vector3(2, 2, 2));
        }
        GameObject[] spawnPoints = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            spawnPoints[i] = Make("SpawnPoint", null, "Untagged", new Vector3(12 * (i % 3) - 12, 1, i < 3 ? 12 : -12));
        }
        Make("PlayerPos", null, "PlayerPos", new Vector3(-20, 1, 0));
        Make("Player1Pos", null, "Player1Pos", new Vector3(20, 1, 0));

        GameObject cam = Make("Main Camera", null, "MainCamera", new Vector3(0, 30, 0));
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraCtrl>();

        // The menu, the panels and the message box.
        ui.MenuObj = Make("Menu");
        ui.NoADBuyBtn = Make("NoADBuyBtn", ui.MenuObj.transform);
        ui.NoADBuyBtn.AddComponent<Button>();
        ui.GameUIObj = Hidden(Make("GameUIObj"));
        ui.PauseObj = Hidden(Make("Pause"));
        ui.SettingObj = Hidden(Make("Setting"));
        ui.Soundtxt = Text("Soundtxt", ui.SettingObj.transform);
        ui.MessageBox = Make("MessageBox").AddComponent<RectTransform>();
        ui.MessageBox.anchoredPosition = Vector2.up * -300;
        ui.menttxt = Text("menttxt", ui.MessageBox);
        ui.fadeplane = Make("FadePlane").AddComponent<Image>();
        ui.fadeplane.color = Color.clear;
        ui.ScoreTxt = Text("ScoreTxt", ui.GameUIObj.transform);
        ui.WinStarImg = new Image[6];
        for (int i = 0; i < 6; i++)
        {
            ui.WinStarImg[i] = Hidden(Make("Star" + (i + 1), ui.GameUIObj.transform)).AddComponent<Image>();
        }
        // The first two are the second player's buttons, the rest the single play's drive buttons.
        ui.playerbtns = new GameObject[4];
        string[] buttonNames = { "TriggerBtn1", "TurnBtn1", "GoBtn", "BackBtn" };
        for (int i = 0; i < 4; i++)
        {
            ui.playerbtns[i] = Make(buttonNames[i], ui.GameUIObj.transform);
            ui.playerbtns[i].AddComponent<Button>();
            ui.playerbtns[i].SetActive(i < 2);
        }

        // The players, their HUDs and the prefabs they use.
        Sprite[] itemImgs = new Sprite[itemNames.Length];
        for (int i = 0; i < itemNames.Length; i++)
        {
            itemImgs[i] = new Sprite { name = itemNames[i] };
        }
        Projectile projectile = Shot<Projectile>("Bullet", prefabs, particle, 0.3f);
        Projectilebz projectilebz = Shot<Projectilebz>("BazookaShell", prefabs, particle, 0.5f);
        Transform shell = Make("Shell", prefabs).transform;
        ui.ItemGaugebar = new Image[2];
        ui.ImgEffect = new Image[2];
        ui.PlayerPref = new GameObject[2];
        MakePlayer<Player, Gun, PlayerHP, PlayerSuper, SnakeBody>(ui, 0, prefabs, itemImgs, projectile, projectilebz, shell);
        MakePlayer<Player1, Gun1, PlayerHP1, PlayerSuper1, SnakeBody1>(ui, 1, prefabs, itemImgs, projectile, projectilebz, shell);
        ui.Player1sUI = new GameObject[] { ui.Player1_Leveltxt.gameObject, ui.ItemGaugebar[1].gameObject };

        GameObject enemy = Make("Enemy", prefabs, "Enemy");
        Enemy enemyCtrl = enemy.AddComponent<Enemy>();
        enemyCtrl.ParticleEffect = enemyCtrl.ParticleEffect1 = particle;
        enemy.AddComponent<CapsuleCollider>();
        GameObject enemy1 = Make("Enemy1", prefabs, "Enemy1");
        Enemy1 enemy1Ctrl = enemy1.AddComponent<Enemy1>();
        enemy1Ctrl.ParticleEffect = enemy1Ctrl.ParticleEffect1 = particle;
        enemy1.AddComponent<CapsuleCollider>();
        ui.EnemyPref = new GameObject[] { enemy, enemy1 };
        ui.StormPref = Storm("Storm", prefabs, particle);
        ui.Storm1Pref = Storm("Storm1", prefabs, particle);

        BGMCtrl bgm = Make("BGMCtrl").AddComponent<BGMCtrl>();
        bgm.sfx = bgm.gameObject.AddComponent<AudioSource>();
        bgm.ad = Clips("bgm");
        PlayerShotSFX shotSFX = Make("PlayerShotSFX").AddComponent<PlayerShotSFX>();
        shotSFX.sfx = shotSFX.gameObject.AddComponent<AudioSource>();
        shotSFX.ad = Clips(gunNames);
        PlayerShotSFX1 shotSFX1 = Make("PlayerShotSFX1").AddComponent<PlayerShotSFX1>();
        shotSFX1.sfx = shotSFX1.gameObject.AddComponent<AudioSource>();
        shotSFX1.ad = Clips(gunNames);
        SoundCtrl sound = Make("SoundCtrl").AddComponent<SoundCtrl>();
        sound.sfx = sound.gameObject.AddComponent<AudioSource>();
        sound.ad = Clips("enemyattack", "itemget", "heart", "storm");
        Make("UnityAdsCtrl").AddComponent<UnityAdsCtrl>();
        Make("GPGCtrl").AddComponent<GPGCtrl>();

        StarSpawnCtrl stars = Make("StarSpawnCtrl").AddComponent<StarSpawnCtrl>();
        stars.SpawnPoint = spawnPoints;
        stars.ItemPref = Pickup("Item", prefabs);
        stars.BigitemPref = Pickup("Bigitem", prefabs);
        stars.HeartPref = Pickup("Heart", prefabs);

        // The jumping character, beside the arena.
        GameObject charac = Make("Charac", null, "Untagged", new Vector3(0, 0, 30));
        charac.AddComponent<Rigidbody>();
        charac.AddComponent<SphereCollider>();
        ChracCtrl chrac = charac.AddComponent<ChracCtrl>();
        chrac.CharacObj = Make("CharacObj", charac.transform);
        chrac.FlatCharacObj = Hidden(Make("FlatCharacObj", charac.transform));
    }

    /// <summary>
    /// A player (hidden until a game starts) with its collider, the anchors that its HP bar and
    /// super effect follow, its gun controller and six guns, and its part of the HUD.
    /// </summary>
    static void MakePlayer<TPlayer, TGun, THP, TSuper, TBody>(GameUI ui, int i, Transform prefabs, Sprite[] itemImgs, Projectile projectile, Projectilebz projectilebz, Transform shell)
        where TPlayer : MonoBehaviour, new() where TGun : MonoBehaviour, new() where THP : MonoBehaviour, new() where TSuper : MonoBehaviour, new() where TBody : MonoBehaviour, new()
    {
        string s = i == 0 ? string.Empty : "1";
        GameObject body = Hidden(Make("Player" + s, null, "Player" + s, new Vector3(0, 1, 0)));
        body.AddComponent<SphereCollider>();
        Make("HPPos", body.transform, i == 0 ? "PlayerHP" : "Player1HP", new Vector3(0, 1.5f, 0));
        Make("EffectPos", body.transform, "Effect" + s, Vector3.zero);
        dynamic player = body.AddComponent<TPlayer>();
        // The gun controller that the player requires, added before it.
        dynamic gunController = body.GetComponent<MonoBehaviour>();
        gunController.weaponHold = Make("WeaponHold", body.transform, "Untagged", new Vector3(0, 0, 0.3f)).transform;
        dynamic guns = Array.CreateInstance(typeof(TGun), 6);
        for (int g = 0; g < 6; g++)
        {
            GameObject gunObj = Make(gunNames[g] + s, prefabs);
            dynamic gun = gunObj.AddComponent<TGun>();
            guns[g] = gun;
            gun.fireMode = (dynamic)Enum.ToObject(gun.fireMode.GetType(), fireModes[g]);
            gun.burstCount = 3;
            // Muzzle 0 in the middle, then pairs further out, each turned so that a shot's up is
            // the gun's forward.
            gun.projectileSpawn = new Transform[7];
            for (int m = 0; m < 7; m++)
            {
                gun.projectileSpawn[m] = Make("Muzzle", gunObj.transform, "Untagged", new Vector3((m + 1) / 2 * (m % 2 == 0 ? 0.4f : -0.4f), 0, 0.9f)).transform;
                gun.projectileSpawn[m].localRotation = Quaternion.Euler(90, 0, 0);
            }
            gun.shell = shell;
            gun.shellEjection = Make("ShellEjection", gunObj.transform).transform;
            gun.projectile = projectile;
            gun.projectilebz = projectilebz;
            gunObj.AddComponent<Muzzleflash>().flashHolder = Make("Flash", gunObj.transform);
        }
        gunController.allGuns = guns;

        GameObject hp = Hidden(Make("PlayerHP" + s));
        hp.AddComponent<THP>();
        player.PlayerHPImg = hp.AddComponent<Image>();
        Transform hud = ui.GameUIObj.transform;
        Text level = Text("LevelTxt" + s, hud);
        ui.ItemGaugebar[i] = Make("ItemGauge" + s, hud).AddComponent<Image>();
        ui.ItemGaugebar[i].fillAmount = 0;
        ui.ImgEffect[i] = Hidden(Make("ImgEffect" + s, hud)).AddComponent<Image>();
        player.ItemExplainTxt = Text("ItemExplainTxt" + s, hud);
        player.ItemBoxObj = Hidden(Make("ItemBox" + s, hud));
        player.ItemBtns = new Button[3];
        for (int b = 0; b < 3; b++)
        {
            GameObject button = Make("ItemBtn" + (b + 1) + s, player.ItemBoxObj.transform);
            button.AddComponent<Image>();
            player.ItemBtns[b] = button.AddComponent<Button>();
        }
        player.ItemImgs = itemImgs;

        GameObject super = Make("SuperEffect" + s, prefabs);
        super.AddComponent<TSuper>();
        player.SuperEffect = super;
        GameObject minion = Make("Minion" + s, prefabs);
        dynamic snakeBody = minion.AddComponent<TBody>();
        // The minion shoots beside the player that it trails, not through it.
        snakeBody.projectileSpawn = Make("Muzzle", minion.transform, "Untagged", new Vector3(1.2f, 0, 0.6f)).transform;
        snakeBody.projectileSpawn.localRotation = Quaternion.Euler(90, 0, 0);
        snakeBody.projectile = projectile;
        player.bodyObjects = minion.transform;
        player.growOnThisOrb = new int[] { 3, 6, 9 };

        ui.PlayerPref[i] = body;
        if (i == 0)
        {
            ui.Player_Leveltxt = level;
            ui.PlayerHP = hp;
        }
        else
        {
            ui.Player1_Leveltxt = level;
            ui.PlayerHP1 = hp;
        }
    }

    /// <summary>A shot: its root moves it, and its tip's collider and Projectile_head hit things.</summary>
    static T Shot<T>(string name, Transform parent, GameObject particle, float radius) where T : Projectile, new()
    {
        T shot = Make(name, parent).AddComponent<T>();
        GameObject tip = Make("Tip", shot.transform);
        tip.AddComponent<SphereCollider>().radius = radius;
        Projectile_head head = tip.AddComponent<Projectile_head>();
        head.Bullet = shot.gameObject;
        head.particletime = 0.1f;
        head.ParticleEffect_player = head.ParticleEffect_enemy = head.ParticleEffect_enemy1 = head.ParticleEffect_obs = particle;
        return shot;
    }

    /// <summary>Five shots that fall from where the storm is made, one in the middle and four around.</summary>
    static GameObject Storm(string name, Transform prefabs, GameObject particle)
    {
        GameObject storm = Make(name, prefabs);
        for (int i = 0; i < 5; i++)
        {
            Projectilestorm shot = Shot<Projectilestorm>("StormShot", storm.transform, particle, 0.5f);
            shot.transform.localPosition = i == 0 ? Vector3.zero : Quaternion.Euler(0, 90 * i, 0) * new Vector3(0, 0, 3);
            shot.transform.localRotation = Quaternion.Euler(180, 0, 0);
        }
        return storm;
    }

    static GameObject Pickup(string tag, Transform prefabs)
    {
        GameObject pickup = Make(tag, prefabs, tag);
        pickup.AddComponent<SphereCollider>();
        return pickup;
    }

    static void Solid(string tag, Vector3 position, Vector3 size)
    {
        Make(tag, null, tag, position).AddComponent<BoxCollider>().size = size;
    }

    static AudioClip[] Clips(params string[] names)
    {
        return Array.ConvertAll(names, n => new AudioClip { name = n });
    }

    static Text Text(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject Hidden(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", Vector3 localPosition = default)
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        obj.transform.parent = parent;
        obj.transform.localPosition = localPosition;
        return obj;
    }
}
