// The weapon shop ("upgrade", job 5) and the store ("iap", job 6 and issue 7), through the scenes
// as Host builds them and typed input.
using UnityEngine;
using Xunit;

public class ShopTests
{
    // Starts scene with a save of money, gems, weapons 0-2 owned and stage 1 cleared.
    static Play Open(Play p, string scene, int money, int gem)
    {
        // The scene is started first and the save is written before its first frame, so the scene
        // reads these values when "wait 1" runs.
        p.Start(scene);
        GlobalData.langType = 0;
        // iconpos is static, so both strips are reset to weapon 0 between tests.
        UpgradeManager.iconpos = IAPManager.iconpos = 0;
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("gem", gem);
        for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("gunHave" + i, 1);
        PlayerPrefs.SetInt("occupyLevel1", 100);
        p.Run("wait 1");
        return p;
    }

    /// <summary>
    /// Returns the text of the first GUIText found on an object with that name.
    /// </summary>
    static string Text(string name) { return Play.Find<GUIText>(name).text; }

    [Fact]
    public void UpgradeTakesThePriceOrIsRefusedAndQuitSaves()
    {
        using Play p = Open(new Play(), "upgrade", 600, 3);
        Assert.Equal("000000600", Text("money"));
        Assert.Equal("0003", Text("gems"));
        // The armour HP upgrade costs 500, so 600 becomes 100 and its level goes from 0 to 1.
        p.Run("tap 330 205"); // armour HP with money: 500
        Assert.Equal(new[] { 100, 1 }, new[] { Play.Find<UpgradeManager>().money, Play.Find<UpgradeManager>().gunUpgrade1Level[0] });
        p.Run("tap 330 205", "tap 420 145"); // 700 money, 4 gems: both refused, the save kept
        Assert.Equal("HP 120 > HP 140", Text("stat 1 next"));
        // The save already holds the paid upgrade. The refused buys change neither money, gems nor
        // levels.
        Assert.Equal(new[] { 100, 3, 1, 0 }, new[] { PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("gem"),
            PlayerPrefs.GetInt("gunUpgrade1Level0"), PlayerPrefs.GetInt("gunUpgrade2Level0") });
        // The tap at the top left leaves the shop for the level select.
        Assert.Contains("scene loaded: levelselect", p.Run("tap 30 300"));
    }

    [Fact]
    public void StripWrapsAmmoCapsAndLockedWeaponsUnlock()
    {
        using Play p = Open(new Play(), "upgrade", 1000, 10);
        // A 64-pixel drag up moves the strip one icon back, from weapon 0 to weapon 9. The 30
        // frames let it settle.
        p.Run("drag 50 124 50 60 8", "wait 30");
        Assert.Equal("Rail Gun", Text("weapon name"));
        Assert.Equal("Unlock it by using gems", Text("unlock info"));
        p.Run("tap 230 170"); // 60 gems: refused
        Assert.Equal(0, Play.Find<UpgradeManager>().gunHave[9]);
        // The add-money button gives +99999 and +99 gems. Unlocking then costs 60: gems 10 + 99 -
        // 60 = 49, money 1000 + 99999 = 100999.
        p.Run("tap 250 300", "tap 230 170"); // add money: +99999, +99 gems
        Assert.Equal(new[] { 1, 49, 100999 }, new[] { Play.Find<UpgradeManager>().gunHave[9], Play.Find<UpgradeManager>().gem, Play.Find<UpgradeManager>().money });

        // Two drags down step 9 to 0 and then 0 to 1.
        p.Run("drag 50 60 50 124 8", "drag 50 60 50 124 8", "wait 30"); // wraps to 0, then 1
        Assert.Equal("Machine Gun", Text("weapon name"));
        Play.Find<UpgradeManager>().gunAmmo[1] = 150;
        // Buying ammo at 150 fills it to the cap of 160, and the buy button hides once full.
        p.Run("tap 330 80");
        Assert.Equal("AMMO\n160/160", Text("ammo"));
        Assert.False(Play.Find<GUITexture>("buy ammo button").gameObject.active);

        // A 128-pixel drag moves two icons, to weapon 3. With stage 1 saved as cleared, the weapon
        // is granted on arrival.
        p.Run("drag 50 60 50 188 8", "wait 30");
        Assert.Equal(1, Play.Find<UpgradeManager>().gunHave[3]); // stage 1 cleared: granted
        p.Run("drag 50 60 50 124 8", "wait 30");
        Assert.Equal("Rail Yard", Text("unlock stage"));
        Assert.Equal(88, Play.Find<GUITexture>("unlock button").GetScreenRect().y);
    }

    [Fact]
    public void FirstVisitDrawsWeapon0AndNoClearedStageGrantsNothing()
    {
        using Play p = new Play().Start("upgrade");
        GlobalData.langType = 0;
        UpgradeManager.iconpos = 0;
        // Weapon 3 is set to unlock at stage 0. On a fresh save no stage is cleared, so it is not
        // granted.
        Play.Find<UpgradeManager>().gunData[3].unlockNeed = new Vector2(0, 25); // stage 0 unlocks it
        p.Run("wait 1");
        Assert.Equal("Armour", Text("weapon name"));
        // A 192-pixel drag moves three icons, from weapon 0 to 3.
        p.Run("drag 50 50 50 242 8", "wait 30");
        Assert.Equal("Unlock it by completing\nstage\n\n\n\nOr by using gems", Text("unlock info"));
        Assert.Equal(0, Play.Find<UpgradeManager>().gunHave[3]);
    }

    [Fact]
    public void StorePagesByDragAndQuitSaves()
    {
        using Play p = Open(new Play(), "iap", 1234, 56);
        Assert.Equal("000001234", Text("money"));
        Assert.Equal("0056", Text("gems"));
        Assert.Contains("buy cash 0 button", p.Run("show"));
        // The three drags go cash to gems to bundles, and the third stays on bundles: the store
        // pages do not wrap.
        foreach (string page in new[] { "gems", "bundles", "bundles" })
        {
            string shown = p.Run("drag 50 60 50 124 8", "wait 30", "show");
            Assert.Contains("buy " + page + " 0 button", shown);
            Assert.DoesNotContain("buy cash", shown);
        }
        // AddGem takes gems from 56 to 60, and leaving through the back button saves that total.
        Play.Find<IAPManager>().AddGem(4);
        Assert.Contains("scene loaded: upgrade", p.Run("tap 30 300"));
        Assert.Equal(60, PlayerPrefs.GetInt("gem"));
    }

    [Fact]
    public void StoreAnswersUnpaidAndOnlyItsCallsGrant()
    {
        using Play p = Open(new Play(), "iap", 500, 50);
        // Two drags reach the bundles page, and the tap starts a purchase that raises the wait
        // group.
        p.Run("drag 50 60 50 188 8", "wait 30", "tap 200 225");
        GameObject wait = Play.Find<IAPManager>().waitGroup;
        Assert.True(wait.active);
        // The back tap is ignored while waiting, so the scene stays iap.
        p.Run("tap 30 300"); // ignored while waiting
        Assert.Equal("iap", Application.loadedLevelName);
        // Ten frames later the wait group closes with nothing granted: money, gems and packages
        // are unchanged.
        p.Run("wait 10");
        Assert.False(wait.active);
        IAPManager m = Play.Find<IAPManager>();
        Assert.Equal(new[] { 500, 50, 0, 0, 0 }, new[] { m.money, m.gem, m.packageHave[0], m.packageHave[1], m.packageHave[2] });

        // Package 1 saves level 9 on both upgrade tracks and ownership for all ten weapons.
        m.GetPackage(1);
        for (int i = 0; i < 10; i++)
            Assert.Equal(new[] { 9, 9, 1 }, new[] { PlayerPrefs.GetInt("gunUpgrade1Level" + i), PlayerPrefs.GetInt("gunUpgrade2Level" + i), PlayerPrefs.GetInt("gunHave" + i) });
    }
}
