/*
 * Runs one combat level. Start hands this manager and the player's references to the static fields
 * of the other game classes, builds the player and its weapon, and loads the level's difficulty
 * data. Update then checks each frame whether the current mode's goal is met, until WinLogic or
 * LoseLogic sets isWin and freezes time behind the result window. Other scripts call the Gen*
 * methods to spawn enemies and projectiles, and the Call* methods to move one shared particle
 * emitter per effect and emit from it. Money earned during the level is kept in thisLevelMoney and
 * added to PlayerPrefs in OnDestroy.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class GameManager : MonoBehaviour {
    public LayerMask playerGunMask;
    public LayerMask enemyMask;

    public Player player;

    public PlayerStat playerStat;
    public Transform playerTF;
    public PlayerControler playerControler;
    public GuiManager guiManger;
    public GameObject resultWindow;
    public GUIText bulletCountText;
    public GUITexture playerUsingWeaponIcon;
    public TextureControler playerUsingWeaponIconSpt;
    public ammoBar playerUsingWeaponAmmoBarSpt;

    public Transform playerWeaponAnchor;
    public WeaponManager weaponManager;
    /// <summary>
    /// Assigned in the Inspector and passed to GenPlayerWeapon, which does not read its argument.
    /// </summary>
    public int[] weaponIndexArray;

    public GUIText progressText;
    /// <summary>
    /// Also set by LoseLogic, so it means the level is over, win or lose, and Update stops calling
    /// CheckWin.
    /// </summary>
    public bool isWin;
    public int levelMode;
    public int curKill;
    public int totalKill;
    public float curRun;
    public float totalRun;
    public float curSurv;
    public float totalSurv;
    /// <summary>
    /// Raw money from kills and pickups. The level's enemyMoneyMulit is applied only when it is
    /// shown and when it is saved.
    /// </summary>
    public int thisLevelMoney;

    public EnemyData enemyData;
    public EnemyWaveData enemyWaveData;
    public EnemyRandomCreater enemyCreater;
    public float newEnemyZOffset = 0.1f;
    public Enemy newEnemySpt;
    public Transform enemyParentTF;
    /// <summary>
    /// Indexed by GlobalData.curLevel everywhere in this class, so it needs an entry for every
    /// level that can be played.
    /// </summary>
    public LevelDiffData[] levelDiffDatas;
    public CameraControler mainCameraControler;

    public Transform gunLinePatTF;
    public ParticleEmitter gunLinePatEmitter;
    public Transform[] gunFirePatTF;
    public ParticleEmitter[] gunFirePatEmitter;
    public ParticleRenderer[] gunFirePatRenderer;
    /// <summary>
    /// Filled in Start from gunFirePatRenderer, one entry per index, so both arrays must be at
    /// least as long as this one.
    /// </summary>
    public Material[] gunFirePatMat;
    /// <summary>
    /// For each muzzle flash, the number of horizontal frames in its texture sheet. CallGunFire
    /// picks one of them at random.
    /// </summary>
    public int[] gunFirePatType;
    public Transform gunHitSparkPatTF;
    public ParticleEmitter gunHitSparkPatEmitter;
    public Transform missileSmokePatTF;
    public ParticleEmitter missileSmokePatEmitter;
    public Transform missileExploPatTF;
    public ParticleEmitter missileExploPatEmitter;
    public Transform missileTagPatTF;
    public ParticleEmitter missileTagPatEmitter;
    /// <summary>
    /// Time.time of the last missile tag emission, used to throttle callMissileTag.
    /// </summary>
    public float missileTagPatTime;
    public Transform[] gunShellPatTF;
    public ParticleEmitter[] gunShellPatEmitter;
    public Transform[] scrapPatTF;
    public ParticleEmitter[] scrapPatEmitter;
    public Transform damageSparkPatTF;
    public ParticleEmitter damageSparkPatEmitter;
    public Transform[] exploPatTF;
    public ParticleEmitter[] exploPatEmitter;
    public Transform sawPatTF;
    public ParticleEmitter sawPatEmitter;
    public Transform laserPatTF;
    public ParticleEmitter laserPatEmitter;
    public Transform gaussPatTF;
    public ParticleEmitter gaussPatEmitter;
    public Transform[] butPatTF;
    public ParticleEmitter[] butPatEmitter;
    public Transform enemyMissilePatTF;
    public ParticleEmitter enemyMissilePatEmitter;
    public Transform enemyFlameTF;
    public ParticleEmitter enemyFlameEmitter;
    public Transform bonusPatTF;
    public ParticleEmitter bonusPatEmitter;

    public GameObject[] playerBulletPerfab;
    public PlayerBullet newPlayerBulletSpt;
    public GameObject missilePerfab;
    public Missile newMissileSpt;
    public GameObject[] enemyBulletPerfab;

    public EnemyBullet newBulletSpt;
    public GameObject bonusPrefab;
    public float bonusRate;
    public int bonusMoney;

    /// <summary>
    /// Scratch values shared by every method here and by anything else that touches them. For
    /// example, WinLogic uses i for the added occupancy and then reuses it for the kill total.
    /// </summary>
    public static int i;
    public static float foo;
    public static String tempStr;
    public static GameObject tempGO;
    public static Transform tempTF;
    public static Vector3 tempVector3;
    public static Quaternion tempQuaternion;
    public AudioClip[] sounds;

    /// <summary>
    /// These text arrays are indexed by GlobalData.langType: index 0 holds the English text and
    /// index 1 the Chinese text.
    /// </summary>
    public string[] winTitleString = new string[] {"YOU WIN", "战斗胜利"};
    public string[] loseTitleString = new string[] {"YOU LOSE", "战斗失败"};
    public string[] killCountString = new string[] {"Total Kills : ", "灭敌数量 : "};
    public string[] getMoneyString = new string[] {"Money : ", "获得金钱 : "};
    public string[] getOccupyString = new string[] {"Occupy : ", "战区控制 : "};

    public void Start() {
        //把玩家基本属性传递给基本攻击系统及所有子弹
        Gun.manager = this;
        // The other classes reach this manager only through these static fields, so they must be
        // set before any gun, enemy or bullet runs its own logic.
        Gun.playerGunMask = playerGunMask;
        Gun.playerWeaponAnchor = playerWeaponAnchor;
        Missile.manager = this;
        Missile.enemyMask = enemyMask;
        FlyBomb.enemyMask = enemyMask;
        //把属性传递给敌人产生器
        EnemyRandomCreater.manager = this;
        Enemy.manager = this;
        EnemyWeapon.manager = this;
        PlayerBullet.manager = this;
        EnemyBullet.manager = this;
        //把GameManger传递给用到它的地方
        stupidFlyingWeaponBut.manager = this;
        Bonus.manager = this;
        //产生玩家
        GenPlayer();
        GenPlayerWeapon(weaponIndexArray);
        // Takes each renderer's material so that CallGunFire can shift its texture offset. This
        // must happen before the first shot.
        for (i = 0; i < gunFirePatMat.Length; i++) gunFirePatMat[i] = gunFirePatRenderer[i].material;
        //随机选玩家背景（GM负责/传递给gui）
        GlobalData.randomGround = true;
        // Fills enemyCreater and the enemy modifiers from this level's data, and sets the goal for
        // the current mode.
        SetUpLevelDiffcult();
        //播放慷慨激昂的背景音乐
        if (SoundManager.fuckMe) SoundManager.fuckMe.PlayMusic(Random.Range(0, 3));
    }

    public void Update() {
        //每帧检查胜负
        if (!isWin) CheckWin();
    }

    public void OnDestroy() {
        // Applies the level's money multiplier once, truncating toward zero. For example, 200 with
        // enemyMoneyMulit 0.5 becomes 300, which is added to the stored "money" value.
        thisLevelMoney = (int) (thisLevelMoney * (1 + levelDiffDatas[GlobalData.curLevel].enemyMoneyMulit));
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + thisLevelMoney);
        if (SoundManager.fuckMe) SoundManager.fuckMe.PlayMusic(5);
    }

    /// <summary>
    /// Runs once per frame until isWin is set. StartCoroutine runs WinLogic up to its first yield
    /// at once, so isWin is true before the next frame and the win is not started twice.
    /// </summary>
    public void CheckWin() {
        //杀敌模式
        if (GlobalData.curMode == 0) {
            progressText.text = string.Empty + curKill + "/" + totalKill;
            if (curKill >= totalKill)
                StartCoroutine(WinLogic());
        }
        //跑酷模式
        else if (GlobalData.curMode == 1) {
            // Progress is the furthest x the player has reached. Moving back does not lower it.
            // With totalRun 500 and x at 120.4, the text reads "120/500".
            if (playerTF.position.x > curRun)
                curRun = playerTF.position.x;
            if (curRun >= totalRun) {
                curRun = totalRun;
                StartCoroutine(WinLogic());
            }
            progressText.text = string.Empty + Mathf.Round(curRun) + "/" + Mathf.Round(totalRun);
        }
        //生存模式
        else if (GlobalData.curMode == 2) {
            // Counts scaled game time, so it stops while timeScale is 0.
            curSurv += Time.deltaTime;
            if (curSurv >= totalSurv) {
                curSurv = totalSurv;
                StartCoroutine(WinLogic());
            }
            progressText.text = string.Empty + Mathf.Round(curSurv) + "/" + Mathf.Round(totalSurv);
        }
        //无尽模式
        else if (GlobalData.curMode == 99) {
            // Endless mode shows only kills and has no win condition here. It ends through
            // LoseLogic.
            progressText.text = string.Empty + curKill;
        }
    }

    //胜利逻辑
    public IEnumerator WinLogic() {
        // These steps run at once when the coroutine starts. The wait below uses scaled time, so
        // at timeScale 0.3 it lasts about 3.3 real seconds before the game freezes.
        isWin = true;
        player.isGod = true;
        GuiManager.controlphase = 123;
        Time.timeScale = 0.3f;
        if (SoundManager.fuckMe) SoundManager.fuckMe.PlayMusic(4);
        yield return new WaitForSeconds(1);
        GuiManager.controlphase = 21;
        Time.timeScale = 0;
        resultWindow.SetActiveRecursively(true);
        //level led
        var occupyLevel = PlayerPrefs.GetInt("occupyLevel" + GlobalData.curLevel);
        var meowMeow = false;
        // Records whether the area was below 100% before this win, so the takeover flags are set
        // only on the win that first reaches 100.
        if (occupyLevel < 100) meowMeow = true;
        // Integer Random.Range excludes its maximum, so the gain is from occupyAddMin to
        // occupyAddMax - 1. For example, 90 + 15 = 105 is clamped to 100 and sets the flags; an
        // area already at 100 stays at 100 with no flags.
        i = Random.Range(levelDiffDatas[GlobalData.curLevel].occupyAddMin, levelDiffDatas[GlobalData.curLevel].occupyAddMax);
        occupyLevel += i;
        if (occupyLevel >= 100) {
            occupyLevel = 100;
            if (meowMeow) {
                PlayerPrefs.SetInt("lastGameTaveoverAnArea", 1);
                PlayerPrefs.SetInt("lastGameTaveoverAreaNum", GlobalData.curLevel);
            }
        }
        PlayerPrefs.SetInt("occupyLevel" + GlobalData.curLevel, occupyLevel);
        // The text must be built while i still holds the occupancy gain, because i is reused for
        // the kill total right after.
        tempStr = "- " + curKill + " -" + "\n";
        // Shows the same multiplied money that OnDestroy will save, but rounded rather than
        // truncated.
        tempStr += "- " + Mathf.Round(thisLevelMoney * (1 + levelDiffDatas[GlobalData.curLevel].enemyMoneyMulit)) + " -" + "\n";
        tempStr += "- " + occupyLevel + "% (+" + i + "%)" + " -";
        guiManger.DisplayWinText(winTitleString[GlobalData.langType], tempStr);
        i = PlayerPrefs.GetInt("totalKill");
        i += curKill;
        PlayerPrefs.SetInt("totalKill", i);
        // Sends a percentage for each kill goal, using integer division. A lifetime total of 50
        // kills gives 25, 2 and 0. Totals past a goal give values over 100.
        GameCenterManager.ReportAchivement("aibuster_kill_0", (int) (100 * i) / 200);
        GameCenterManager.ReportAchivement("aibuster_kill_1", (int) (100 * i) / 2000);
        GameCenterManager.ReportAchivement("aibuster_kill_2", (int) (100 * i) / 20000);
    }

    //失败逻辑
    public IEnumerator LoseLogic() {
        // Uses the same freeze sequence as WinLogic. Setting isWin stops CheckWin, so a win cannot
        // follow a loss.
        isWin = true;
        player.isGod = true;
        GuiManager.controlphase = 123;
        Time.timeScale = 0.3f;
        if (SoundManager.fuckMe) SoundManager.fuckMe.PlayMusic(3);
        yield return new WaitForSeconds(1);
        GuiManager.controlphase = 21;
        Time.timeScale = 0;
        resultWindow.SetActiveRecursively(true);
        tempStr = "- " + curKill + " -" + "\n";
        tempStr += "- " + Mathf.Round(thisLevelMoney * (1 + levelDiffDatas[GlobalData.curLevel].enemyMoneyMulit)) + " -" + "\n";
        // Shows the stored occupancy without changing it. A loss adds no occupancy.
        tempStr += "- " + PlayerPrefs.GetInt("occupyLevel" + GlobalData.curLevel) + "%" + " -";
        guiManger.DisplayWinText(loseTitleString[GlobalData.langType], tempStr);
        GameCenterManager.ReportAchivement("aibuster_die_0", 100);
        i = PlayerPrefs.GetInt("totalKill");
        i += curKill;
        PlayerPrefs.SetInt("totalKill", i);
        GameCenterManager.ReportAchivement("aibuster_kill_0", (int) (100 * i) / 200);
        GameCenterManager.ReportAchivement("aibuster_kill_1", (int) (100 * i) / 2000);
        GameCenterManager.ReportAchivement("aibuster_kill_2", (int) (100 * i) / 20000);
        // Only endless mode reports the kill count as a score.
        if (GlobalData.curMode == 99) GameCenterManager.ReportScore(curKill, "aibuster_surv");
    }

    //有敌人被消灭时调用这一方法
    public void OneDown(int money, Vector3 pos) {
        curKill += 1;
        // Money is scaled by a random factor from 0.8 to 1.2 and truncated. For example, 50 gives
        // 40 to 60.
        money = (int) (money * Random.Range(0.8f, 1.2f));
        thisLevelMoney += money;
        // In endless mode, each kill asks the enemy creator to raise its difficulty.
        if (GlobalData.curMode == 99) enemyCreater.SurvModeDiffAdd();
        // Drops a bonus pickup at the kill position with probability bonusRate. For example, 0.1
        // gives about one drop in ten kills.
        if (Random.Range(0.0f, 1.0f) < bonusRate) {
            tempGO = Instantiate(bonusPrefab) as GameObject;
            tempGO.transform.position = pos;
        }
    }

    //生成玩家，设置基本参数和引用
    public void GenPlayer() {
        // Gives the player's Transform and Player component to the static fields of the enemy,
        // bullet, gun and bonus classes, and to this scene's controller and GUI.
        Enemy.playerTF = playerTF;
        EnemyWeapon.playerTF = playerTF;
        player.playerStat = playerStat; //player
        Enemy.player = player;
        EnemyBullet.player = player;
        playerStat.player = player; //playerStat
        playerControler.player = player; //playerControler
        Gun.player = player; //GunManager
        guiManger.player = player; //GuiManager
        Bonus.player = player;
        //player set up
        player.PlayerInti();
        player.playerControler = playerControler;
    }

    //生成玩家武器，设置基本参数和引用
    public void GenPlayerWeapon(int[] indexArray) {
        // The controller takes the gun object and script from the player before the current gun is
        // dropped and slot 4 is selected.
        playerControler.gunGO = player.gunGO;
        playerControler.gunSpt = player.gunSpt;
        player.DontUseCurGun();
        playerControler.curGun = 4;
        player.UseThisGun(playerControler.curGun);
    }

    //产生敌人
    //there is an animation on maker,so account for the Height
    public void GenEnemy(int enemyIndex, Vector3 enemyPos) {
        // Spawn height is the marker's y plus genHeight plus a random share of genHeightOffset.
        // For example, y 0, genHeight 2 and offset 0.5 give 1.5 to 2.5. Depth is spread by up to
        // newEnemyZOffset either way.
        tempGO = Instantiate(enemyData.enemyPrefab[enemyIndex], new Vector3(enemyPos.x, enemyPos.y + enemyData.enemySpt[enemyIndex].genHeight + enemyData.enemySpt[enemyIndex].genHeightOffset * Random.Range(-1.0f, 1.0f), enemyPos.z + Random.Range(-newEnemyZOffset, newEnemyZOffset)), enemyData.enemyPrefab[enemyIndex].transform.rotation) as GameObject;
        tempTF = tempGO.transform;
        // Each enemy is placed under enemyParentTF.
        tempTF.parent = enemyParentTF;
    }

    public void SetUpLevelDiffcult() {
        //实体类状态
        enemyCreater.enemyType = levelDiffDatas[GlobalData.curLevel].randomEnemyArray;
        enemyCreater.brushCD = levelDiffDatas[GlobalData.curLevel].enemyCreatDelay;
        enemyCreater.haveBigWave = levelDiffDatas[GlobalData.curLevel].haveBigWave;
        enemyCreater.bigWaveType = levelDiffDatas[GlobalData.curLevel].bigWaveType;
        enemyCreater.bigWaveCount = levelDiffDatas[GlobalData.curLevel].bigWaveCount;
        // Count and maximum start equal, as do the current and full wave intervals, so the first
        // big wave starts with full counters.
        enemyCreater.bigWaveCountMax = levelDiffDatas[GlobalData.curLevel].bigWaveCount;
        enemyCreater.bigWaveBetweenCur = levelDiffDatas[GlobalData.curLevel].bigWaveTime;
        enemyCreater.bigWaveBetween = levelDiffDatas[GlobalData.curLevel].bigWaveTime;
        //数值类状态
        GlobalData.enemyHPModifer = 1 + levelDiffDatas[GlobalData.curLevel].enemyHPMulit;
        GlobalData.enemyAttackModifer = 1 + levelDiffDatas[GlobalData.curLevel].enemyAttackMulit;
        GlobalData.enemySpeedModifer = 1 + levelDiffDatas[GlobalData.curLevel].enemySpeedMulit;
        // Only the goal for the current mode is set. The other totals keep their Inspector values.
        if (GlobalData.curMode == 0) totalKill = levelDiffDatas[GlobalData.curLevel].killModeTotal;
        else if (GlobalData.curMode == 1) totalRun = levelDiffDatas[GlobalData.curLevel].runModeTotal;
        else if (GlobalData.curMode == 2) totalSurv = levelDiffDatas[GlobalData.curLevel].survModeTotal;
        bonusMoney = (int) levelDiffDatas[GlobalData.curLevel].bounsMoney;
        bonusRate = levelDiffDatas[GlobalData.curLevel].bonusRate;
    }

    //由枪产生子弹
    public void GenPlayerBullet(int type, Transform firepos, float damage, float spread, float cr) {
        tempQuaternion = firepos.rotation;
        // When the player faces right, the muzzle's y angle is negated to mirror the shot.
        if (!GlobalData.playerFacingLeft) {
            var aa = tempQuaternion.eulerAngles.y * -1;
            tempQuaternion.eulerAngles = new Vector3(tempQuaternion.eulerAngles.x, aa, tempQuaternion.eulerAngles.z);
        }
        tempGO = Instantiate(playerBulletPerfab[type], firepos.position, tempQuaternion) as GameObject;
        tempTF = tempGO.transform;
        // Adds a random 2D vector, up to spread in length and with z = 0, to the aim direction. A
        // spread of 0 leaves the aim as it is.
        tempTF.forward = tempTF.forward + (Vector3) (Random.insideUnitCircle * spread);
        newPlayerBulletSpt = tempGO.GetComponent(typeof(PlayerBullet)) as PlayerBullet;
        // cr acts as the critical chance. Damage doubles when the random roll is at most cr. For
        // example, cr 0.2 doubles about 20% of shots, and cr 0 almost never does.
        if (cr < Random.Range(0.0f, 1.0f)) newPlayerBulletSpt.damage = damage;
        else newPlayerBulletSpt.damage = damage * 2;
    }

    public void GenMissile(Transform firepos, Vector3 firedir, float damage, Transform missilertarget, float radius) {
        tempGO = Instantiate(missilePerfab) as GameObject;
        tempTF = tempGO.transform;
        tempTF.position = firepos.position;
        // Position, heading, damage, target and blast radius are all set on the new missile right
        // after it is created.
        tempTF.forward = firedir;
        newMissileSpt = tempGO.GetComponent(typeof(Missile)) as Missile;
        newMissileSpt.damage = damage;
        newMissileSpt.attackTarget = missilertarget;
        newMissileSpt.range = radius;
    }

    //由武器控制器产生子弹
    public void GenEnemyBullet(int index, Transform firepos, float damage, float speed, float power) {
        tempGO = Instantiate(enemyBulletPerfab[index], firepos.position, firepos.rotation) as GameObject;
        newBulletSpt = tempGO.GetComponent(typeof(EnemyBullet)) as EnemyBullet;
        newBulletSpt.damage = damage;
        newBulletSpt.power = power;
        newBulletSpt.speed = speed;
    }

    public void GenEnemyBullet(int index, Transform firepos, Transform gunroot, float damage, float speed, float power) {
        tempGO = Instantiate(enemyBulletPerfab[index]) as GameObject;
        tempTF = tempGO.transform;
        tempTF.position = firepos.position;
        // Fires along the line from the gun root to the muzzle rather than along the muzzle's own
        // rotation.
        tempTF.forward = firepos.position - gunroot.position;
        newBulletSpt = tempGO.GetComponent(typeof(EnemyBullet)) as EnemyBullet;
        newBulletSpt.damage = damage;
        newBulletSpt.power = power;
        newBulletSpt.speed = speed;
    }

    //玩家吃钱时调用的方法
    public void PlayerEatMoney(bool big) {
        // A big pickup is worth twice the level's bonusMoney.
        if (big) thisLevelMoney += bonusMoney * 2;
        else thisLevelMoney += bonusMoney;
    }

    public void CallGunLine(Transform firepos, float length) {
        gunLinePatTF.position = firepos.position;
        gunLinePatTF.forward = firepos.forward;
        // The particle's forward speed scales the line with its length. For example, length 100
        // gives a z velocity of 2. The laser and gauss lines below use the same scale.
        var aa = length / 50;
        gunLinePatEmitter.localVelocity = new Vector3(gunLinePatEmitter.localVelocity.x, gunLinePatEmitter.localVelocity.y, aa);
        gunLinePatEmitter.Emit(1);
    }

    public void CallGunLine(Transform firepos, Vector3 dir, float length) {
        gunLinePatTF.position = firepos.position;
        // Uses the given direction instead of the muzzle's forward.
        gunLinePatTF.forward = dir;
        var aa = length / 50;
        gunLinePatEmitter.localVelocity = new Vector3(gunLinePatEmitter.localVelocity.x, gunLinePatEmitter.localVelocity.y, aa);
        gunLinePatEmitter.Emit(1);
    }

    public void CallLaserLine(Transform firepos, Vector3 dir, float length) {
        laserPatTF.position = firepos.position;
        laserPatTF.forward = dir;
        var aa = length / 50;
        laserPatEmitter.localVelocity = new Vector3(laserPatEmitter.localVelocity.x, laserPatEmitter.localVelocity.y, aa);
        laserPatEmitter.Emit(1);
    }

    public void CallGaussLine(Transform firepos, Vector3 dir, float length) {
        gaussPatTF.position = firepos.position;
        gaussPatTF.forward = dir;
        var aa = length / 50;
        gaussPatEmitter.localVelocity = new Vector3(gaussPatEmitter.localVelocity.x, gaussPatEmitter.localVelocity.y, aa);
        gaussPatEmitter.Emit(1);
    }

    public void CallGunFire(int type, Transform firepos) {
        // Picks a random frame from the flash texture sheet. With 4 frames, integer
        // Random.Range(0, 4) gives an offset of 0, 0.25, 0.5 or 0.75.
        var aa = 1.0f / gunFirePatType[type] * Random.Range(0, gunFirePatType[type]);
        gunFirePatMat[type].mainTextureOffset = new Vector2(aa, gunFirePatMat[type].mainTextureOffset.y);
        gunFirePatTF[type].position = firepos.position;
        // When the player faces right, the x part of the flash direction is flipped to match the
        // mirrored bullets.
        if (!GlobalData.playerFacingLeft) {
            tempVector3 = -firepos.forward;
            tempVector3.x = tempVector3.x * -1;
            gunFirePatTF[type].right = tempVector3;
        }
        else gunFirePatTF[type].right = -firepos.forward;
        gunFirePatEmitter[type].Emit(1);
    }

    //枪火
    public void CallGunHit(Vector3 hitpos, Vector3 hitdir, int patcount) {
        gunHitSparkPatTF.position = hitpos;
        // Sparks point back against the direction of the hit.
        gunHitSparkPatTF.forward = -hitdir;
        gunHitSparkPatEmitter.Emit(patcount);
    }

    /// <summary>
    /// This overload leaves the emitter's last rotation unchanged.
    /// </summary>
    public void CallGunHit(Vector3 hitpos, int patcount) {
        gunHitSparkPatTF.position = hitpos;
        gunHitSparkPatEmitter.Emit(patcount);
    }

    //导弹烟雾
    public void callMissileSmoke(Transform smokepos) {
        missileSmokePatTF.position = smokepos.position;
        missileSmokePatEmitter.Emit(1);
    }

    public void callMissileExplo(Transform explopos) {
        missileExploPatTF.position = explopos.position;
        missileExploPatEmitter.Emit(1);
    }

    public void callMissileTag(Transform tagpos, float size) {
        // Emits at most once per 0.1 seconds of Time.time. The emitter keeps its own z so the tag
        // stays on its layer.
        if (Time.time - missileTagPatTime > 0.1f) {
            missileTagPatTime = Time.time;
            missileTagPatTF.position = new Vector3(tagpos.position.x, tagpos.position.y, missileTagPatTF.position.z);
            missileTagPatEmitter.maxSize = size;
            missileTagPatEmitter.minSize = size;
            missileTagPatEmitter.Emit(1);
        }
    }

    /// <summary>
    /// Same as the indexed overload with index 0.
    /// </summary>
    public void CallGunShell(Transform shellpos) {
        gunShellPatTF[0].position = shellpos.position;
        gunShellPatTF[0].forward = shellpos.forward;
        gunShellPatEmitter[0].Emit(1);
    }

    public void CallGunShell(Transform shellpos, int index) {
        gunShellPatTF[index].position = shellpos.position;
        gunShellPatTF[index].forward = shellpos.forward;
        gunShellPatEmitter[index].Emit(1);
    }

    public void CallGunShell(Vector3 shellpos, Vector3 shellDir, int index) {
        gunShellPatTF[index].position = shellpos;
        gunShellPatTF[index].forward = shellDir;
        gunShellPatEmitter[index].Emit(1);
    }

    //零件
    public void CallScrap(int type, Transform scrappos, int amount) {
        // type picks one of the parallel scrapPatTF and scrapPatEmitter entries.
        scrapPatTF[type].position = scrappos.position;
        scrapPatEmitter[type].Emit(amount);
    }

    //近战火花
    public void CallDamageSpark(Vector3 pos, Vector3 dir) {
        damageSparkPatTF.position = pos;
        damageSparkPatTF.forward = dir;
        // Each call emits a fixed five sparks.
        damageSparkPatEmitter.Emit(5);
    }

    public void CallSawSpark(Transform pos) {
        tempQuaternion = pos.rotation;
        // When the player faces right, the blade's z angle is negated to mirror the sparks.
        if (!GlobalData.playerFacingLeft) {
            var aa = tempQuaternion.eulerAngles.z * -1;
            tempQuaternion.eulerAngles = new Vector3(tempQuaternion.eulerAngles.x, tempQuaternion.eulerAngles.y, aa);
        }
        sawPatTF.position = pos.position;
        sawPatTF.rotation = tempQuaternion;
        sawPatEmitter.Emit(10);
    }

    //爆炸调用方法
    public void CallEnemyBullet(int type, float damage, float power, float speed) {
    }

    public void CallButLight(int type, Vector3 pos) {
        butPatTF[type].position = pos;
        butPatEmitter[type].Emit(1);
    }

    /// <summary>
    /// Moves and fires the explosion of the given type and plays 2D sound 2.
    /// </summary>
    public void CallExplo(int type, Vector3 pos, Vector3 speed) {
        exploPatTF[type].position = pos;
        exploPatEmitter[type].Emit(1);
        GlobalData.Play2DSound(2);
    }

    public void CallEnemyMissileSmoke(Vector3 pos, Vector3 dir) {
        enemyMissilePatTF.position = pos;
        // The direction is used as the emitter's local velocity, so its length sets the smoke
        // speed.
        enemyMissilePatEmitter.localVelocity = dir;
        enemyMissilePatEmitter.Emit(1);
    }

    public void CallEnemyFlame(Vector3 pos, Vector3 dir) {
        enemyFlameTF.position = pos;
        // Like the missile smoke, the length of dir sets the flame particle speed.
        enemyFlameEmitter.localVelocity = dir;
        enemyFlameEmitter.Emit(1);
    }

    public void CallBonusPat(Vector3 pos) {
        // Keeps the emitter's own z and takes only x and y from the pickup.
        bonusPatTF.position = new Vector3(pos.x, pos.y, bonusPatTF.position.z);
        bonusPatEmitter.Emit(1);
    }

    //界面调用
    public void ChangeBulletText(float count, float maxAmmo) {
        bulletCountText.text = string.Empty + count;
        // The ammo bar scales with the fraction left. For example, 12 of 30 gives 0.4.
        foo = count / maxAmmo;
        playerUsingWeaponAmmoBarSpt.SetScale(foo);
    }

    //主摄像机操作方法，可由其他物体调用来控制主摄像机
    public void MainCameraShake(float shakePow) {
        // Shakes build up with each call, capped at maxShakeGrade. For example, 3 + 2 with a cap
        // of 4 gives 4.
        mainCameraControler.shakeGrade = mainCameraControler.shakeGrade + shakePow;
        if (mainCameraControler.shakeGrade > mainCameraControler.maxShakeGrade)
            mainCameraControler.shakeGrade = mainCameraControler.maxShakeGrade;
    }

    //独立方法，无需操作主摄像机
    public void MainCameraWeaponShake(float shakePow) {
        // Raises the shake to at least shakePow without adding to it, so repeated shots do not
        // pile up.
        if (mainCameraControler.shakeGrade < shakePow)
            mainCameraControler.shakeGrade = shakePow;
    }

    //武器音频调用
    public void Play2DSound(int index) {
    }

    //杂项
    public void Main() {
    }
}
