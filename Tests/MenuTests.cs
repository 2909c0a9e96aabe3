// Jobs 1-4 (first launch, main menu, options, level select) through the scenes as Host builds
// them, with typed taps; then the level select's award and survival rules.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Counts the live objects that carry a SoundManager. The tests expect exactly one after scene
    /// changes and restarts, so a second copy surviving a reload would show up here.
    /// </summary>
    static int KeptCount() { return Engine.Objects.Count(o => o.GetComponent<SoundManager>() != null); }

    [Fact]
    public void FirstLaunchSeedsSaveAsksLanguageThenLaterRunGoesToMenu()
    {
        using Play p = new Play().Start();
        // On a fresh preferences file, the first frame shows the language prompt rather than the
        // menu.
        Assert.Contains("english button", p.Run("wait 1", "show"));
        // The tap at (340, 150) picks Chinese: the assertions that follow see langType 1 and the
        // cn variant of the welcome page.
        string welcome = p.Run("tap 340 150", "show");
        Assert.Contains("welcome page (0, 0, 480, 320) welcome page cn", welcome);
        Assert.Equal(1, GlobalData.langType);
        // The first launch writes the starting save. Expected values pair with the keys in order:
        // money 1000, gem 10, gunAmmo1 120, and weapons 0-2 owned while weapon 3 is not.
        Assert.Equal(new[] { 1000, 10, 120, 0, 1, 1, 1, 0 }, new[] { "money", "gem", "gunAmmo1", "gunUpgrade1Level9", "gunHave0", "gunHave1", "gunHave2", "gunHave3" }.Select(k => PlayerPrefs.GetInt(k)));
        // Any tap on the welcome page leads on to the menu.
        Assert.Contains("scene loaded: menu", p.Run("tap 240 160"));
        p.Quit();

        // The in-memory language is reset before restarting, so the cn buttons seen next must come
        // from the saved preferences.
        GlobalData.langType = 0;
        // Restarting the same Play reuses its prefs path, so the second run reads what the first
        // saved on quit.
        p.Start();
        string second = p.Run("wait 1", "wait 1", "show");
        Assert.Contains("scene loaded: menu", second);
        Assert.Contains("start button cn", second);
        // The language prompt appears only on the first launch.
        Assert.DoesNotContain("english button", second);
        Assert.Equal(1, KeptCount());
    }

    [Fact]
    public void MenuCreditOpensAndNextTapClosesItStartGoesToLevelSelect()
    {
        using Play p = new Play().Start("menu");
        Assert.Contains("credit page", p.Run("wait 1", "tap 240 72", "show"));
        string closed = p.Run("tap 240 182", "show");
        Assert.DoesNotContain("credit page", closed);
        // Closing the credit page must not change scene; only the next tap on the same spot
        // reaches the level select.
        Assert.DoesNotContain("scene loaded", closed);
        Assert.Contains("scene loaded: levelselect", p.Run("tap 240 182"));
    }

    [Fact]
    public void OptionsToggleSoundAndMusicSwitchLanguageAndHoldAfterRestart()
    {
        using Play p = new Play().Start("menu");
        Assert.Contains("scene loaded: option", p.Run("wait 1", "tap 240 127"));
        // The test treats music slot 5 as the menu music and expects it to be playing on arrival
        // at options.
        AudioSource menuMusic = SoundManager.fuckMe.musics[5];
        Assert.True(menuMusic.isPlaying);
        // Each button prints its rect, state and language, so "off en" confirms both the toggle
        // and the language.
        Assert.Contains("sound button (250, 200, 120, 40) off en", p.Run("tap 310 220", "show"));
        Assert.Contains("music button (250, 140, 120, 40) off en", p.Run("tap 310 160", "show"));
        // Turning music off stops the menu source itself, and the next tap starts it again.
        Assert.False(menuMusic.isPlaying);
        p.Run("tap 310 160");
        Assert.True(menuMusic.isPlaying);
        // Switching language reloads the option scene, so a wait frame comes before the new labels
        // are shown.
        string chinese = p.Run("tap 310 100", "wait 1", "show");
        Assert.Contains("scene loaded: option", chinese);
        Assert.Contains("language chinese", chinese);
        Assert.Contains("\"音效\"", chinese);
        Assert.Contains("scene loaded: menu", p.Run("tap 70 40"));
        Assert.Equal(1, KeptCount());
        p.Quit();

        // enableSound is set back to true in memory, so the "off" seen after restart must come
        // from the save.
        GlobalData.enableSound = true;
        p.Start("option");
        string after = p.Run("wait 1", "show");
        Assert.Contains("sound button (250, 200, 120, 40) off cn", after);
        // Music was toggled twice and is back on, while the language stays Chinese.
        Assert.Contains("music button (250, 140, 120, 40) on cn", after);
    }

    [Fact]
    public void LevelSelectHelpWrapLockAndModeStartsMainGame()
    {
        using Play p = new Play().Start("levelselect");
        // curLevel is static and outlives earlier tests, so it is set here together with the save
        // that decides which levels can be played.
        LevelSelectManager.curLevel = 0;
        PlayerPrefs.SetInt("LastLevel", 9);
        PlayerPrefs.SetInt("occupyLevel0", 100);
        Assert.Contains("help page 2 en", p.Run("wait 1", "tap 240 160", "show"));
        // With only occupyLevel0 saved, the right arrow steps from Outskirts to a playable level
        // and then to Rail Yard, which shows a lock and no play button.
        string level0 = p.Run("tap 240 160", "tap 435 175", "show");
        Assert.DoesNotContain("help page", level0);
        Assert.Contains("\"Outskirts\"", level0);
        // Survival stays hidden here; the award test shows it once levels 0-4 are all taken.
        Assert.DoesNotContain("survival button", level0);
        Assert.Contains("play button", p.Run("tap 435 175", "show"));
        string locked = p.Run("tap 435 175", "show");
        Assert.Contains("\"Rail Yard\"", locked);
        Assert.Contains("lock picture", locked);
        Assert.DoesNotContain("play button", locked);
        // The left arrow goes back to the playable level and shows its goal text.
        Assert.Contains("\"Advance\\n120 meters.\"", p.Run("tap 45 175", "show"));
        Assert.Contains("run mode button", p.Run("tap 240 172", "show"));
        // A tap at the bottom dismisses the mode choice without starting a game.
        Assert.DoesNotContain("run mode button", p.Run("tap 240 300", "show"));
        Assert.Contains("scene loaded: maingame", p.Run("tap 240 172", "tap 240 102"));
        // Picking the mode stores level 1 and mode 1 and records level 1 as LastLevel.
        Assert.Equal((1, 1, 1), (GlobalData.curLevel, GlobalData.curMode, PlayerPrefs.GetInt("LastLevel")));
    }

    [Fact]
    public void TakeoverAwardPaidOnceAndSurvivalOpensAfterLevel4()
    {
        using Play p = new Play().Start("levelselect");
        LevelSelectManager.curLevel = 3;
        foreach (int i in new[] { 0, 1, 2, 3, 4 }) PlayerPrefs.SetInt("occupyLevel" + i, 100);
        PlayerPrefs.SetInt("lastGameTaveoverAnArea", 1);
        PlayerPrefs.SetInt("lastGameTaveoverAreaNum", 2);
        PlayerPrefs.SetInt("RetardLookLevelTut", 1);
        PlayerPrefs.SetInt("RetardLookPlayTut", 1);
        PlayerPrefs.SetInt("gem", 10);
        // With the takeover keys set, the first frame shows the award for area 2, Rail Yard.
        Assert.Contains("\"Area Rail Yard taken: gems and a weapon\"", p.Run("wait 1", "show"));
        // The award adds 7 gems (10 to 17) and grants weapon 5.
        Assert.Equal((17, 1), (PlayerPrefs.GetInt("gem"), PlayerPrefs.GetInt("gunHave5")));
        // These taps leave the level select and come back to it. The award is not shown again and
        // gems stay at 17, so it is paid once.
        string again = p.Run("tap 240 300", "tap 65 30", "tap 240 182", "wait 1", "show");
        Assert.Contains("scene loaded: levelselect", again);
        Assert.DoesNotContain("award", again);
        Assert.Equal(17, PlayerPrefs.GetInt("gem"));
        // With levels 0-4 all taken, the survival button at the top starts the main game.
        Assert.Contains("scene loaded: maingame", p.Run("tap 240 30"));
        // Survival is stored as level 10 with mode 99.
        Assert.Equal((10, 99), (GlobalData.curLevel, GlobalData.curMode));
        // The mouse still over the jump button on the level's first frame: the game runs.
        Assert.Contains("text progress \"0\"", p.Run("wait 5", "show"));
    }
}
