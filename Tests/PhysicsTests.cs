// Physics as the scripts meet it: rays from the guns, bullets and missiles that collide, and the
// player's JumpChecker trigger on the ground.
using System.Linq;
using UnityEngine;
using Xunit;

public class PhysicsTests
{
    // A GameManager with only the effects these paths call; its own Start does not run.
    static GameManager Manager()
    {
        // Each helper starts from a reset engine, so objects from earlier tests cannot be hit by
        // rays or collisions here.
        Engine.Reset();
        GlobalData.enableSound = false;
        GlobalData.sound2D = null;
        GameObject fx = new GameObject("fx");
        ParticleEmitter e = fx.AddComponent<ParticleEmitter>();
        GameManager gm = new GameObject("gm").AddComponent<GameManager>();
        gm.enabled = false;
        // Every effect slot points at one shared transform and emitter, so any effect the hit
        // paths trigger has a target. The arrays of six cover indexed effects.
        gm.gunHitSparkPatTF = gm.laserPatTF = gm.gaussPatTF = gm.missileSmokePatTF = fx.transform;
        gm.gunHitSparkPatEmitter = gm.laserPatEmitter = gm.gaussPatEmitter = gm.missileSmokePatEmitter = e;
        gm.gunFirePatTF = gm.exploPatTF = Enumerable.Repeat(fx.transform, 6).ToArray();
        gm.exploPatEmitter = gm.gunFirePatEmitter = Enumerable.Repeat(e, 6).ToArray();
        gm.gunFirePatMat = Enumerable.Repeat(new Material("fire"), 6).ToArray();
        gm.gunFirePatType = Enumerable.Repeat(1, 6).ToArray();
        // The same manager goes into the static manager field of each class these tests drive.
        Gun.manager = PlayerBullet.manager = Missile.manager = Enemy.manager = gm;
        return gm;
    }

    // A floating enemy box of size 1 with 100 HP; its AI is off.
    static Enemy NewEnemy(float x, float y = 0, int layer = 8)
    {
        // Layer 8 matches the masks the tests set (1 << 8). Layer 9 is used for enemies that must
        // be passed over.
        GameObject go = new GameObject("enemy") { layer = layer, tag = "Enemy" };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Collider>();
        Enemy e = go.AddComponent<Enemy>();
        // Disabling the enemy keeps its AI from moving it, so HP changes come only from the shots.
        e.enabled = false;
        e.myTF = go.transform;
        e.myBody = go.AddComponent<Rigidbody>();
        e.myBody.useGravity = false;
        e.HP = 100;
        e.renderArray = new Renderer[0];
        return e;
    }

    static Player NewPlayer(GameObject go)
    {
        Player p = go.AddComponent<Player>();
        p.enabled = false;
        p.myLegAnims = p.myArmAnims = go.AddComponent<Animation>();
        p.myLegAnimJumpName = p.myLegAnimIdleName = p.myLegAnimWalkName = "legs";
        p.myArmAnimSpcName = Enumerable.Repeat("arm", 10).ToArray();
        return p;
    }

    // A body flying right from (0, y) with a small box.
    static GameObject Flyer(float y, int layer)
    {
        GameObject go = new GameObject("shot") { layer = layer };
        go.transform.position = new Vector3(0, y, 0);
        // Forward is set to +x, so a projectile flying along its forward heads toward enemies
        // placed at positive x.
        go.transform.forward = Vector3.right;
        go.AddComponent<Collider>().size = Vector3.one * 0.1f;
        go.AddComponent<Rigidbody>().useGravity = false;
        return go;
    }

    // A gun at the origin aiming right, with its direction point half a unit behind it.
    static T NewGun<T>() where T : Gun, new()
    {
        GameObject go = new GameObject(typeof(T).Name);
        GameObject dir = new GameObject("dir");
        // The direction point sits at x = -0.5 and the gun at the origin, so the line from the
        // point through the gun runs along +x.
        dir.transform.position = new Vector3(-0.5f, 0, 0);
        T gun = go.AddComponent<T>();
        gun.firePosTF = gun.flarePosTF = go.transform;
        gun.needammo = false;
        gun.damage = 10;
        // A damage range of exactly 1 and a crit rate of -1 keep every hit at 10, which the HP
        // checks rely on (100 to 90).
        gun.mindamage = gun.maxdamage = 1;
        gun.cirtRate = -1;
        if (gun is Laser l) l.laserDir = dir.transform;
        if (gun is Gauss g) g.fireDirTF = new[] { dir.transform };
        return gun;
    }

    [Fact]
    public void LaserHitsTheFirstEnemyAndGaussPiercesAllInRange()
    {
        Manager();
        // Only layer 8 is in the gun mask, so the layer-9 enemy at x = 1 is ignored even though it
        // is nearest.
        Gun.playerGunMask = 1 << 8;
        Gun.player = NewPlayer(new GameObject("player"));
        Enemy other = NewEnemy(1, 0, 9), near = NewEnemy(2), far = NewEnemy(3.5f), beyond = NewEnemy(6);
        Laser laser = NewGun<Laser>();
        Gauss gauss = NewGun<Gauss>();
        Play.Frames(1);
        // The laser stops at the first layer-8 hit. The near enemy loses 10, and the line is 1.5
        // long: the near face of a size-1 box centred at x = 2.
        laser.FireGun();
        Play.Frames(1);
        Assert.Equal(new float[] { 100, 90, 100, 100 }, new[] { other.HP, near.HP, far.HP, beyond.HP });
        Assert.Equal(1.5f, laser.gunLineLength, 3);
        gauss.FireGun();
        Play.Frames(1);
        Assert.Equal(new float[] { 100, 80, 90, 100 }, new[] { other.HP, near.HP, far.HP, beyond.HP });
        Assert.Equal(3f, gauss.gunLineLength, 3);
    }

    [Fact]
    public void PlayerBulletDamagesTheEnemyItReachesUnlessLayersIgnoreEachOther()
    {
        Manager();
        Enemy enemy = NewEnemy(2);
        // Both bullets cross the enemy box, which spans y -0.5 to 0.5. The one at y = 0.3 is on
        // layer 10, which is set to ignore layer 8 below.
        PlayerBullet[] shots = { Flyer(0, 11).AddComponent<PlayerBullet>(), Flyer(0.3f, 10).AddComponent<PlayerBullet>() };
        foreach (PlayerBullet b in shots)
        {
            b.myRB = b.rigidbody;
            b.myTF = b.transform;
            b.flySpeed = 6;
            b.damage = 7;
        }
        Physics.IgnoreLayerCollision(10, 8);
        Play.Frames(30);
        // One hit of 7 takes the enemy from 100 to 93. The bullet that hit is destroyed, so it
        // compares false. The ignored bullet carries on past x = 2.5, the box's far side.
        Assert.Equal(93, enemy.HP);
        Assert.False(shots[0]);
        Assert.True(shots[1].transform.position.x > 2.5f);
    }

    [Fact]
    public void MissileExplodesOnAWallAndHurtsEnemiesInRangeByDistance()
    {
        Manager();
        Missile.enemyMask = 1 << 8;
        GameObject wall = new GameObject("wall");
        wall.transform.position = new Vector3(1, 0, 0);
        wall.AddComponent<Collider>();
        // The wall box spans x 0.5 to 1.5. The enemy above has its box edge 0.6 from the flight
        // line, inside range 1. The one at y = 2 is 1.5 away. The one below is equally close but
        // on layer 9, outside enemyMask.
        Enemy inRange = NewEnemy(0.5f, 1.1f), otherLayer = NewEnemy(0.5f, -1.1f, 9), outOfRange = NewEnemy(0.5f, 2);
        GameObject go = Flyer(0, 0);
        Missile m = go.AddComponent<Missile>();
        m.myRB = m.rigidbody;
        m.myTF = m.rearSmokeTF = m.frontExploTF = go.transform;
        m.flySpeed = 6;
        m.damage = 40;
        m.range = 1;
        Play.Frames(10);
        // The missile is destroyed on hitting the wall, so it compares false.
        Assert.False(m);
        // 16 of the 40 damage reaches the enemy inside range.
        Assert.Equal(84f, inRange.HP, 3);
        Assert.Equal(100, otherLayer.HP);
        Assert.Equal(100, outOfRange.HP);
    }

    [Fact]
    public void JumpCheckerOnTheGroundGrantsJumpsAndRefillsOnLanding()
    {
        Engine.Reset();
        GameObject ground = new GameObject("ground");
        ground.transform.position = new Vector3(0, -0.5f, 0);
        // The ground's top face is at y = 0: centre -0.5, height 1.
        ground.AddComponent<Collider>().size = new Vector3(10, 1, 1);
        GameObject body = new GameObject("player");
        body.transform.position = new Vector3(0, 2, 0);
        body.AddComponent<Collider>().size = new Vector3(0.4f, 0.8f, 1);
        Rigidbody rb = body.AddComponent<Rigidbody>();
        GameObject feet = new GameObject("feet");
        feet.transform.parent = body.transform;
        // With the body resting at y = 0.4, the 0.1-high trigger at -0.42 spans y -0.07 to 0.03,
        // so it overlaps the ground top at 0.
        feet.transform.localPosition = new Vector3(0, -0.42f, 0);
        Collider trigger = feet.AddComponent<Collider>();
        trigger.size = new Vector3(0.3f, 0.1f, 1);
        trigger.isTrigger = true;
        JumpChecker checker = feet.AddComponent<JumpChecker>();
        Player player = checker.player = NewPlayer(body);

        // Ninety frames let the body fall from y = 2 and settle on the ground, with its 0.8-high
        // box centred at 0.4.
        Play.Frames(90);
        Assert.Equal(0.4f, body.transform.position.y, 3);
        Assert.Equal(0, rb.velocity.y);
        Assert.False(player.isJumping);
        // On the ground, each JumpOnce up to maxJumpTime succeeds, and the next one fails.
        for (int i = 0; i < checker.maxJumpTime; i++) Assert.True(checker.JumpOnce());
        Assert.False(checker.JumpOnce());

        // Leaving the ground by velocity alone sets isJumping and leaves one jump fewer than the
        // maximum.
        rb.velocity = Vector3.up * 4;
        Play.Frames(5);
        Assert.True(player.isJumping);
        Assert.Equal(checker.maxJumpTime - 1, checker.jumpTimeAllow);
        // Landing refills the allowance to maxJumpTime and clears isJumping.
        Play.Frames(120);
        Assert.False(player.isJumping);
        Assert.Equal(checker.maxJumpTime, checker.jumpTimeAllow);

        // Disabling the trigger counts as leaving the ground within one frame.
        trigger.enabled = false;
        Play.Frames(1);
        Assert.True(player.isJumping);
    }
}
