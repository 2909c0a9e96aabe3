// The weapon shop ("upgrade"): UpgradeManager with the weapon data 0-9 (0 the armour) and the
// level data, the icon strip on the left (one WeaponIcon per weapon), the owned-weapon panel with
// the upgrade and ammo buttons, the locked-weapon panel with the unlock button, quit and add money.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Kept returns at once when SoundManager.fuckMe is already set, so entering the shop after
    /// another scene adds no second kept object.
    /// </summary>
    static void BuildUpgrade()
    {
        Kept();
        StandardWeaponData[] weapons = Weapons();
        LevelDiffData[] levels = Levels();

        UpgradeManager m = Add<UpgradeManager>("upgrade manager");
        m.gunData = weapons;
        m.levelData = levels;
        // One suffix per language, English first and Chinese second, the same order that LangTex
        // and LangText use for their pairs.
        m.levelString = new[] { " lv", " 等级" };

        // Tex measures pixels from the bottom left and zeroes the scale, so the inset alone gives
        // each picture's place and size.
        m.quitBut = Tex("quit button", null, 5, 285, 70, 30);
        m.addMoneyBut = Tex("add money button", null, 220, 285, 60, 30);
        // Text divides x and y by the screen size at the moment the scene is built, so these texts
        // keep that fraction of the screen.
        m.moneyText = Text("money", null, 300, 300);
        m.gemText = Text("gems", null, 420, 300);

        m.gunIconZone = Tex("icon strip", null, 5, 40, 90, 235);
        // The icon array is sized from the weapon data, so adding a weapon adds an icon.
        m.gunIcon = new GUITexture[weapons.Length];
        for (int i = 0; i < weapons.Length; i++)
        {
            // Icons stack 23 pixels apart from y 45: icon 9 sits at 45 + 23 * 9 = 252 and reaches
            // 274, which is inside the strip's 40 to 275.
            GUITexture icon = m.gunIcon[i] = Tex("icon " + i, null, 10, 45 + 23 * i, 80, 22);
            icon.gameObject.AddComponent<Animation>().AddClip("weaponIconScroll", 1);
            // myindex ties each icon to its position in gunData and gunIcon.
            icon.gameObject.AddComponent<WeaponIcon>().myindex = i;
        }

        m.gunName = Text("weapon name", null, 110, 265);
        // The shadow is the same text one pixel right and one pixel down, drawn as a separate
        // object.
        m.gunNameShadow = Text("weapon name shadow", null, 111, 264);
        m.gunInfo = Text("weapon info", null, 110, 245);

        Transform have = (m.haveWeaponGroup = Obj("owned weapon panel")).transform;
        m.propName1 = Text("stat 1 name", have, 110, 215);
        m.infoText1 = Text("stat 1 next", have, 110, 200);
        m.upgradeWithMoneyBut1 = Tex("upgrade 1 money button", have, 290, 190, 85, 35);
        // Parenting the price under its button makes it follow the button through the recursive
        // hiding below. Its place is still the absolute screen fraction that Text sets, 10 pixels
        // right of the button's inset.
        m.upgradeWithMoneyButText1 = Text("upgrade 1 money price", m.upgradeWithMoneyBut1.transform, 300, 205);
        m.upgradeWithGemBut1 = Tex("upgrade 1 gems button", have, 385, 190, 85, 35);
        m.upgradeWithGemButText1 = Text("upgrade 1 gems price", m.upgradeWithGemBut1.transform, 395, 205);
        m.propName2 = Text("stat 2 name", have, 110, 155);
        m.infoText2 = Text("stat 2 next", have, 110, 140);
        m.upgradeWithMoneyBut2 = Tex("upgrade 2 money button", have, 290, 130, 85, 35);
        m.upgradeWithMoneyButText2 = Text("upgrade 2 money price", m.upgradeWithMoneyBut2.transform, 300, 145);
        m.upgradeWithGemBut2 = Tex("upgrade 2 gems button", have, 385, 130, 85, 35);
        m.upgradeWithGemButText2 = Text("upgrade 2 gems price", m.upgradeWithGemBut2.transform, 395, 145);
        m.ammoText = Text("ammo", have, 110, 85);
        m.buyAmmoBut = Tex("buy ammo button", have, 290, 60, 85, 40);
        m.buyAmmoButText = Text("ammo price", m.buyAmmoBut.transform, 300, 85);
        m.buyAmmoButText2 = Text("ammo amount", m.buyAmmoBut.transform, 300, 70);

        // The unlock button's height is a screen fraction the manager sets (0.475, or 0.275 under
        // a stage name); its inset holds the pixels.
        Transform locked = (m.noWeaponGroup = Obj("locked weapon panel")).transform;
        m.lockText = Text("unlock info", locked, 110, 215);
        m.lockText2 = Text("unlock stage", locked, 110, 130);
        m.unlockWeaponBut = Tex("unlock button", locked, 180, 0, 100, 36);
        // This is set after Tex, which only changes the scale and the inset. With x at 0, the
        // inset's 180 alone places the button horizontally.
        m.unlockWeaponBut.transform.position = new Vector3(0, 0.475f, 0);
        m.unlockWeaponButText = Text("unlock gems price", m.unlockWeaponBut.transform, 190, 170);

        m.poorBGroup = Obj("short of funds window");
        Tex("short of funds picture", m.poorBGroup.transform, 90, 60, 300, 200);

        // Hiding is recursive, so every button, and each price text parented under a button,
        // starts hidden along with its panel.
        m.haveWeaponGroup.SetActiveRecursively(false);
        m.noWeaponGroup.SetActiveRecursively(false);
        m.poorBGroup.SetActiveRecursively(false);
    }
}
