// Issue 4, the spawner: EnemyRandomCreater set up by GameManager.SetUpLevelDiffcult, spawning
// through GameManager.GenEnemy, and made faster by kills in endless mode (GameManager.OneDown).
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using static Scenes;

public class SpawnerTests
{
    GameManager gm;

    int Spawned { get { return Engine.Objects.Count(o => o.transform.parent == gm.enemyParentTF); } }

    // A level with one enemy type, every delay seconds, and big waves of 4 every 2.5 s if asked.
    // GameManager's own Start needs the whole player, so this does the two things it does for
    // the spawner; the enemy's AI is off, as counting spawns needs none.
    void Level(float delay, bool bigWave)
    {
        Engine.Reset();
        GlobalData.curLevel = 0;
        GlobalData.curMode = 0;
        Enemy bot = new GameObject("bot").AddComponent<Enemy>();
        bot.genHeight = 1;
        bot.enabled = false;
        gm = Add<GameManager>("gm");
        gm.enabled = false;
        gm.enemyData = Add<EnemyData>("data");
        gm.enemyData.enemyPrefab = new[] { Engine.MakePrefab(bot.gameObject) };
        gm.enemyData.enemySpt = new[] { bot };
        gm.enemyParentTF = Obj("enemies").transform;
        gm.enemyCreater = Obj("creater", null, 5).AddComponent<EnemyRandomCreater>();
        gm.enemyCreater.myTF = gm.enemyCreater.transform;
        LevelDiffData level = Add<LevelDiffData>("level");
        level.randomEnemyArray = level.bigWaveType = new[] { 0 };
        level.enemyCreatDelay = delay;
        level.haveBigWave = bigWave;
        level.bigWaveTime = 2.5f;
        level.bigWaveCount = 4;
        gm.levelDiffDatas = new[] { level };
        EnemyRandomCreater.manager = gm;
        gm.SetUpLevelDiffcult();
    }

    [Fact]
    public void EnemiesComeAtTheLevelsRateWithBigWaves()
    {
        Level(1, true);
        Frames(30);
        Assert.Equal(0, Spawned);
        Frames(60);
        Assert.Equal(1, Spawned);
        GameObject first = Engine.Objects.First(o => o.transform.parent == gm.enemyParentTF);
        Assert.Equal((5f, 1f), (first.transform.position.x, first.transform.position.y));
        Frames(54);
        Assert.Equal(2, Spawned);
        Frames(12);
        Assert.Equal(6, Spawned);
        Frames(138);
        Assert.Equal(8, Spawned);
        Frames(12);
        Assert.Equal(13, Spawned);
    }

    [Fact]
    public void EndlessKillsShortenTheTimeBetweenSpawns()
    {
        Level(1, false);
        gm.bonusPrefab = Engine.MakePrefab(new GameObject("bonus"));
        gm.bonusRate = 1;
        gm.OneDown(50, new Vector3(2, 0, 0));
        Assert.Equal(2, Engine.Objects.Single(o => o.name == "bonus").transform.position.x);
        Assert.Equal(1, gm.enemyCreater.brushCD);
        Frames(210);
        Assert.Equal(3, Spawned);

        GlobalData.curMode = 99;
        gm.bonusRate = 0;
        for (int i = 0; i < 70; i++) gm.OneDown(50, Vector3.zero);
        Assert.Equal(71, gm.curKill);
        Assert.InRange(gm.thisLevelMoney, 71 * 40, 71 * 60);
        Frames(210);
        Assert.Equal(3 + 7, Spawned);
    }
}
