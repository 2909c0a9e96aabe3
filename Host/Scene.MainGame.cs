// The "maingame" scene: a level played from start to result. The camera with the enemy spawn
// point, the background, a long ground, the player with its nine guns, the HUD and controls, and
// GameManager with its effects and prefabs. Start runs in creation order, so the weapon data comes
// first, then PlayerStat and Player, then GameManager, then what reads GameManager's statics.
using UnityEngine;

public static partial class Scenes
{
    // Layers: the ground is on 0; 17 is where FlyBomb moves itself once armed.
    public const int PlayerLayer = 8, PlayerShotLayer = 9, EnemyLayer = 10, EnemyShotLayer = 11, BonusLayer = 12, FeetLayer = 13, ArmedBombLayer = 17;

    // A box collider: w by h by d, its centre cy above the object's origin.
    static Collider Box(GameObject go, float w, float h, float cy = 0, bool trigger = false, float d = 0.6f)
    {
        Collider c = go.AddComponent<Collider>();
        // With cy set to half of h the box's bottom is at the origin: the player's 1-tall box
        // centred 0.5 up spans 0 to 1.
        c.size = new Vector3(w, h, d);
        c.center = new Vector3(0, cy, 0);
        c.isTrigger = trigger;
        return c;
    }

    static Rigidbody Body(GameObject go, bool gravity)
    {
        Rigidbody rb = go.AddComponent<Rigidbody>();
        // Bullets, missiles and the fly bomb pass false; the player, the canon and the bonus fall.
        rb.useGravity = gravity;
        return rb;
    }

    // Something drawn in the world, with a blank named texture.
    static Renderer Look(GameObject go, string texture = null)
    {
        Renderer r = go.AddComponent<Renderer>();
        // The material is named after the object, and the texture is too unless a name is given.
        r.sharedMaterial = new Material(go.name) { mainTexture = new Texture(texture ?? go.name) };
        return r;
    }

    static ParticleEmitter Fx(string name, Transform parent) { return Add<ParticleEmitter>(name, parent); }

    // A tappable picture with its TextureControler (pushed look); one texture per language if lang.
    static GUITexture Button(string name, Transform parent, float x, float y, float w, float h, out TextureControler spt, bool lang = false)
    {
        // Texture names follow the object name: a language button such as "resume button" gets
        // "resume button cn" and both with " pushed" appended.
        GUITexture t = Tex(name, parent, x, y, w, h);
        spt = t.gameObject.AddComponent<TextureControler>();
        spt.haveMutilLang = lang;
        spt.unPushedTexture = lang ? Textures(name, name + " cn") : Textures(name);
        spt.pushedTexture = lang ? Textures(name + " pushed", name + " cn pushed") : Textures(name + " pushed");
        return t;
    }

    // A picture placed and sized by its transform (in screen fractions) rather than its pixel
    // inset, for what the scripts move or scale: bars and the flying weapon buttons. The
    // transform's position is the picture's centre.
    static GUITexture Placed(string name, Transform parent, float x, float y, float w, float h)
    {
        GUITexture t = Tex(name, parent, 0, 0, 0, 0);
        // The hp bar at (10, 296) sized 150 by 12, for example, is centred at (85 / Screen.width,
        // 302 / Screen.height) and scaled to (150 / Screen.width, 12 / Screen.height).
        t.transform.position = new Vector3((x + w / 2) / Screen.width, (y + h / 2) / Screen.height, 0);
        t.transform.localScale = new Vector3(w / Screen.width, h / Screen.height, 1);
        return t;
    }

    static ammoBar AmmoBar(string name, Transform parent, float x, float y, float w, float h)
    {
        ammoBar bar = Placed(name, parent, x, y, w, h).gameObject.AddComponent<ammoBar>();
        bar.myTF = bar.transform;
        // Equal to the x scale Placed just set, so a bar starts at its full length.
        bar.myMaxLength = w / Screen.width;
        return bar;
    }

    // One of the player's guns on the leg part, pointing left as the unturned art does; fireDir
    // points behind the muzzle for the guns that aim by it.
    static T MakeGun<T>(Transform leg, StandardWeaponData data, int propType, float maxDis, float shootSpeed) where T : Gun, new()
    {
        // Each gun sits on the leg part at height 0.5, the same place as the player's gun anchor.
        GameObject go = Obj("gun " + data.index, leg, 0, 0.5f);
        T g = go.AddComponent<T>();
        g.myStandardData = data;
        g.myTF = go.transform;
        g.firePosTF = Obj("fire point", go.transform, -0.6f).transform;
        // Turned -90 degrees about y so that the fire point faces along the unturned art's left.
        g.firePosTF.localRotation = Quaternion.Euler(0, -90, 0);
        g.flarePosTF = Obj("flare point", go.transform, -0.65f).transform;
        g.shellPosTF = Obj("shell point", go.transform, -0.2f, 0.05f).transform;
        g.shellDirTF = Obj("shell dir", go.transform, -0.2f).transform;
        g.extendPropType = propType;
        g.maxDis = maxDis;
        g.shootSpeed = shootSpeed;
        g.myAudio = Sound("gun sound " + data.index, go.transform);
        g.noHaveIcon = new Texture("not owned " + data.index);
        g.hameIcon = new Texture("weapon button " + data.index);
        g.selectIcon = new Texture("weapon button " + data.index + " pushed");
        // Guns start inactive; Player gets them as objects through gunGO.
        go.active = false;
        return g;
    }

    /// <summary>
    /// Returned as an array because the shotgun, sniper and gauss guns take arrays, while the laser
    /// and missile launcher take its single element.
    /// </summary>
    static Transform[] FireDir(Gun g) { return new[] { Obj("fire dir", g.transform, -0.4f).transform }; }

    /// <summary>
    /// A child at height y with an Animation carrying each named clip.
    /// </summary>
    static Transform Part(string name, Transform parent, float y, params string[] clips)
    {
        GameObject go = Obj(name, parent, 0, y);
        Animation a = go.AddComponent<Animation>();
        foreach (string c in clips) a.AddClip(c, 1);
        return go.transform;
    }

    // Parts shared by both enemy kinds: tag, layer, body, box, looks and the fields Enemy reads.
    static T MakeEnemy<T>(string name, bool gravity, float hp, int money, float genHeight) where T : Enemy, new()
    {
        GameObject go = Obj(name);
        go.tag = "Enemy";
        // The box is 0.6 on each side with its bottom at the origin, on EnemyLayer, which the gun
        // masks include.
        go.layer = EnemyLayer;
        Box(go, 0.6f, 0.6f, 0.3f);
        T e = go.AddComponent<T>();
        e.myTF = go.transform;
        e.myBody = Body(go, gravity);
        e.myAnims = go.AddComponent<Animation>();
        e.myAnim = go.transform;
        e.renderArray = new[] { Look(go) };
        e.HPMax = hp;
        e.myMoney = money;
        e.genHeight = genHeight;
        e.genHeightOffset = 0.2f;
        e.moveSpeed = 0.6f;
        e.myScrapPos = Obj("scrap point", go.transform, 0, 0.3f).transform;
        e.myExploPos = new[] { Obj("explosion point", go.transform, 0, 0.3f).transform };
        // The melee and aiming arrays are set empty rather than left null, so both kinds start
        // with no melee triggers, aiming clips or gun roots.
        e.myMeleeAttackTrigger = new Collider[0];
        e.meleeTriggerGroup = new Vector3[0];
        e.meleeTriggerDelay = new Vector2[0];
        e.meleeDamage = new float[0];
        e.myAnimMeleeAttackName = new string[0];
        e.myAnimAimingName = new string[0];
        e.myAnimAimingLength = new float[0];
        e.myGunFirePoint = new Transform[0];
        e.myGunRoot = new Transform[0];
        e.damagePos = new[] { Obj("damage point", go.transform, 0.1f, 0.5f).transform, Obj("damage point 2", go.transform, -0.1f, 0.4f).transform };
        e.damageDir = new[] { Obj("damage dir", go.transform, 0.1f, 0.4f).transform, Obj("damage dir 2", go.transform, -0.1f, 0.3f).transform };
        // Shares the same array object as myExploPos, so both fields name one explosion point.
        e.exploPos = e.myExploPos;
        e.exploType = new[] { new Vector2(0, 3), new Vector2(1, 2) };
        // Two entries, both false by default, one per exploType entry.
        e.exploUseVelocity = new bool[2];
        e.scrapType = new Vector2[0];
        return e;
    }

    static void BuildMainGame()
    {
        Kept();
        // Built once here: weapon 0 goes to the player as armour and weapons 1 to 9 to the guns.
        StandardWeaponData[] weapons = Weapons();

        // The HUD bars, before Player: PlayerStat's Start records them first.
        PlayerStat stat = Add<PlayerStat>("player stat");
        stat.HPbar = Placed("hp bar", stat.transform, 10, 296, 150, 12);
        stat.shieldBar = Placed("shield bar", stat.transform, 10, 280, 150, 12);
        // The frame is 2 larger than the shield bar on every side: (8, 278, 154, 16) around (10,
        // 280, 150, 12).
        stat.shieldRect = Tex("shield frame", stat.transform, 8, 278, 154, 16);
        stat.shieldRectColor1 = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        stat.shieldRectColor2 = new Color(1, 0, 0, 0.5f);

        // The player: body, feet, and leg, body and arm parts; the guns are built on the leg part.
        GameObject p = Obj("player");
        p.tag = "Player";
        p.layer = PlayerLayer;
        Rigidbody rb = Body(p, true);
        // A 0.4 by 1 box, 0.4 deep, from the player's origin up to 1.
        Box(p, 0.4f, 1, 0.5f, false, 0.4f);
        Player player = p.AddComponent<Player>();
        player.myTF = p.transform;
        player.myRB = rb;
        player.myStandardData = weapons[0];
        GameObject feet = Obj("feet", p.transform);
        feet.layer = FeetLayer;
        // A thin trigger at the player's origin, its feet, on FeetLayer; JumpChecker keeps a
        // reference back to the player.
        Box(feet, 0.3f, 0.1f, 0, true, 0.3f);
        player.jumpChecker = feet.AddComponent<JumpChecker>();
        player.jumpChecker.player = player;
        player.myLegPart = Part("leg part", p.transform, 0, "idle", "walk", "jump", "dead");
        player.myBodyPart = Part("body part", player.myLegPart, 0.5f, "aim");
        string[] armClips = new string[18];
        // Slots 0 to 8 hold "aim gun 1" to "aim gun 9", slots 9 to 17 hold "arm move 0" to "arm
        // move 8".
        for (int i = 0; i < 9; i++) { armClips[i] = "aim gun " + (i + 1); armClips[9 + i] = "arm move " + i; }
        player.myArmPart = Part("arm part", player.myBodyPart, 0.2f, armClips);
        player.myGunAnchor = Obj("gun anchor", player.myLegPart, 0, 0.5f).transform;
        player.myLegAnimIdleName = "idle";
        player.myLegAnimWalkName = "walk";
        player.myLegAnimJumpName = "jump";
        player.myLegAnimDeadName = "dead";
        player.myBodyAnimAimingName = "aim";
        // The first nine, one aim clip per gun index 0 to 8.
        player.myArmAnimAimingName = armClips[..9];
        // Special arm clips 0-8: recoils and the shotgun's reload (2), on layer 1, added to the aim.
        player.myArmAnimSpcName = armClips[9..];
        player.myArmAnimSpcLayer = new int[9];
        // Nine entries, all false by default.
        player.myArmAnimSpsIsNotAddition = new bool[9];
        player.myArmAnimAimingVauleZone = new Vector2[9];
        player.myArmMatOffsetWithGun = new Vector2[9];
        for (int i = 0; i < 9; i++)
        {
            player.myArmAnimSpcLayer[i] = 1;
            player.myArmAnimAimingVauleZone[i] = new Vector2(0.1f, 0.9f);
            // Gun i's arm offset is i / 9 in x: gun 0 gets 0, gun 4 about 0.444.
            player.myArmMatOffsetWithGun[i] = new Vector2(i / 9f, 0);
        }
        player.myArmRendererFront = Look(Obj("arm front", player.myArmPart));
        player.myArmRendererBack = Look(Obj("arm back", player.myArmPart));
        // The player's renderers: its body and both arms.
        player.myRenderer = new[] { Look(p), player.myArmRendererFront, player.myArmRendererBack };
        player.normalColor = Color.gray;
        player.shieldInjuryColor = new Color(0.3f, 0.5f, 1, 1);
        player.healthInjuryColor = new Color(1, 0.2f, 0.2f, 1);

        // Gun i is weapon i + 1; the second upgrade sets rate (0), critical (1), radius (2) or
        // power (3), as the weapon data names it.
        Transform leg = player.myLegPart;
        // The numbers after the data are the second-upgrade type, maxDis and shootSpeed: here
        // rate, 6 and 0.
        Machinegun mg = MakeGun<Machinegun>(leg, weapons[1], 0, 6, 0);
        Shotgun sg = MakeGun<Shotgun>(leg, weapons[2], 3, 4, 0.7f);
        // Only the shotgun and the sniper are set to single shot.
        sg.singleShot = true;
        sg.fireDirTF = FireDir(sg);
        sg.spread = 0.1f;
        Sniper sn = MakeGun<Sniper>(leg, weapons[3], 3, 8, 1);
        sn.singleShot = true;
        sn.fireDirTF = FireDir(sn);
        Laser ls = MakeGun<Laser>(leg, weapons[4], 1, 6, 0.1f);
        ls.laserDir = FireDir(ls)[0];
        Gauss gs = MakeGun<Gauss>(leg, weapons[5], 0, 7, 0);
        gs.fireDirTF = FireDir(gs);
        Saw sw = MakeGun<Saw>(leg, weapons[6], 1, 1, 0.1f);
        sw.bladeCenter = Part("blade", sw.transform, 0, "blade spin");
        // The blade sits 0.5 to the left; its two spark points are 0.2 left of and 0.2 below its
        // centre, with bladeRadius set to 0.4.
        sw.bladeCenter.localPosition = new Vector3(-0.5f, 0, 0);
        sw.bladeRotadeName = "blade spin";
        sw.bladeRadius = 0.4f;
        sw.sparkPos = new[] { Obj("spark point", sw.bladeCenter, -0.2f).transform, Obj("spark point 2", sw.bladeCenter, 0, -0.2f).transform };
        MissileLauncher ml = MakeGun<MissileLauncher>(leg, weapons[7], 2, 6, 1);
        ml.fireDirTF = FireDir(ml)[0];
        ml.lockDis = 6;
        ml.lockTime = 0.3f;
        Machinegun hg = MakeGun<Machinegun>(leg, weapons[8], 0, 6, 0);
        // The heavy gun reuses the machine gun's class; gunfire 2 picks muzzle flash 2, listed
        // below as the heavy gun's, and gunshell 2 picks shell emitter 2.
        hg.gunfire = 2;
        hg.gunshell = 2;
        // The rail gun reuses the gauss class, with a power upgrade, maxDis 8 and shootSpeed 1.2.
        Gauss rg = MakeGun<Gauss>(leg, weapons[9], 3, 8, 1.2f);
        rg.fireDirTF = FireDir(rg);
        // This order has to follow weapons 1 to 9, since gun i is weapon i + 1; gunGO is built
        // from it in the same order.
        player.gunSpt = new Gun[] { mg, sg, sn, ls, gs, sw, ml, hg, rg };
        player.gunGO = System.Array.ConvertAll(player.gunSpt, g => g.gameObject);

        GameManager gm = Add<GameManager>("game manager");
        player.manager = gm;

        // The world: ground long enough for the longest run goal, camera, spawn point, background.
        GameObject ground = Obj("ground", null, 190, -0.5f);
        // The box is 420 long and 1 tall at (190, -0.5), so its top is at y 0 and it spans x -20
        // to 400, beyond the longest run goal of 300 at level 10.
        Box(ground, 420, 1, 0, false, 2);
        ChangeTexture groundLook = ground.AddComponent<ChangeTexture>();
        groundLook.myRenderer = Look(ground);
        groundLook.myTexture = Textures("ground city", "ground desert", "ground snow");

        GameObject cam = Obj("main camera", null, 0, 1.5f, -10);
        Camera camera = cam.AddComponent<Camera>();
        // An orthographic size of 3 is half the view height, so from y 1.5 the camera sees from
        // -1.5 up to 4.5.
        camera.orthographicSize = 3;
        CameraControler cc = cam.AddComponent<CameraControler>();
        cc.myCamera = camera;
        cc.myTF = cam.transform;
        cc.tfToFollow = p.transform;
        cc.followX = true;
        cc.maxShakeGrade = 0.3f;
        cc.shakeDownSpeed = 0.05f;
        // Ahead of the player, moving with the camera: from anywhere the player can stand (within
        // cameraWidth, 3.9, of the camera) it is inside Enemy.selfDestroyDis (8).
        EnemyRandomCreater creater = Obj("enemy spawn point", cam.transform, 3.5f, -1.5f, 10).AddComponent<EnemyRandomCreater>();
        // Its local (3.5, -1.5, 10) under the camera at (0, 1.5, -10) places spawns at ground
        // level, y 0, and at z 0, as long as the camera is not rotated or scaled.
        creater.myTF = creater.transform;

        BackGroundManager bg = Add<BackGroundManager>("background");
        // Both layers follow the camera, the sky further back at 30 than the hills at 20, and the
        // sky scrolls slower, 0.02 against 0.05.
        bg.bGRenderer = new[] { Look(Obj("sky", cam.transform, 0, 0, 30)), Look(Obj("hills", cam.transform, 0, -1, 20)) };
        bg.bGMat = new Material[2];
        bg.bGRollingSpeed = new[] { 0.02f, 0.05f };
        bg.bGOffset = new float[2];
        bg.smallBuildingPerfab = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject b = Obj("building " + i);
            Look(b);
            // Each building is configured first and then made a prefab, so the prefab carries its
            // look.
            bg.smallBuildingPerfab[i] = Engine.MakePrefab(b);
        }
        bg.smallBuildingNeedCrate = new[] { 0, 1, 0, 1, 0 };
        bg.smallBuildingRoot = Obj("buildings", cam.transform, 0, -1, 15).transform;
        bg.smallBuildingGenZone = new Vector3(8, 0, 0.5f);
        cc.backGroundManager = bg;

        // The screen: HUD, both control sets, pause, exit confirmation, result, help, weapon menu.
        GuiManager gui = Add<GuiManager>("gui");
        Transform g0 = gui.transform;
        gui.manager = gm;
        GameObject set0 = Obj("control set 0", g0), set1 = Obj("control set 1", g0);
        Transform s0 = set0.transform, s1 = set1.transform;
        // Both control sets are built under the gui and start hidden.
        gui.controlButSets = new[] { set0, set1 };
        gui.leftButGUI = Button("left button", s0, 10, 10, 60, 60, out gui.leftButSpt);
        // Each move button has a larger tap area behind it; the left area covers x 0 to 80 and the
        // right one starts at 80, so they meet without overlap.
        gui.leftButLargerGUI = Tex("left button area", s0, 0, 0, 80, 100);
        gui.rightButGUI = Button("right button", s0, 90, 10, 60, 60, out gui.rightButSpt);
        gui.rightButLargerGUI = Tex("right button area", s0, 80, 0, 80, 100);
        gui.jumpButGUI = Button("jump button", s0, 240, 10, 60, 60, out gui.jumpButSpt);
        gui.changeWeaponButGUI = Button("change weapon button", s0, 240, 80, 60, 40, out gui.changeWeaponButSpt);
        gui.firePadGUI = Tex("fire pad", s0, 340, 20, 120, 120);
        // The fire pad, 120 square, lies inside a 160-square area in the bottom right.
        gui.firePadBigGUI = Tex("fire pad area", s0, 320, 0, 160, 160);
        gui.retard_movePadGUI = Tex("move pad", s1, 0, 0, 160, 160);
        gui.retard_fireButGUI = Button("fire button", s1, 350, 30, 100, 100, out gui.retard_fireButSpt);
        gui.retard_jumpButGUI = Button("jump button 2", s1, 240, 10, 60, 60, out gui.retard_jumpButSpt);
        gui.retard_changeWeaponButGUI = Button("change weapon button 2", s1, 240, 80, 60, 40, out gui.retard_changeWeaponButSpt);
        set0.SetActiveRecursively(false);
        set1.SetActiveRecursively(false);
        // Placed at (440, 280) with size 40, it reaches (480, 320), the top-right corner that the
        // full-screen pictures here use.
        gui.pauseButGUI = Button("pause button", g0, 440, 280, 40, 40, out gui.pauseButSpt);
        gui.pauseGroup = Obj("pause group", g0);
        gui.pauseButsTF = gui.pauseGroup.transform;
        gui.pauseBG = Tex("pause background", gui.pauseButsTF, 120, 90, 240, 160).gameObject;
        // Resume, exit and the exit confirmation buttons pass true, so each has a second-language
        // texture pair.
        gui.resumeGUI = Button("resume button", gui.pauseButsTF, 160, 180, 160, 50, out gui.resumeSpt, true);
        gui.exitGUI = Button("exit button", gui.pauseButsTF, 160, 110, 160, 50, out gui.exitSpt, true);
        gui.pauseGroup.SetActiveRecursively(false);
        gui.exitConfirmGroup = Obj("exit confirm group", g0);
        Tex("exit question", gui.exitConfirmGroup.transform, 120, 100, 240, 40);
        gui.exitYesGUI = Button("exit yes button", gui.exitConfirmGroup.transform, 120, 40, 100, 50, out gui.exitYesSpt, true);
        gui.exitNoGUI = Button("exit no button", gui.exitConfirmGroup.transform, 260, 40, 100, 50, out gui.exitNoSpt, true);
        gui.exitConfirmGroup.SetActiveRecursively(false);
        GameObject result = Obj("result window", g0);
        Tex("result background", result.transform, 90, 60, 300, 200);
        gui.winTitle = Text("result title", result.transform, 190, 240);
        gui.winText = Text("result text", result.transform, 190, 200);
        result.SetActiveRecursively(false);
        gui.loading = Tex("loading", g0, 0, 0, 480, 320);
        // Loading is hidden by deactivating its object, while help is hidden by disabling its
        // picture; the screen listing skips both.
        gui.loading.gameObject.active = false;
        gui.helpShower = Tex("help", g0, 0, 0, 480, 320);
        gui.helpShower.enabled = false;
        gui.helpPage1 = Textures("help page 1", "help page 1 cn");
        gui.helpPage2 = Textures("help page 2", "help page 2 cn");

        gm.progressText = Text("progress", g0, 220, 300);
        gm.bulletCountText = Text("ammo count", g0, 200, 280);
        gm.playerUsingWeaponIcon = Button("weapon icon", g0, 170, 270, 24, 24, out gm.playerUsingWeaponIconSpt);
        gm.playerUsingWeaponAmmoBarSpt = AmmoBar("ammo bar", g0, 200, 266, 80, 6);
        gm.resultWindow = result;
        gm.guiManger = gui;

        // The weapon menu: its buttons start active; their Start records their place and hides
        // them, and they fly out from the change button while the menu opens.
        gui.weaponGroup = Obj("weapon menu", g0);
        // Given in screen fractions like Placed: (270, 100) is the centre of the change weapon
        // button at (240, 80) sized 60 by 40.
        Transform flyFrom = Obj("weapon menu origin", g0, 270f / Screen.width, 100f / Screen.height).transform;
        gui.weaponSelectGUI = new GUITexture[9];
        gui.weaponSelectSpt = new TextureControler[9];
        gui.weaponSelectButSpt = new stupidFlyingWeaponBut[9];
        gui.weaponSelectIndex = new int[9];
        for (int i = 0; i < 9; i++)
        {
            // A 3 by 3 grid, columns by i % 3 and rows by i / 3: button index 4 sits at (190,
            // 160).
            float x = 90 + 100 * (i % 3), y = 230 - 70 * (i / 3);
            GUITexture t = gui.weaponSelectGUI[i] = Placed("weapon button " + (i + 1), gui.weaponGroup.transform, x, y, 90, 60);
            TextureControler spt = gui.weaponSelectSpt[i] = t.gameObject.AddComponent<TextureControler>();
            spt.unPushedTexture = new[] { t.texture };
            // The pushed texture is named after whatever texture Tex gave the button, with "
            // pushed" appended.
            spt.pushedTexture = Textures(t.texture.name + " pushed");
            stupidFlyingWeaponBut but = gui.weaponSelectButSpt[i] = t.gameObject.AddComponent<stupidFlyingWeaponBut>();
            but.startPos = flyFrom;
            but.myTF = t.transform;
            // The button's gun index and weaponSelectIndex are both i, 0 to 8, matching
            // player.gunSpt; weaponIndexArray below is the same identity mapping.
            but.myGunIndex = gui.weaponSelectIndex[i] = i;
            but.myTextureControler = spt;
            but.noHaveIcon = new Texture("not owned " + (i + 1));
            // Each ammo bar is 80 wide, 5 in from the button's left and 4 up from its bottom,
            // parented to the button.
            but.myAmmoBar = AmmoBar("weapon ammo bar " + (i + 1), t.transform, x + 5, y + 4, 80, 5);
        }

        PlayerControler pc = Add<PlayerControler>("player controler");
        pc.guiManager = gui;
        pc.cameraControler = cc;
        // Movement is 2 per unit along x only, and the jump power is 5.
        pc.moveSpeed = new Vector3(2, 0, 0);
        pc.playerTF = p.transform;
        pc.jumpPower = 5;
        pc.jumpChecker = player.jumpChecker;
        pc.findRange = 6;
        pc.maxAss = 45;
        pc.gunAnchorTF = player.myGunAnchor;
        pc.gunAnchorGO = player.myGunAnchor.gameObject;
        pc.playerBody = rb;

        // GameManager: player, masks, level data, spawner, effects and prefabs.
        gm.playerGunMask = (1 << EnemyLayer) | (1 << ArmedBombLayer) | (1 << EnemyShotLayer);
        // EnemyLayer is 10, EnemyShotLayer 11 and ArmedBombLayer 17, so playerGunMask is 1024 +
        // 2048 + 131072 = 134144, which lets player fire hit enemy shots, and enemyMask is 132096.
        gm.enemyMask = pc.enemyMask = (1 << EnemyLayer) | (1 << ArmedBombLayer);
        gm.player = player;
        gm.playerStat = stat;
        gm.playerTF = p.transform;
        gm.playerControler = pc;
        gm.playerWeaponAnchor = player.myGunAnchor;
        gm.weaponIndexArray = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
        // A separate Levels call, so this scene's level data is not the level select scene's.
        gm.levelDiffDatas = Levels();
        gm.enemyCreater = creater;
        gm.enemyParentTF = Obj("enemies").transform;
        gm.mainCameraControler = cc;

        Transform fx = Obj("effects").transform;
        gm.gunLinePatEmitter = Fx("gun line", fx);
        gm.gunHitSparkPatEmitter = Fx("hit spark", fx);
        gm.missileSmokePatEmitter = Fx("missile smoke", fx);
        gm.missileExploPatEmitter = Fx("missile explosion", fx);
        gm.missileTagPatEmitter = Fx("missile lock tag", fx);
        gm.damageSparkPatEmitter = Fx("damage spark", fx);
        gm.sawPatEmitter = Fx("saw spark", fx);
        gm.laserPatEmitter = Fx("laser line", fx);
        gm.gaussPatEmitter = Fx("gauss line", fx);
        gm.enemyMissilePatEmitter = Fx("enemy missile smoke", fx);
        gm.enemyFlameEmitter = Fx("enemy flame", fx);
        gm.bonusPatEmitter = Fx("bonus shine", fx);
        // Each transform field mirrors the emitter of the same name.
        gm.gunLinePatTF = gm.gunLinePatEmitter.transform;
        gm.gunHitSparkPatTF = gm.gunHitSparkPatEmitter.transform;
        gm.missileSmokePatTF = gm.missileSmokePatEmitter.transform;
        gm.missileExploPatTF = gm.missileExploPatEmitter.transform;
        gm.missileTagPatTF = gm.missileTagPatEmitter.transform;
        gm.damageSparkPatTF = gm.damageSparkPatEmitter.transform;
        gm.sawPatTF = gm.sawPatEmitter.transform;
        gm.laserPatTF = gm.laserPatEmitter.transform;
        gm.gaussPatTF = gm.gaussPatEmitter.transform;
        gm.enemyMissilePatTF = gm.enemyMissilePatEmitter.transform;
        gm.enemyFlameTF = gm.enemyFlameEmitter.transform;
        gm.bonusPatTF = gm.bonusPatEmitter.transform;
        // Muzzle flashes 0-5 (machine gun, shotgun and sniper, heavy gun, gauss, missile, laser),
        // each a strip of frames; shells 0-4; scrap 0-1; explosions 0-5; enemy bullet lights 0.
        gm.gunFirePatEmitter = new ParticleEmitter[6];
        gm.gunFirePatRenderer = new ParticleRenderer[6];
        for (int i = 0; i < 6; i++)
        {
            gm.gunFirePatEmitter[i] = Fx("muzzle flash " + i, fx);
            gm.gunFirePatRenderer[i] = gm.gunFirePatEmitter[i].gameObject.AddComponent<ParticleRenderer>();
            gm.gunFirePatRenderer[i].sharedMaterial = new Material("muzzle flash " + i) { mainTexture = new Texture("muzzle flash " + i) };
        }
        gm.gunFirePatMat = new Material[6];
        // One entry per muzzle flash, in the same order as the emitters; the six materials are
        // left null.
        gm.gunFirePatType = new[] { 4, 2, 4, 4, 2, 4 };
        // Emitters named "shell 0" to "shell 4", and likewise for scrap, explosions and bullet
        // lights.
        gm.gunShellPatEmitter = Emitters("shell ", 5, fx);
        gm.scrapPatEmitter = Emitters("scrap ", 2, fx);
        gm.exploPatEmitter = Emitters("explosion ", 6, fx);
        gm.butPatEmitter = Emitters("bullet light ", 1, fx);
        // Built after the emitter arrays, each transform array index-matching its emitter array.
        gm.gunFirePatTF = Transforms(gm.gunFirePatEmitter);
        gm.gunShellPatTF = Transforms(gm.gunShellPatEmitter);
        gm.scrapPatTF = Transforms(gm.scrapPatEmitter);
        gm.exploPatTF = Transforms(gm.exploPatEmitter);
        gm.butPatTF = Transforms(gm.butPatEmitter);

        // Prefabs: the player's bullet, the missile, two enemy bullets, the bonus, the enemies.
        GameObject bullet = Obj("player bullet");
        // The player bullet flies without gravity at flySpeed 10 and is the only entry of its
        // prefab array.
        bullet.layer = PlayerShotLayer;
        Box(bullet, 0.15f, 0.15f, 0, false, 0.15f);
        PlayerBullet pb = bullet.AddComponent<PlayerBullet>();
        pb.myRB = Body(bullet, false);
        pb.myTF = bullet.transform;
        pb.flySpeed = 10;
        pb.power = 1;
        pb.fuel = 1;
        Look(bullet);
        gm.playerBulletPerfab = new[] { Engine.MakePrefab(bullet) };

        GameObject missile = Obj("missile");
        missile.layer = PlayerShotLayer;
        Box(missile, 0.2f, 0.2f, 0, false, 0.2f);
        Missile ms = missile.AddComponent<Missile>();
        ms.myRB = Body(missile, false);
        ms.myTF = missile.transform;
        ms.rearSmokeTF = Obj("rear smoke", missile.transform, 0, 0, -0.15f).transform;
        // The smoke and explosion points sit 0.15 behind and ahead along z, just past the
        // missile's 0.2-deep box.
        ms.frontExploTF = Obj("front", missile.transform, 0, 0, 0.15f).transform;
        ms.flySpeed = 3;
        ms.turboSpeed = 5;
        ms.power = 1;
        Look(missile);
        gm.missilePerfab = Engine.MakePrefab(missile);

        gm.enemyBulletPerfab = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject eb = Obj("enemy bullet " + i);
            // Both enemy bullets are tagged CannonBall on EnemyShotLayer; bullet 0 gets explotype
            // -1 and bullet 1 gets 3.
            eb.tag = "CannonBall";
            eb.layer = EnemyShotLayer;
            Box(eb, 0.2f, 0.2f, 0, false, 0.2f);
            EnemyBullet ebs = eb.AddComponent<EnemyBullet>();
            ebs.myBody = Body(eb, false);
            ebs.myTF = eb.transform;
            ebs.explotype = i == 0 ? -1 : 3;
            Look(eb);
            gm.enemyBulletPerfab[i] = Engine.MakePrefab(eb);
        }

        GameObject bonus = Obj("bonus");
        bonus.layer = BonusLayer;
        // A falling box with five textures, picked in the order money, big money, ammo, health,
        // shield.
        Box(bonus, 0.3f, 0.3f, 0.15f, false, 0.3f);
        Bonus bs = bonus.AddComponent<Bonus>();
        bs.myTF = bonus.transform;
        bs.myRB = Body(bonus, true);
        bs.myTexture = Textures("bonus money", "bonus big money", "bonus ammo", "bonus health", "bonus shield");
        Look(bonus);
        gm.bonusPrefab = Engine.MakePrefab(bonus);

        // A Canon advances to firing range, fires, backs off when close and turns when passed; a
        // FlyBomb closes in, arms within 2, then chases and explodes on the player.
        Canon canon = MakeEnemy<Canon>("canon", true, 30, 50, 1);
        // 30 HP, 50 money, spawn height 1, with gravity; mass 3 makes it heavier than the default.
        canon.haveDamageSpark = true;
        canon.myBody.mass = 3;
        canon.rangeDamage = new[] { 10f };
        // The canon has no cooldown entries, while the fly bomb below has one cooldown of 1.
        canon.coolDown = new float[0];
        canon.coolDownTime = new float[0];
        // Each distance range pairs with the action at the same index; the canon's four ranges
        // meet end to end at 3.5, 2 and 0.
        canon.aiDisArray = new[] { new Vector2(3.5f, 100), new Vector2(2, 3.5f), new Vector2(0, 2), new Vector2(-100, 0) };
        canon.aiActionArray = new[] { 0, 1, 2, 3 };
        canon.firePos = Obj("fire point", canon.transform, -0.4f, 0.45f).transform;
        // As with the guns, the fire direction point sits behind the fire point: 0.2 against 0.4
        // to the left.
        canon.fireDir = Obj("fire dir", canon.transform, -0.2f, 0.45f).transform;
        canon.firePoss = new Transform[0];
        canon.fireDirs = new Transform[0];
        canon.shootFlare = Obj("canon flare", canon.transform, -0.45f, 0.45f);
        Look(canon.shootFlare);
        FlyBomb bomb = MakeEnemy<FlyBomb>("fly bomb", false, 15, 40, 2);
        bomb.rangeDamage = new[] { 20f };
        bomb.coolDown = new float[1];
        bomb.coolDownTime = new[] { 1f };
        // Unlike the canon's, these ranges overlap: (-1, 8) covers parts of the other three.
        bomb.aiDisArray = new[] { new Vector2(-1, 8), new Vector2(0, 2), new Vector2(2, 8), new Vector2(-8, 0) };
        bomb.aiActionArray = new[] { 0, 1, 2, 3 };
        // The same renderer that MakeEnemy made for the bomb's body.
        bomb.animRenderer = bomb.renderArray[0];
        bomb.range = 1;
        EnemyData data = Add<EnemyData>("enemy data");
        // Index 0 is the canon and 1 the fly bomb, the enemy types that the level data names;
        // enemySpt keeps the configured instances, with spawn heights 1 and 2.
        data.enemyPrefab = new[] { Engine.MakePrefab(canon.gameObject), Engine.MakePrefab(bomb.gameObject) };
        data.enemySpt = new Enemy[] { canon, bomb };
        gm.enemyData = data;

        // The layer matrix: what must not meet.
        int[,] apart = {
            { PlayerShotLayer, PlayerLayer }, { PlayerShotLayer, PlayerShotLayer }, { PlayerShotLayer, BonusLayer },
            { EnemyShotLayer, EnemyLayer }, { EnemyShotLayer, ArmedBombLayer }, { EnemyShotLayer, EnemyShotLayer }, { EnemyShotLayer, BonusLayer },
            { BonusLayer, EnemyLayer }, { BonusLayer, ArmedBombLayer }, { BonusLayer, BonusLayer } };
        // Ten pairs are switched off: player shots with the player, each other and bonuses; enemy
        // shots with enemies, armed bombs, each other and bonuses; bonuses with enemies, armed
        // bombs and each other.
        for (int i = 0; i < apart.GetLength(0); i++) Physics.IgnoreLayerCollision(apart[i, 0], apart[i, 1]);
        // The feet only feel the ground.
        foreach (int layer in new[] { PlayerLayer, PlayerShotLayer, EnemyLayer, EnemyShotLayer, BonusLayer, FeetLayer, ArmedBombLayer })
            Physics.IgnoreLayerCollision(FeetLayer, layer);
    }

    static ParticleEmitter[] Emitters(string name, int count, Transform parent)
    {
        ParticleEmitter[] e = new ParticleEmitter[count];
        for (int i = 0; i < count; i++) e[i] = Fx(name + i, parent);
        return e;
    }

    /// <summary>
    /// ConvertAll keeps the order, so element i is the transform of component i.
    /// </summary>
    static Transform[] Transforms(Component[] c) { return System.Array.ConvertAll(c, x => x.transform); }
}
