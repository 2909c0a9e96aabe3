// Jobs 12 and 13 (shared helpers, development scripts) through the scripts' own code on objects
// placed as a scene would, and rules of the main game that need no scene.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using static Scenes;

public class ScriptTests
{
    [Fact]
    public void SharedHelpers()
    {
        Engine.Reset();
        // The empty scenes give LoadLevelNow("b") a target.
        Engine.AddScene("a", () => { });
        Engine.AddScene("b", () => { });
        // langType 1 differs from DefaultLang 0, so the multi-language label must take the second
        // entry of its fonts, materials and sizes.
        GlobalData.DefaultLang = 0; GlobalData.langType = 1;
        GlobalData.levelTextureType = 1; GlobalData.textureType = 1; GlobalData.alreadyAskForReview = false;
        TextureControler button = Add<TextureControler>("button");
        button.gameObject.AddComponent<GUITexture>();
        button.unPushedTexture = new[] { new Texture("up") };
        button.pushedTexture = new[] { new Texture("down") };
        TextControler label = Add<TextControler>("label");
        label.myText = label.gameObject.AddComponent<GUIText>();
        label.myTF = label.transform;
        label.haveMutilLang = true;
        label.fonts = new[] { new Font("en"), new Font("cn") };
        label.fontsMat = new[] { new Material("en"), new Material("cn") };
        // The size at index 1 is Vector3.one * 2, which the localScale.x == 2 check later
        // confirms.
        label.fontsSize = new[] { Vector3.one, Vector3.one * 2 };
        label.color = new Color(1, 0, 0, 1);
        GUITextureFadeOut fade = Add<GUITextureFadeOut>("fade");
        fade.myTexture = fade.gameObject.AddComponent<GUITexture>();
        fade.myTexture.color = new Color(0, 0, 0, 0);
        ChangeTexture missing = Add<ChangeTexture>("missing");
        // With the texture types at 1, this object's false entry at index 1 switches it off on its
        // first frame.
        missing.have = new[] { true, false, true };
        ChangeTexture present = Add<ChangeTexture>("present");
        Renderer ground = present.myRenderer = present.gameObject.AddComponent<Renderer>();
        // Only index 1 is filled. It ends up as the renderer's main texture, and the ChangeTexture
        // component is gone afterwards.
        present.myTexture[1] = new Texture("snow");
        TextureChanger changer = Add<TextureChanger>("changer");
        // The changer's renderer ends with mats[1], matching the texture type of 1.
        changer.mats = new[] { new Material("day"), new Material("night") };
        changer.gameObject.AddComponent<Renderer>();
        AnimControl robot = Add<AnimControl>("robot");
        // Clip lengths 2 and 4 end at times 1 and 2 after a frame, half of each. After animRate is
        // set to 0.25 they read 0.5 and 1, a quarter of 2 and of 4.
        robot.gameObject.AddComponent<Animation>().AddClip("body", 2);
        robot.geboTF = Add<Animation>("arm").transform;
        robot.geboTF.animation.AddClip("arm", 4);
        robot.shentiTF = robot.transform;
        robot.shentiAnimName = "body"; robot.geboAnimName = "arm";
        Add<AskForReview>("review");
        GameObject kept = Add<DontDelete>("kept").gameObject, plain = new GameObject("plain");
        BGMManager bgm = Add<BGMManager>("bgm");
        bgm.myBGM = bgm.gameObject.AddComponent<AudioSource>();

        Frames(1);
        Assert.Equal("up", button.myTexture.texture.name);
        // The pushed texture shows for the two frames checked next and is back to the up texture
        // on the third.
        button.BePushed(3);
        Frames(2);
        Assert.Equal("down", button.myTexture.texture.name);
        Frames(1);
        Assert.Equal("up", button.myTexture.texture.name);
        Assert.Equal("cn", label.myText.font.name);
        Assert.Equal(new Color(1, 0, 0, 1), label.myText.material.color);
        Assert.Equal(2, label.transform.localScale.x);
        Assert.False(missing.gameObject.active);
        Assert.Equal("snow", ground.material.mainTexture.name);
        Assert.Null(ground.GetComponent<ChangeTexture>());
        Assert.Same(changer.mats[1], changer.GetComponent<Renderer>().material);
        Assert.Equal((1f, 2f), (robot.shentiAnim.time, robot.geboAnim.time));
        robot.animRate = 0.25f;
        Frames(1);
        Assert.Equal((0.5f, 1f), (robot.shentiAnim.time, robot.geboAnim.time));
        // The review script sets alreadyAskForReview during the first frame.
        Assert.True(GlobalData.alreadyAskForReview);

        Frames(40);
        // Forty-one frames in, the fade texture's alpha has risen from 0 to between 0.5 and 0.52.
        Assert.InRange(fade.myTexture.color.a, 0.5f, 0.52f);
        fade.gameObject.active = false;
        // FadeOut reactivates the inactive object, and one frame later alpha is near zero.
        fade.FadeOut();
        Frames(1);
        Assert.True(fade.gameObject.active);
        Assert.InRange(fade.myTexture.color.a, 0.01f, 0.02f);

        // EnableMusic starts and stops the source at once, with no frame stepped.
        bgm.EnableMusic(true);
        Assert.True(bgm.myBGM.isPlaying);
        bgm.EnableMusic(false);
        Assert.False(bgm.myBGM.isPlaying);
        Engine.LoadLevelNow("b");
        // After loading scene b, the DontDelete object and the BGM object are still alive, while
        // plain is destroyed and compares false.
        Assert.True(kept && bgm && !plain);
    }

    [Fact]
    public void DevelopmentScripts()
    {
        Engine.Reset();
        // Scenes named levelselect and option exist so the tap script's loads have targets.
        Engine.AddScene("levelselect", () => { });
        Engine.AddScene("option", () => { });
        YieldTest yielder = Add<YieldTest>("yield");
        TestRigidbody mover = Add<TestRigidbody>("mover");
        AnimationTest scrub = Add<AnimationTest>("scrub");
        scrub.gameObject.AddComponent<Animation>().AddClip("test", 2);
        scrub.animationTime = 1.5f;
        DirTest pointer = Add<DirTest>("dir");
        pointer.dir = new Vector3(1, 1, 0);
        guitextTest withText = Add<guitextTest>("text"), without = Add<guitextTest>("noText");
        GUIText text = withText.gameObject.AddComponent<GUIText>();
        Add<TapToContinue>("tap");

        // YieldTest keeps its object active for 30 frames and switches it off on the 31st.
        Frames(30);
        Assert.True(yielder.gameObject.active);
        Frames(1);
        Assert.False(yielder.gameObject.active);
        Frames(29);
        Assert.Equal(1, mover.transform.position.x, 4);
        // The animation state is held at animationTime 1.5 with speed 0.
        Assert.Equal((1.5f, 0f), (scrub.testState.time, scrub.testState.speed));
        // The transform's right axis becomes dir normalized, (1, 1, 0) / √2.
        Assert.True(pointer.transform.right == pointer.dir.normalized);
        // guitextTest picks up a GUIText only from its own object, and stays null when there is
        // none.
        Assert.Same(text, withText.meow);
        Assert.Null(without.meow);

        // y 105 from the bottom is inside the lower (Option) button, 215 from the top.
        Input.Set(new Vector2(50, 105), true, null);
        // One step is enough for the tap script to see the press and load the option scene.
        Engine.Step();
        Assert.Equal("option", Application.loadedLevelName);
    }

    [Fact]
    public void PlayerTakesShieldThenHPAndDiesAtZero()
    {
        Engine.Reset();
        // A modifier of 1 lets damage land unscaled, so 30 damage takes 30 HP.
        GlobalData.enemyAttackModifer = 1;
        SoundManager.fuckMe = null;
        Player p = Add<Player>("player");
        p.myRB = p.gameObject.AddComponent<Rigidbody>();
        p.myRenderer = new Renderer[0];
        p.myLegAnims = p.gameObject.AddComponent<Animation>();
        p.myLegAnimDeadName = "dead";
        p.manager = Add<GameManager>("gm");
        p.manager.player = p;
        p.playerStat = Add<PlayerStat>("stat");
        p.playerStat.player = p;
        p.playerStat.HPbarTF = p.playerStat.shieldBarTF = p.playerStat.transform;
        p.shield = 10;

        // 30 damage against 10 shield empties the shield, and HP stays 100. The shield recovery
        // delay becomes 3, and the knockback sets velocity to direction × 2, i.e. (-2, 0, 0).
        p.UnderAttack(30, Vector3.left, 2);
        Assert.Equal((0f, 100f, 3f), (p.shield, p.HP, p.shieldRecDelay));
        Assert.True(p.myRB.velocity == new Vector3(-2, 0, 0));
        // With no shield left, the full 30 goes to HP: 100 to 70.
        p.UnderAttack(30, Vector3.left, 0);
        Assert.Equal(70, p.HP);
        p.isGod = true;
        // isGod blocks the damage.
        p.UnderAttack(30, Vector3.left, 0);
        Assert.Equal(70, p.HP);
        p.isGod = false;
        // 70 damage takes HP from 70 to 0, which marks the player dead, disables it and sets isWin
        // on its manager.
        p.UnderAttack(70, Vector3.left, 0);
        Assert.True(p.isDead && !p.enabled && p.manager.isWin);
    }

    [Fact]
    public void AmmoPickupIsCappedAndShown()
    {
        Engine.Reset();
        Gun.manager = Add<GameManager>("gm");
        Gun.manager.bulletCountText = Add<GUIText>("count");
        ammoBar bar = Gun.manager.playerUsingWeaponAmmoBarSpt = Add<ammoBar>("bar");
        bar.myTF = bar.transform;
        Gun gun = Add<Gun>("gun");
        gun.maxAmmo = 30;
        gun.ammo = 20;

        // A pickup adds 6 (20 to 26). The count text shows "26", and the bar's x scale becomes
        // 26/30 of myMaxLength.
        gun.EatBullet();
        Assert.Equal("26", Gun.manager.bulletCountText.text);
        Assert.Equal(26 / 30f * bar.myMaxLength, bar.transform.localScale.x, 5);
        // The second pickup would reach 32 but is capped at maxAmmo 30, and the bar reaches full
        // length.
        gun.EatBullet();
        Assert.Equal(30, gun.ammo);
        Assert.Equal("30", Gun.manager.bulletCountText.text);
        Assert.Equal(bar.myMaxLength, bar.transform.localScale.x);
    }

    [Fact]
    public void EnemyHitsRaiseDamageLevelAndKillShakesCappedCamera()
    {
        Engine.Reset();
        GameManager gm = Enemy.manager = Add<GameManager>("gm");
        gm.mainCameraControler = Add<CameraControler>("camera");
        gm.mainCameraControler.maxShakeGrade = 0.3f;
        gm.scrapPatTF = new[] { gm.transform };
        gm.scrapPatEmitter = new[] { gm.gameObject.AddComponent<ParticleEmitter>() };
        Enemy e = Add<Enemy>("bot");
        e.HPMax = e.HP = 100;
        e.haveDamageSpark = true;
        e.damagePos = new Transform[3];
        e.myBody = e.gameObject.AddComponent<Rigidbody>();
        e.myBody.mass = 2;
        e.renderArray = new Renderer[0];
        e.myScrapPos = e.transform;

        // StartCoroutine runs HitByGun up to its first yield at once, so its results are checked
        // without stepping frames. 60 damage leaves 40 HP at damage level 2, and a push of (4, 0,
        // 0) on mass 2 gives velocity (2, 0, 0).
        e.StartCoroutine(e.HitByGun(60, Vector3.right * 4));
        Assert.Equal((40f, 2), (e.HP, e.damageLevel));
        Assert.True(e.myBody.velocity == new Vector3(2, 0, 0));
        // The next 50 damage takes the 40 HP below zero. The enemy dies at damage level 3, emits 4
        // scrap particles and shakes the camera at 0.2.
        e.StartCoroutine(e.HitByGun(50, Vector3.zero));
        Assert.False(e.imAlive);
        Assert.Equal(3, e.damageLevel);
        Assert.Equal(4, gm.scrapPatEmitter[0].particleCount);
        Assert.Equal(0.2f, gm.mainCameraControler.shakeGrade);
        // A shake of 0.5 is capped to maxShakeGrade 0.3.
        gm.MainCameraShake(0.5f);
        Assert.Equal(0.3f, gm.mainCameraControler.shakeGrade);
    }

    [Fact]
    public void MoneyAndGemsArePadded()
    {
        Engine.Reset();
        UpgradeManager shop = Add<UpgradeManager>("shop");
        IAPManager store = Add<IAPManager>("store");
        shop.moneyText = store.moneyText = Add<GUIText>("money");
        shop.gemText = store.gemText = Add<GUIText>("gem");
        // Money is zero-padded to 9 digits and gems to 4. Longer values are not cut: 12345 gems
        // show in full. The shop and the store must format the same way.
        foreach ((int money, int gem, string shown) in new[] { (1000, 50, "000001000 0050"), (0, 0, "000000000 0000"), (123456789, 12345, "123456789 12345") })
        {
            (shop.money, shop.gem, store.money, store.gem) = (money, gem, money, gem);
            shop.RefleshMoney();
            Assert.Equal(shown, shop.moneyText.text + " " + shop.gemText.text);
            store.RefleshMoney();
            Assert.Equal(shown, store.moneyText.text + " " + store.gemText.text);
        }
    }
}
