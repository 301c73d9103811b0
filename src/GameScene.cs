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
        Transform shell = Make("Shell", prefabs).transform;
        ui.ItemGaugebar = new Image[2];
        ui.ImgEffect = new Image[2];
        ui.PlayerPref = new GameObject[2];
        // The second player's shots carry Projectile_head1, which hits the first player.
        MakePlayer(ui, prefabs, itemImgs, Shot<Projectile>("Bullet", prefabs, particle, 0.3f, false), Shot<Projectilebz>("BazookaShell", prefabs, particle, 0.5f, false), shell);
        MakePlayer1(ui, prefabs, itemImgs, Shot<Projectile>("Bullet1", prefabs, particle, 0.3f, true), Shot<Projectilebz>("BazookaShell1", prefabs, particle, 0.5f, true), shell);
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
        ui.StormPref = Storm("Storm", prefabs, particle, false);
        ui.Storm1Pref = Storm("Storm1", prefabs, particle, true);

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

        // The jumping character, on the first player's start line, a few units ahead of it.
        GameObject charac = Make("Charac", null, "Untagged", new Vector3(-15, 0, 0));
        charac.AddComponent<Rigidbody>();
        charac.AddComponent<SphereCollider>();
        ChracCtrl chrac = charac.AddComponent<ChracCtrl>();
        chrac.CharacObj = Make("CharacObj", charac.transform);
        chrac.FlatCharacObj = Hidden(Make("FlatCharacObj", charac.transform));
    }

    /// <summary>The first player and its six guns; its body has a part tagged "PLAYER_1".</summary>
    static void MakePlayer(GameUI ui, Transform prefabs, Sprite[] itemImgs, Projectile projectile, Projectilebz projectilebz, Transform shell)
    {
        GameObject body = Body<PlayerHP>(ui, 0);
        Make("Body", body.transform, "PLAYER_1", new Vector3(0, -0.5f, 0)).AddComponent<SphereCollider>();
        Player player = body.AddComponent<Player>();
        // The gun controller that the player requires, added before it.
        GunController gunController = body.GetComponent<GunController>();
        gunController.weaponHold = WeaponHold(body);
        gunController.allGuns = new Gun[6];
        for (int g = 0; g < 6; g++)
        {
            Gun gun = gunController.allGuns[g] = GunObject(g, string.Empty, prefabs).AddComponent<Gun>();
            gun.fireMode = (Gun.FireMode)fireModes[g];
            gun.burstCount = 3;
            gun.projectileSpawn = Muzzles(gun.gameObject);
            gun.shell = shell;
            gun.shellEjection = Make("ShellEjection", gun.transform).transform;
            gun.projectile = projectile;
            gun.projectilebz = projectilebz;
        }

        player.PlayerHPImg = ui.PlayerHP.GetComponent<Image>();
        player.ItemExplainTxt = Text("ItemExplainTxt", ui.GameUIObj.transform);
        player.ItemBoxObj = Hidden(Make("ItemBox", ui.GameUIObj.transform));
        player.ItemBtns = ItemButtons(player.ItemBoxObj, string.Empty);
        player.ItemImgs = itemImgs;
        player.SuperEffect = Make("SuperEffect", prefabs);
        player.SuperEffect.AddComponent<PlayerSuper>();
        SnakeBody minion = Make("Minion", prefabs).AddComponent<SnakeBody>();
        minion.projectileSpawn = MinionMuzzle(minion);
        minion.projectile = projectile;
        player.bodyObjects = minion.transform;
        player.growOnThisOrb = new int[] { 3, 6, 9 };
    }

    /// <summary>The second player and its six guns, made as the first.</summary>
    static void MakePlayer1(GameUI ui, Transform prefabs, Sprite[] itemImgs, Projectile projectile, Projectilebz projectilebz, Transform shell)
    {
        GameObject body = Body<PlayerHP1>(ui, 1);
        Player1 player = body.AddComponent<Player1>();
        GunController1 gunController = body.GetComponent<GunController1>();
        gunController.weaponHold = WeaponHold(body);
        gunController.allGuns = new Gun1[6];
        for (int g = 0; g < 6; g++)
        {
            Gun1 gun = gunController.allGuns[g] = GunObject(g, "1", prefabs).AddComponent<Gun1>();
            gun.fireMode = (Gun1.FireMode)fireModes[g];
            gun.burstCount = 3;
            gun.projectileSpawn = Muzzles(gun.gameObject);
            gun.shell = shell;
            gun.shellEjection = Make("ShellEjection", gun.transform).transform;
            gun.projectile = projectile;
            gun.projectilebz = projectilebz;
        }

        player.PlayerHPImg = ui.PlayerHP1.GetComponent<Image>();
        player.ItemExplainTxt = Text("ItemExplainTxt1", ui.GameUIObj.transform);
        player.ItemBoxObj = Hidden(Make("ItemBox1", ui.GameUIObj.transform));
        player.ItemBtns = ItemButtons(player.ItemBoxObj, "1");
        player.ItemImgs = itemImgs;
        player.SuperEffect = Make("SuperEffect1", prefabs);
        player.SuperEffect.AddComponent<PlayerSuper1>();
        SnakeBody1 minion = Make("Minion1", prefabs).AddComponent<SnakeBody1>();
        minion.projectileSpawn = MinionMuzzle(minion);
        minion.projectile = projectile;
        player.bodyObjects = minion.transform;
        player.growOnThisOrb = new int[] { 3, 6, 9 };
    }

    /// <summary>
    /// A player's body (hidden until a game starts) with its collider and the anchors that its HP
    /// bar and super effect follow, and its part of the HUD that the game UI holds.
    /// </summary>
    static GameObject Body<THP>(GameUI ui, int i) where THP : Component, new()
    {
        string s = i == 0 ? string.Empty : "1";
        GameObject body = Hidden(Make("Player" + s, null, "Player" + s, new Vector3(0, 1, 0)));
        body.AddComponent<SphereCollider>();
        Make("HPPos", body.transform, i == 0 ? "PlayerHP" : "Player1HP", new Vector3(0, 1.5f, 0));
        Make("EffectPos", body.transform, "Effect" + s, Vector3.zero);
        ui.PlayerPref[i] = body;

        GameObject hp = Hidden(Make("PlayerHP" + s));
        hp.AddComponent<THP>();
        hp.AddComponent<Image>();
        Transform hud = ui.GameUIObj.transform;
        Text level = Text("LevelTxt" + s, hud);
        ui.ItemGaugebar[i] = Make("ItemGauge" + s, hud).AddComponent<Image>();
        ui.ItemGaugebar[i].fillAmount = 0;
        ui.ImgEffect[i] = Hidden(Make("ImgEffect" + s, hud)).AddComponent<Image>();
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
        return body;
    }

    static Transform WeaponHold(GameObject body)
    {
        return Make("WeaponHold", body.transform, "Untagged", new Vector3(0, 0, 0.3f)).transform;
    }

    /// <summary>A gun's object with its muzzle flash.</summary>
    static GameObject GunObject(int g, string s, Transform prefabs)
    {
        GameObject gunObj = Make(gunNames[g] + s, prefabs);
        gunObj.AddComponent<Muzzleflash>().flashHolder = Make("Flash", gunObj.transform);
        return gunObj;
    }

    /// <summary>
    /// Muzzle 0 in the middle, then pairs further out, each turned so that a shot's up is the
    /// gun's forward.
    /// </summary>
    static Transform[] Muzzles(GameObject gunObj)
    {
        Transform[] muzzles = new Transform[7];
        for (int m = 0; m < 7; m++)
        {
            muzzles[m] = Make("Muzzle", gunObj.transform, "Untagged", new Vector3((m + 1) / 2 * (m % 2 == 0 ? 0.4f : -0.4f), 0, 0.9f)).transform;
            muzzles[m].localRotation = Quaternion.Euler(90, 0, 0);
        }
        return muzzles;
    }

    /// <summary>The minion shoots beside the player that it trails, not through it.</summary>
    static Transform MinionMuzzle(SnakeBody minion)
    {
        Transform muzzle = Make("Muzzle", minion.transform, "Untagged", new Vector3(1.2f, 0, 0.6f)).transform;
        muzzle.localRotation = Quaternion.Euler(90, 0, 0);
        return muzzle;
    }

    /// <summary>The item box's three buttons.</summary>
    static Button[] ItemButtons(GameObject box, string s)
    {
        Button[] buttons = new Button[3];
        for (int b = 0; b < 3; b++)
        {
            GameObject button = Make("ItemBtn" + (b + 1) + s, box.transform);
            button.AddComponent<Image>();
            buttons[b] = button.AddComponent<Button>();
        }
        return buttons;
    }

    /// <summary>
    /// A shot: its root moves it, and its tip's collider and Projectile_head, or the second
    /// player's Projectile_head1, hit things.
    /// </summary>
    static T Shot<T>(string name, Transform parent, GameObject particle, float radius, bool second) where T : Projectile, new()
    {
        T shot = Make(name, parent).AddComponent<T>();
        GameObject tip = Make("Tip", shot.transform);
        tip.AddComponent<SphereCollider>().radius = radius;
        if (second)
        {
            Projectile_head1 head = tip.AddComponent<Projectile_head1>();
            head.Bullet = shot.gameObject;
            head.particletime = 0.1f;
            head.ParticleEffect_player = head.ParticleEffect_enemy = head.ParticleEffect_enemy1 = head.ParticleEffect_obs = particle;
        }
        else
        {
            Projectile_head head = tip.AddComponent<Projectile_head>();
            head.Bullet = shot.gameObject;
            head.particletime = 0.1f;
            head.ParticleEffect_player = head.ParticleEffect_enemy = head.ParticleEffect_enemy1 = head.ParticleEffect_obs = particle;
        }
        return shot;
    }

    /// <summary>Five shots that fall from where the storm is made, one in the middle and four around.</summary>
    static GameObject Storm(string name, Transform prefabs, GameObject particle, bool second)
    {
        GameObject storm = Make(name, prefabs);
        for (int i = 0; i < 5; i++)
        {
            Projectilestorm shot = Shot<Projectilestorm>("StormShot", storm.transform, particle, 0.5f, second);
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
