// The level data (levels 0-10, 10 being survival) and the weapon data (0-9, 0 being the armour),
// shared by the scenes that read them. Plain values; art is blank named placeholders.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Indexed by level number in Levels, so its eleven entries must stay in step with the eleven
    /// levels built there; entry 10 names the survival level.
    /// </summary>
    static readonly string[] stageNames = { "Outskirts", "Harbour", "Rail Yard", "Factory", "Bridge", "Old Town", "Dam", "Airfield", "Tower", "Core", "Endless" };

    /// <summary>
    /// Each call builds eleven new LevelDiffData objects, so the level select and main game scenes
    /// each get their own set rather than a shared one.
    /// </summary>
    public static LevelDiffData[] Levels()
    {
        LevelDiffData[] levels = new LevelDiffData[11];
        for (int i = 0; i < levels.Length; i++)
        {
            LevelDiffData d = levels[i] = Add<LevelDiffData>("level " + i);
            // One string per language: the stage name first, then a second-language label numbered
            // from 1, so level 0 is labelled 1.
            d.levelName = new[] { stageNames[i], "关卡 " + (i + 1) };
            // Cycles 0, 1, 2 across the levels: level 4 gets 1 and level 9 gets 0.
            d.levelTextureType = i % 3;
            // Type indexes into the main game's EnemyData, where 0 is the canon and 1 the fly
            // bomb; levels 0 and 1 spawn canons only.
            d.randomEnemyArray = i < 2 ? new[] { 0 } : new[] { 0, 1 };
            // Falls by 0.15 per level: level 0 waits 3, level 10 waits 3 - 1.5 = 1.5.
            d.enemyCreatDelay = 3f - 0.15f * i;
            // The multipliers start at 0 and grow linearly; at level 10 HP, attack and money reach
            // 1.0 and speed 0.5.
            d.enemyHPMulit = 0.1f * i;
            d.enemySpeedMulit = 0.05f * i;
            d.enemyAttackMulit = 0.1f * i;
            d.enemyMoneyMulit = 0.1f * i;
            d.maxEnemyCount = 10 + i;
            // Targets grow per level; level 3, for example, needs 25 kills, a 160 run or a 90
            // survival.
            d.killModeTotal = 10 + 5 * i;
            d.runModeTotal = 100 + 20 * i;
            d.survModeTotal = 60 + 10 * i;
            d.occupyAddMin = 20;
            d.occupyAddMax = 40;
            // Big waves start at level 5, so six of the eleven levels have them, each with five
            // enemies of type 0 or 1 at bigWaveTime 30.
            d.haveBigWave = i >= 5;
            d.bigWaveType = new[] { 0, 1 };
            d.bigWaveTime = 30;
            d.bigWaveCount = 5;
            d.awardName = new[] { "Area " + stageNames[i] + " taken: gems and a weapon", "占领奖励" };
            d.awardGem = 5 + i;
            // Wraps every seven levels: level 0 awards weapon 3, level 6 weapon 9, level 7 weapon
            // 3 again and level 10 weapon 6.
            d.awardWeapon = 3 + i % 7;
            d.bonusRate = 0.1f;
            d.bounsMoney = 100 + 10 * i;
        }
        return levels;
    }

    /// <summary>
    /// weaponNames, secondStats and the weaponProps rows are parallel, all indexed by weapon number
    /// 0 to 9.
    /// </summary>
    static readonly string[] weaponNames = { "Armour", "Machine Gun", "Shotgun", "Sniper", "Laser", "Gauss", "Saw", "Missiles", "Heavy Gun", "Rail Gun" };
    static readonly string[] secondStats = { "Shield", "Rate", "Power", "Power", "Critical", "Rate", "Critical", "Radius", "Rate", "Power" };
    // damage (HP for the armour) start and step, second stat start and step.
    static readonly float[,] weaponProps = {
        { 100, 20, 50, 10 }, { 5, 1, 0.15f, -0.01f }, { 4, 1, 1, 0.2f }, { 30, 5, 1.5f, 0.3f }, { 8, 2, 0.1f, 0.02f },
        { 20, 4, 0.8f, -0.05f }, { 10, 2, 0.1f, 0.02f }, { 25, 5, 0.5f, 0.05f }, { 7, 1.5f, 0.12f, -0.008f }, { 40, 6, 2, 0.3f } };

    /// <summary>
    /// Each weapon gets one GameObject carrying its data, a price changer and a property changer,
    /// and both changers point back at that data.
    /// </summary>
    public static StandardWeaponData[] Weapons()
    {
        StandardWeaponData[] weapons = new StandardWeaponData[10];
        for (int i = 0; i < weapons.Length; i++)
        {
            GameObject go = Obj("weapon data " + i);
            StandardWeaponData d = weapons[i] = go.AddComponent<StandardWeaponData>();
            d.index = i;
            d.weaponName = new[] { weaponNames[i], "武器 " + i };
            d.weaponInfo = new[] { weaponNames[i] + ": a robot buster", "武器介绍 " + i };
            d.firstUpgradeName = new[] { i == 0 ? "HP" : "Damage", "威力" };
            d.secondUpgradeName = new[] { secondStats[i], "属性" };
            // Ten slots per upgrade track, for prices, info text and new values, filled here with
            // defaults only.
            d.firstUpgradePrice = new Vector2[10];
            d.secondUpgradePrice = new Vector2[10];
            d.firstUpgradeInfo = new string[10];
            d.secondUpgradeInfo = new string[10];
            d.newFirstProp = new float[10];
            d.newSecondProp = new float[10];
            // The armour, weapon 0, has no ammo: price, amount and maximum are all 0; weapon 3
            // costs 160 per 30 rounds and holds at most 180.
            d.ammoPrice = i == 0 ? 0 : 100 + 20 * i;
            d.ammoAmount = i == 0 ? 0 : 30;
            d.maxAmmo = i == 0 ? 0 : 150 + 10 * i;
            // Weapons 0-2 are owned from the start; 9 is sold for gems only, the others also come
            // with clearing a stage, from stage 1 on (the shop takes a save with no stage cleared
            // as stage 0 beaten).
            d.unlockNeed = i < 3 ? new Vector2(-1, 0) : i == 9 ? new Vector2(-1, 60) : new Vector2(i - 2, 10 + 5 * i);
            d.icon = new Texture("icon weapon " + i);
            d.lockIcon = Textures("locked weapon " + i, "locked weapon " + i + " cn");

            // Price vectors start at (300 + 50i, 3) and step by (200 + 20i, 1); weapon 2 starts at
            // (400, 3) and steps by (240, 1).
            WeaponPriceChangeLite price = go.AddComponent<WeaponPriceChangeLite>();
            price.changeTarget = d;
            price.startPrice = new Vector2(300 + 50 * i, 3);
            price.addPrice = new Vector2(200 + 20 * i, 1);
            price.fromThisLevelCantUseMoney = 8;

            WeaponPropChangeLite prop = go.AddComponent<WeaponPropChangeLite>();
            prop.changeTarget = d;
            // Row i of weaponProps feeds both tracks; the machine gun, for example, starts at
            // damage 5, gains 1 per step, and its rate value starts at 0.15 and falls by 0.01.
            prop.startProp1 = weaponProps[i, 0];
            prop.addProp1 = weaponProps[i, 1];
            prop.startProp2 = weaponProps[i, 2];
            prop.addProp2 = weaponProps[i, 3];
            // Each label ends with a space; the second string of each pair is left empty.
            prop.str11 = (i == 0 ? "HP " : "Damage ");
            prop.str12 = "";
            prop.str21 = secondStats[i] + " ";
            prop.str22 = "";
        }
        return weapons;
    }
}
