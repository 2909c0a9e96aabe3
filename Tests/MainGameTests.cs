// Jobs 7-11: a level played in "maingame" as Host builds it, with typed input as a user gives it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a fresh maingame through Game and drives it with Play.Run scripts of keys,
/// taps, holds and waits. The using block disposes each Play.
/// </summary>
public class MainGameTests
{
    // maingame on a level and mode, with the save a first launch leaves (ammo, weapons 0-2 owned,
    // the control set) and the tutorial already seen unless fresh; then half a second to land.
    static Play Game(int level = 0, int mode = 0, bool fresh = false, int controlType = 0, string extra = "")
    {
        // These are set before Start so they are in place when the scene is built.
        GlobalData.curLevel = level;
        GlobalData.curMode = mode;
        Play play = new Play();
        // The save holds one tab-separated key and value per line. gunAmmo i is 10 + i, so weapon
        // 2 holds 12, weapon 5 holds 15 and weapon 6 holds 16, the counts the tests below expect.
        string save = "controlType\t" + controlType + "\nmoney\t1000\ngunHave0\t1\ngunHave1\t1\ngunHave2\t1\n";
        for (int i = 1; i < 10; i++) save += "gunAmmo" + i + "\t" + (10 + i) + "\n";
        // extra comes after the base keys. A fresh game leaves out the tutorial flag.
        File.WriteAllText(play.prefs, save + extra + (fresh ? "" : "RetardLookPlayTut\t1\n"));
        play.Start("maingame");
        // Only non-fresh games wait here, so a fresh game still shows its first help page.
        if (!fresh) play.Run("wait 30");
        return play;
    }

    /// <summary>
    /// Both are looked up on each use, so they always refer to the current scene's objects.
    /// </summary>
    static Player Me => Play.Find<Player>();
    static GameManager Gm => Play.Find<GameManager>();

    // Runs frames until cond holds; false if it never did within max frames.
    static bool Until(Func<bool> cond, int max)
    {
        // cond is checked before each frame and once more after the last, so max frames give max +
        // 1 checks, and a max of 0 checks once without running a frame.
        for (int i = 0; i < max; i++)
        {
            if (cond()) return true;
            Play.Frames(1);
        }
        return cond();
    }

    [Fact]
    public void FirstPlayShowsTheTutorialThenBothControlSetsWalkAndTheCameraFollows()
    {
        using (Play play = Game(fresh: true))
        {
            Assert.Contains("texture help (0, 0, 480, 320) help page 1", play.Run("wait 1", "show"));
            Assert.Contains("help page 2", play.Run("tap 240 200", "show"));
            Assert.DoesNotContain("texture help ", play.Run("tap 240 200", "wait 30", "show"));
            Assert.Equal(1, Time.timeScale);
            float x = Me.myTF.position.x;
            // Sixty frames of D move the player about 2 units right. The camera ends within 0.1 of
            // the player.
            play.Run("key D 60");
            Assert.InRange(Me.myTF.position.x - x, 1.9f, 2.1f);
            Assert.False(GlobalData.playerFacingLeft);
            Assert.InRange(Play.Find<CameraControler>().myTF.position.x, Me.myTF.position.x - 0.1f, Me.myTF.position.x + 0.1f);
            x = Me.myTF.position.x;
            play.Run("hold 40 60 30");
            Assert.True(Me.myTF.position.x < x - 0.9f && GlobalData.playerFacingLeft);
        }
        // The other set, read from the save: the move pad walks and aims, the drawn fire button fires.
        using (Play play = Game(controlType: 1))
        {
            Assert.Contains("texture move pad (0, 0, 160, 160)", play.Run("show"));
            float x = Me.myTF.position.x;
            play.Run("hold 150 80 30");
            Assert.True(Me.myTF.position.x > x + 0.9f);
            // A three-frame hold on the fire button spends one shot, so the count drops from 15 to
            // 14.
            play.Run("hold 400 80 3");
            Assert.Equal("14", Gm.bulletCountText.text);
        }
        // A player standing away from the origin: the camera starts on it and stays there.
        using (Play play = Game(fresh: true))
        {
            // The player is moved before the first frame runs.
            Play.Find<Player>().transform.position = new Vector3(5, 0, 0);
            play.Run("wait 1");
            Assert.InRange(Play.Find<CameraControler>().myTF.position.x, 4.9f, 5.1f);
        }
    }

    [Fact]
    public void AJumpRisesAndLandsAndOnlyTwoJumpsFitInTheAir()
    {
        using (Play play = Game())
        {
            float ground = Me.myTF.position.y;
            play.Run("key Space 1", "wait 10", "key W 1", "wait 5");
            Assert.True(Me.myTF.position.y > ground + 1 && Me.myRB.velocity.y > 0);
            play.Run("wait 35");
            Assert.True(Me.myRB.velocity.y < 0);
            // After Space and W, no jump is left, so X does not turn the fall upward.
            play.Run("key X 1");
            Assert.True(Me.myRB.velocity.y < 0);
            Assert.True(Until(() => Me.myTF.position.y < ground + 0.01f, 120));
            play.Run("wait 2");
            // Landing restores the two jumps.
            Assert.Equal(2, Me.jumpChecker.jumpTimeAllow);
            Assert.False(Me.isJumping);
            // A weaker slow that lands during a strong one leaves the strong one, on walk and jump.
            Me.CapMoveSpeed(0.8f, 5);
            Me.CapMoveSpeed(0.3f, 5);
            float x = Me.myTF.position.x;
            // At full speed 30 frames cover about 1 unit (half the 2 units of 60 frames above).
            // The 0.15 to 0.25 here shows the 0.3 cap still holds, and the jump is held to a fifth
            // of jumpPower at most.
            play.Run("key D 30", "key Space 1");
            Assert.InRange(Me.myTF.position.x - x, 0.15f, 0.25f);
            Assert.InRange(Me.myRB.velocity.y, 0.1f, Play.Find<PlayerControler>().jumpPower * 0.2f);
        }
    }

    [Fact]
    public void FiringAtASpawnedCanonKillsItAndPaysTheLevel()
    {
        using (Play play = Game())
        {
            Assert.True(Until(() => Play.Find<Canon>() != null, 200));
            Canon canon = Play.Find<Canon>();
            Assert.InRange(canon.myTF.position.x - Me.myTF.position.x, 3, canon.selfDestroyDis);
            // Fire is sent in bursts of 20 frames until the first kill, for at most 10 bursts (200
            // frames).
            for (int i = 0; i < 10 && Gm.curKill == 0; i++) play.Run("key Keypad6 20");
            Assert.Equal(1, Gm.curKill);
            Assert.InRange(Gm.thisLevelMoney, 40, 60);
            Assert.Contains("text progress \"1/10\"", play.Run("wait 2", "show"));
            // The count starts at weapon 5's 15.
            Assert.True(int.Parse(Gm.bulletCountText.text) < 15);
        }
    }

    [Fact]
    public void ChangingGunsShowsTheirAmmoAndTheMenuPicksOnlyOwnedOnes()
    {
        using (Play play = Game())
        {
            Assert.Equal("15", Gm.bulletCountText.text);
            play.Run("key E 1");
            // 16 matches the 10 + 6 seeded for gunAmmo6.
            Assert.Equal("16", Gm.bulletCountText.text);
            Assert.True(Me.gunGO[5].active && !Me.gunGO[4].active);
            // The change button opens the menu; unowned weapon 4 keeps it open, owned 2 picks it.
            Assert.Contains("texture weapon button 4 (90, 160, 90, 60)", play.Run("tap 270 100", "wait 60", "show"));
            Assert.Equal(0, Time.timeScale);
            // This tap lands on weapon 4, which the save does not own, so the menu stays in phase
            // 12.
            play.Run("tap 130 190", "wait 5");
            Assert.Equal(12, GuiManager.controlphase);
            play.Run("tap 230 260", "wait 60");
            Assert.Equal(0, GuiManager.controlphase);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(1, Me.curGunIndex);
            // 12 is weapon 2's seeded ammo. The picked weapon's button is then no longer drawn.
            Assert.Equal("12", Gm.bulletCountText.text);
            Assert.DoesNotContain("weapon button 2 (", play.Run("show"));
        }
    }

    [Fact]
    public void EnemyBulletsTakeTheShieldThenHPAndHPAtZeroLoses()
    {
        using (Play play = Game(extra: "occupyLevel0\t50\n"))
        {
            Player me = Me;
            // Up to 900 frames are allowed for the first hit. A shield of 40 shown as a 0.8 bar
            // means a maxShield of 50.
            Assert.True(Until(() => me.shield < me.maxShield, 900));
            Assert.Equal(me.maxHP, me.HP);
            Assert.Equal(40, me.shield);
            Bars(1, 0.8f);
            me.shield = 0;
            Assert.True(Until(() => me.HP < me.maxHP, 300));
            // With the shield at 0 the hit reaches HP. 90 shown as a 0.9 bar means a maxHP of 100.
            Assert.Equal(90, me.HP);
            Bars(0.9f, 0);
            me.HP = 1;
            Assert.True(Until(() => me.isDead, 300));
            string shown = play.Run("wait 220", "show");
            Assert.Contains("text result title \"YOU LOSE\"", shown);
            // 50% is the occupyLevel0 seeded through extra.
            Assert.Contains("- 50% -", shown);
            Assert.Equal(0, Time.timeScale);
            play.Run("tap 240 160", "wait 1");
            Assert.Equal("levelselect", Application.loadedLevelName);
        }
    }

    // Each bar keeps its left edge and shows its rate of the full 150 pixels.
    static void Bars(float hp, float shield)
    {
        foreach ((string name, float rate) in new[] { ("hp bar", hp), ("shield bar", shield) })
        {
            Rect r = Play.Find<GUITexture>(name).GetScreenRect();
            // The asserts compare to 3 decimal places. For example, a rate of 0.8 gives a width of
            // 120.
            Assert.Equal(10, r.x, 3);
            Assert.Equal(150 * rate, r.width, 3);
        }
    }

    [Fact]
    public void AHealthBonusRestoresThirtyPercentOfMaxHP()
    {
        using (Play play = Game())
        {
            // With a maxHP of 100, 40 plus 30% gives the 70 checked below.
            Me.HP = 40;
            GameObject bonus = (GameObject)UnityEngine.Object.Instantiate(Gm.bonusPrefab, Me.myTF.position + new Vector3(0, 1.2f, 0), Quaternion.identity);
            Play.Frames(1);
            bonus.GetComponent<Bonus>().myType = 3;
            // A destroyed Unity object compares as false, so this waits for the bonus to be picked
            // up.
            Assert.True(Until(() => !bonus, 120));
            Assert.Equal(70, Me.HP);
        }
    }

    [Fact]
    public void KillGoalWinsRaisesOccupationAndLeavingBanksTheMoney()
    {
        using (Play play = Game(level: 3))
        {
            Assert.Equal(25, Gm.totalKill);
            Gm.curKill = 25;
            Gm.thisLevelMoney = 100;
            // The first tap does not leave maingame.
            play.Run("wait 120", "tap 240 160");
            Assert.Equal("maingame", Application.loadedLevelName);
            string shown = play.Run("wait 100", "show");
            Assert.Contains("text result title \"YOU WIN\"", shown);
            int occupy = PlayerPrefs.GetInt("occupyLevel3");
            Assert.InRange(occupy, 20, 39);
            // The money line reads 130, up from the 100 set above. Occupation shows its new value
            // and an equal gain, since level 3 started at 0.
            Assert.Contains("- 25 -\\n- 130 -\\n- " + occupy + "% (+" + occupy + "%) -", shown);
            Assert.Equal(25, PlayerPrefs.GetInt("totalKill"));
            play.Run("tap 240 160", "wait 1");
            Assert.Equal("levelselect", Application.loadedLevelName);
            // The 1000 seeded plus the 130 won are banked only on leaving. gunAmmo5 stays at 15
            // because no shot was fired.
            Assert.Equal(1130, PlayerPrefs.GetInt("money"));
            Assert.Equal(15, PlayerPrefs.GetInt("gunAmmo5"));
        }
        // Control is capped at 100, and only the win that reaches it flags the takeover.
        foreach (int before in new[] { 90, 100 })
            using (Play play = Game(level: 3, extra: "occupyLevel3\t" + before + "\n"))
            {
                Gm.curKill = 25;
                play.Run("wait 220");
                // 90 plus the win's gain is capped at 100. A level already at 100 stays there and
                // sets neither flag.
                Assert.Equal(100, PlayerPrefs.GetInt("occupyLevel3"));
                Assert.Equal(before < 100 ? 1 : 0, PlayerPrefs.GetInt("lastGameTaveoverAnArea"));
                Assert.Equal(before < 100 ? 3 : 0, PlayerPrefs.GetInt("lastGameTaveoverAreaNum"));
            }
    }

    [Fact]
    public void PauseStopsTimeResumeRestoresItAndExitAsksFirst()
    {
        using (Play play = Game())
        {
            // A tap at the top right pauses the game and draws the resume button.
            Assert.Contains("texture resume button (160, 180, 160, 50) resume button", play.Run("tap 460 300", "show"));
            Assert.Equal(0, Time.timeScale);
            float x = Me.myTF.position.x;
            play.Run("key D 30");
            // While time is stopped, key input does not move the player.
            Assert.Equal(x, Me.myTF.position.x);
            play.Run("tap 240 200");
            Assert.Equal(1, Time.timeScale);
            Assert.DoesNotContain("resume button", play.Run("show"));
            // The Pause key toggles the pause both ways.
            play.Run("key Pause 1");
            Assert.Equal(0, Time.timeScale);
            play.Run("key Pause 1");
            Assert.Equal(1, Time.timeScale);
            // This taps pause, then exit, then the answer at 310 60. That answer returns to phase
            // 1 without leaving.
            play.Run("tap 460 300", "tap 240 130", "tap 310 60");
            Assert.Equal(1, GuiManager.controlphase);
            // The answer at 170 60 confirms and loads levelselect with time running again.
            play.Run("tap 240 130", "tap 170 60");
            Assert.Equal("levelselect", Application.loadedLevelName);
            Assert.Equal(1, Time.timeScale);
        }
    }
}
