/*
 * Drives the weapon upgrade screen. It loads per-weapon upgrade levels, ammo, ownership, money and
 * gems from PlayerPrefs, and each frame turns mouse or first-touch input into a phase. The player
 * drags a wrapping column of weapon icons and taps to buy upgrades, ammo or unlocks. Update passes
 * input to dealcontrol, rounds the shared static iconpos to pick a weapon, and calls
 * RefleshGunInfo when that index changes so labels and buttons match it. Purchases act only on
 * buttons that RefleshGunInfo left active, and changes reach PlayerPrefs through SavePerf on quit
 * or after a failed purchase.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UpgradeManager : MonoBehaviour
{
    public int curWeapon;
    public int money;
    public int gem;
    /// <summary>
    /// Highest stage index counted as beaten, computed in Start; RefleshGunInfo compares it with
    /// unlockNeed.x to grant weapons.
    /// </summary>
    public int maxBeatLevel;
    /// <summary>
    /// Number of occupyLevel keys Start checks, covering indices 0 to maxLevel - 1.
    /// </summary>
    public int maxLevel = 10;
    /// <summary>
    /// Fractional scroll position of the icon column in weapon-index units, static so every
    /// WeaponIcon can read it; dragging in dealcontrol moves it and Update eases it toward the
    /// rounded index.
    /// </summary>
    public static float iconpos;
    /// <summary>
    /// Weapon count as a float, static for WeaponIcon's wrapping, set from the gunData length in
    /// Start.
    /// </summary>
    public static float iconCount;
    public float screenHeight;
    /// <summary>
    /// Touch point from the previous drag frame, used as the reference for the vertical drag delta.
    /// </summary>
    public Vector2 gunIconLastPos;
    /// <summary>
    /// True while a press continues inside the icon zone; it enables drag deltas and stops the
    /// easing in Update.
    /// </summary>
    public bool lastFrameInGunIconRect;
    /// <summary>
    /// Icon units scrolled per full screen height of drag.
    /// </summary>
    public float gunIconScrollSpeed = 5;
    /// <summary>
    /// Highest icon index, overwritten in Start with the weapon count minus one and used as the
    /// upper wrap bound.
    /// </summary>
    public float gunIconScrollLength = 9;
    /// <summary>
    /// Rounded iconpos; lastGunIconSelect keeps the index last drawn so RefleshGunInfo runs once
    /// per change.
    /// </summary>
    public int gunIconSelect;
    public int lastGunIconSelect;
    /// <summary>
    /// Per-weapon state parallel to gunData and gunIcon, sized by LoadPerf; an upgrade level
    /// indexes the price and info arrays, where level + 1 is the next purchase, and gunHave is
    /// nonzero for owned weapons.
    /// </summary>
    public int[] gunUpgrade1Level;
    public int[] gunUpgrade2Level;
    public int[] gunAmmo;
    public int[] gunHave;
    public StandardWeaponData[] gunData;
    public LevelDiffData[] levelData;
    public GameObject haveWeaponGroup;
    public GameObject noWeaponGroup;
    /// <summary>
    /// While active, this group takes all input, and the first new press hides it.
    /// </summary>
    public GameObject poorBGroup;
    public GUIText lockText;
    public GUIText lockText2;
    public GUIText moneyText;
    public GUIText gemText;
    public GUITexture[] gunIcon;
    public GUITexture gunIconZone;
    public GUIText gunName;
    public GUIText gunNameShadow;
    public GUIText gunInfo;
    public GUIText propName1;
    public GUIText propName2;
    public GUIText levelText1;
    public GUIText levelText2;
    public GUIText infoText1;
    public GUIText infoText2;
    public GUIText ammoText;
    public GUITexture upgradeWithMoneyBut1;
    public GUIText upgradeWithMoneyButText1;
    public GUITexture upgradeWithMoneyBut2;
    public GUIText upgradeWithMoneyButText2;
    public GUITexture upgradeWithGemBut1;
    public GUIText upgradeWithGemButText1;
    public GUITexture upgradeWithGemBut2;
    public GUIText upgradeWithGemButText2;
    public GUITexture buyAmmoBut;
    public GUIText buyAmmoButText;
    public GUIText buyAmmoButText2;
    public GUITexture quitBut;
    public GUITexture unlockWeaponBut;
    public GUIText unlockWeaponButText;
    public GUITexture addMoneyBut;
    /// <summary>
    /// Each localized array holds two entries, picked by GlobalData.langType.
    /// </summary>
    public string[] ammoString = new string[] { "AMMO", "弹药" };
    public string[] levelString = new string[] { "lv", "等级" };
    public string[]
        unlockInfoWithLevel = new string[]
        {
            "Unlock it by completing\nstage\n\n\n\nOr by using gems",
            "完全占领以下关卡解锁\n\n\n\n\n或者使用宝石解锁"
        };
    public string[] unlockInfoWithoutLevel = new string[] { "Unlock it by using gems", "使用宝石解锁" };
    public string[] upgradeMaxed = new string[] { "Upgrade Maxed", "已达最高级" };
    public string[] iapTitle = new string[] { "Sorry", "抱歉" };
    public string[] iapText = new string[] { "You're short on fund. Do you want to buy some more?", "您的资金不足，您希望获得额外资金吗？" };
    public string[] iapButNo = new string[] { "No", "No" };
    public string[] iapButYes = new string[] { "Get More", "Yes!" };
    /// <summary>
    /// Screen rects cached once in Start from the button textures; taps are tested against these
    /// values.
    /// </summary>
    public Rect gunIconRect;
    public Rect upgradeWithMoneyRect1;
    public Rect upgradeWithMoneyRect2;
    public Rect upgradeWithGemRect1;
    public Rect upgradeWithGemRect2;
    public Rect buyAmmoRect;
    public Rect quitRect;
    public Rect unlockWeaponRect;
    public Rect addMoneyRect;
    public static int controlphase;
    /// <summary>
    /// True on any platform other than Android and iOS; Update then emulates touch with the mouse,
    /// and the add-money button grants currency directly.
    /// </summary>
    public bool notonmob;
    public Vector2 touchpoint;
    /// <summary>
    /// Previous mouse position, used to tell Stationary from Moved while the button is held.
    /// </summary>
    public Vector2 lasttouchpoint;
    public TouchPhase touchphase;
    public int lasttouchcount;
    public bool didntmove;
    public bool lasttouchongui;
    /// <summary>
    /// Phase as a number for dealcontrol: 1 began, 2 held or moving, 3 ended, 0 anything else.
    /// </summary>
    public int touchphasetoint;
    public float foo;
    /// <summary>
    /// Loop counters kept as fields and shared by several methods; LoadPerf calls RefleshMoney only
    /// after its own loop has finished with i.
    /// </summary>
    public int i;
    public int j;
    /// <summary>
    /// Scratch rect written by isingui and isinguiwithpos.
    /// </summary>
    public Rect temprect;
    public string tempStr;

    public virtual void Start()
    {
        controlphase = 0;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            notonmob = false;
        else
            notonmob = true;
        // Finds the highest stage index with a stored score of 100 or more. A later stage
        // overwrites an earlier one, so a gap does not stop the search. It stays -1 when no stage
        // qualifies.
        maxBeatLevel = -1;
        i = 0;
        while (i < maxLevel)
        {
            if (PlayerPrefs.GetInt("occupyLevel" + i) >= 100)
                maxBeatLevel = i;
            i = checked(i + 1);
        }
        // Hit areas are cached here once; RefleshGunInfo later moves unlockWeaponBut, so
        // dealcontrol reads that button's rect live rather than using unlockWeaponRect.
        gunIconRect = gunIconZone.GetScreenRect();
        upgradeWithMoneyRect1 = upgradeWithMoneyBut1.GetScreenRect();
        upgradeWithMoneyRect2 = upgradeWithMoneyBut2.GetScreenRect();
        upgradeWithGemRect1 = upgradeWithGemBut1.GetScreenRect();
        upgradeWithGemRect2 = upgradeWithGemBut2.GetScreenRect();
        buyAmmoRect = buyAmmoBut.GetScreenRect();
        unlockWeaponRect = unlockWeaponBut.GetScreenRect();
        quitRect = quitBut.GetScreenRect();
        addMoneyRect = addMoneyBut.GetScreenRect();
        // The upper wrap bound and the icon count follow gunData; for example, 8 weapons give 7
        // and 8.
        gunIconScrollLength = checked(Extensions.get_length(gunData) - 1);
        iconCount = Extensions.get_length(gunData);
        // LoadPerf must run first, because RefleshGunInfo indexes the arrays it allocates.
        LoadPerf();
        RefleshGunInfo(lastGunIconSelect);
    }

    public virtual void Update()
    {
        // On desktop the left mouse button stands in for a single touch; Canceled marks a frame
        // with no press, and such frames skip dealcontrol.
        if (notonmob)
        {
            touchpoint = Input.mousePosition;
            touchphase = TouchPhase.Canceled;
            if (Input.GetMouseButton(0))
                if (touchpoint == lasttouchpoint)
                    touchphase = TouchPhase.Stationary;
                else
                    touchphase = TouchPhase.Moved;
            // Down and Up are checked after the held test so they override it: a click gives Began
            // on the press frame and Ended on the release frame.
            if (Input.GetMouseButtonDown(0))
                touchphase = TouchPhase.Began;
            if (Input.GetMouseButtonUp(0))
                touchphase = TouchPhase.Ended;
            if (touchphase != TouchPhase.Canceled)
                dealcontrol();
            lasttouchpoint = touchpoint;
        }
        else if (Input.touchCount > 0)
        {
            // On mobile only the first touch is read, and frames without a touch skip dealcontrol.
            touchpoint = Input.touches[0].position;
            touchphase = Input.touches[0].phase;
            dealcontrol();
        }

        // The selection is the nearest whole icon to the scroll position; for example, 2.4 selects
        // 2 and 2.6 selects 3.
        gunIconSelect = checked((int) Mathf.Round(iconpos));
        if (gunIconSelect != lastGunIconSelect)
        {
            RefleshGunInfo(gunIconSelect);
            lastGunIconSelect = gunIconSelect;
        }

        // With no drag in progress, the column eases toward the selected index by 7 times the
        // frame time each frame, so a released drag settles on an icon.
        if (!lastFrameInGunIconRect)
            iconpos = Mathf.Lerp(iconpos, gunIconSelect, Time.deltaTime * 7);
    }

    public virtual void LoadPerf()
    {
        // Missing keys read as 0, so a fresh install starts with no money, level 0 upgrades, no
        // ammo and no weapons.
        money = PlayerPrefs.GetInt("money");
        gem = PlayerPrefs.GetInt("gem");
        // Arrays are reallocated to the gunData length on every call, so gunIcon needs at least
        // that many entries.
        gunUpgrade1Level = new int[Extensions.get_length(gunData)];
        gunUpgrade2Level = new int[Extensions.get_length(gunData)];
        gunAmmo = new int[Extensions.get_length(gunData)];
        gunHave = new int[Extensions.get_length(gunData)];
        i = 0;
        while (i < Extensions.get_length(gunData))
        {
            gunUpgrade1Level[i] = PlayerPrefs.GetInt("gunUpgrade1Level" + i);
            gunUpgrade2Level[i] = PlayerPrefs.GetInt("gunUpgrade2Level" + i);
            gunAmmo[i] = PlayerPrefs.GetInt("gunAmmo" + i);
            gunHave[i] = PlayerPrefs.GetInt("gunHave" + i);
            // Owned weapons show their icon, and the others show the locked icon for the current
            // language.
            if (gunHave[i] != 0)
                gunIcon[i].texture = gunData[i].icon;
            else
                gunIcon[i].texture = gunData[i].lockIcon[GlobalData.langType];
            i = checked(i + 1);
        }

        RefleshMoney();
    }

    public virtual void RefleshMoney()
    {
        // Pads money to nine digits and gems to four by adding a zero for each power of ten, from
        // 10^8 or 10^3 down to 10, that exceeds the value. For example, money 1234 gets zeros for
        // 10^8 through 10^4 and shows 000001234, and gem 5 shows 0005. Longer values are shown
        // unpadded.
        moneyText.text = string.Empty;
        i = 8;
        while (i > 0)
        {
            if (!(Mathf.Pow(10, i) <= money))
                moneyText.text = moneyText.text + "0";
            i = checked(i - 1);
        }

        moneyText.text = moneyText.text + money;
        gemText.text = string.Empty;
        i = 3;
        while (i > 0)
        {
            if (!(Mathf.Pow(10, i) <= gem))
                gemText.text = gemText.text + "0";
            i = checked(i - 1);
        }

        gemText.text = gemText.text + gem;
    }

    public virtual void SavePerf()
    {
        // Writes every value LoadPerf reads, under the same keys, then flushes them with
        // PlayerPrefs.Save.
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("gem", gem);
        i = 0;
        while (i < Extensions.get_length(gunData))
        {
            PlayerPrefs.SetInt("gunUpgrade1Level" + i, gunUpgrade1Level[i]);
            PlayerPrefs.SetInt("gunUpgrade2Level" + i, gunUpgrade2Level[i]);
            PlayerPrefs.SetInt("gunAmmo" + i, gunAmmo[i]);
            PlayerPrefs.SetInt("gunHave" + i, gunHave[i]);
            i = checked(i + 1);
        }

        PlayerPrefs.Save();
    }

    public virtual void dealcontrol()
    {
        // Maps the phase to a number, then routes the touch: an open poorBGroup takes it first,
        // then the icon zone, then button taps. Only one branch acts per call.
        touchphasetoint = 0;
        if (touchphase == TouchPhase.Began)
            touchphasetoint = 1;
        else if (touchphase == TouchPhase.Stationary || touchphase == TouchPhase.Moved)
            touchphasetoint = 2;
        else if (touchphase == TouchPhase.Ended)
            touchphasetoint = 3;
        // While poorBGroup is shown, a new press only hides it, and nothing beneath it reacts.
        if (poorBGroup.active)
        {
            if (touchphasetoint == 1)
                poorBGroup.SetActiveRecursively(false);
        }
        else if (isinguirect(gunIconRect))
        {
            if (lastFrameInGunIconRect)
            {
                // Dragging moves the column by the vertical delta as a fraction of screen height,
                // times gunIconScrollSpeed, and wraps past either end. With 8 weapons, 7.6 becomes
                // -0.4, which rounds to index 0, and -0.6 becomes 7.4.
                iconpos = iconpos + (touchpoint.y - gunIconLastPos.y) / Screen.height * gunIconScrollSpeed;
                if (!(iconpos - 0.5f < gunIconScrollLength))
                    iconpos = iconpos - iconCount;
                else if (!(iconpos + 0.5f >= 0))
                    iconpos = iconpos + iconCount;
            }

            // The first frame inside the zone only records the point, so a press that enters from
            // outside does not jump; an end phase clears the drag flag so Update resumes easing.
            gunIconLastPos = touchpoint;
            if (touchphasetoint != 3)
                lastFrameInGunIconRect = true;
            else
                lastFrameInGunIconRect = false;
        }
        else
        {
            // Leaving the zone ends the drag.
            lastFrameInGunIconRect = false;
            // Buttons react only to the Began phase, so each tap acts at most once, and the first
            // matching test below wins.
            if (touchphasetoint == 1)
                if (isinguirect(upgradeWithMoneyRect1) && upgradeWithMoneyBut1.gameObject.active)
                    if (!(money < gunData[gunIconSelect].firstUpgradePrice[
                              checked(gunUpgrade1Level[gunIconSelect] + 1)]
                                .x))
                    {
                        // Pays the next level's money price. At level 2 the price is
                        // firstUpgradePrice[3].x, after which the level becomes 3 and
                        // RefleshGunInfo shows the following step. This button is active only when
                        // RefleshGunInfo found a next level with a positive money price.
                        money = checked((int) (money -
                                               gunData[gunIconSelect].firstUpgradePrice[
                                                   gunUpgrade1Level[gunIconSelect] + 1].x));
                        gunUpgrade1Level[gunIconSelect] = checked(gunUpgrade1Level[gunIconSelect] + 1);
                        RefleshGunInfo(gunIconSelect);
                        RefleshMoney();
                        GlobalData.Play2DSound(1);
                    }
                    else
                    {
                        // On a shortfall, progress is only saved through popoutIAPWindow and sound
                        // 0 plays; the balance and the level stay unchanged.
                        popoutIAPWindow();
                        GlobalData.Play2DSound(0);
                    }
                else if (isinguirect(upgradeWithMoneyRect2) && upgradeWithMoneyBut2.gameObject.active)
                    if (!(money < gunData[gunIconSelect].secondUpgradePrice[
                              checked(gunUpgrade2Level[gunIconSelect] + 1)]
                                .x))
                    {
                        // The same purchase for the second upgrade line, priced from
                        // secondUpgradePrice.
                        money = checked((int) (money -
                                               gunData[gunIconSelect].secondUpgradePrice[
                                                   gunUpgrade2Level[gunIconSelect] + 1].x));
                        gunUpgrade2Level[gunIconSelect] = checked(gunUpgrade2Level[gunIconSelect] + 1);
                        RefleshGunInfo(gunIconSelect);
                        RefleshMoney();
                        GlobalData.Play2DSound(1);
                    }
                    else
                    {
                        popoutIAPWindow();
                        GlobalData.Play2DSound(0);
                    }
                else if (isinguirect(upgradeWithGemRect1) && upgradeWithGemBut1.gameObject.active)
                    if (!(gem < gunData[gunIconSelect].firstUpgradePrice[
                              checked(gunUpgrade1Level[gunIconSelect] + 1)]
                                .y))
                    {
                        // A gem purchase of the same next level, paying the y component; the gem
                        // button appears whenever a next level exists, even where money is not
                        // accepted.
                        gem = checked((int) (gem -
                                             gunData[gunIconSelect].firstUpgradePrice[
                                                 gunUpgrade1Level[gunIconSelect] + 1].y));
                        gunUpgrade1Level[gunIconSelect] = checked(gunUpgrade1Level[gunIconSelect] + 1);
                        RefleshGunInfo(gunIconSelect);
                        RefleshMoney();
                        GlobalData.Play2DSound(1);
                    }
                    else
                    {
                        popoutIAPWindow();
                        GlobalData.Play2DSound(0);
                    }
                else if (isinguirect(upgradeWithGemRect2) && upgradeWithGemBut2.gameObject.active)
                    if (!(gem < gunData[gunIconSelect].secondUpgradePrice[
                              checked(gunUpgrade2Level[gunIconSelect] + 1)]
                                .y))
                    {
                        // The second upgrade line paid in gems.
                        gem = checked((int) (gem -
                                             gunData[gunIconSelect].secondUpgradePrice[
                                                 gunUpgrade2Level[gunIconSelect] + 1].y));
                        gunUpgrade2Level[gunIconSelect] = checked(gunUpgrade2Level[gunIconSelect] + 1);
                        RefleshGunInfo(gunIconSelect);
                        RefleshMoney();
                        GlobalData.Play2DSound(1);
                    }
                    else
                    {
                        popoutIAPWindow();
                        GlobalData.Play2DSound(0);
                    }
                else if (isinguirect(buyAmmoRect) && buyAmmoBut.gameObject.active)
                {
                    // Ammo is added in ammoAmount steps and capped at maxAmmo, and the full price
                    // is charged either way; for example, 25 of 30 plus 10 gives 30.
                    if (money >= gunData[gunIconSelect].ammoPrice)
                    {
                        money = checked(money - gunData[gunIconSelect].ammoPrice);
                        gunAmmo[gunIconSelect] = checked(gunAmmo[gunIconSelect] + gunData[gunIconSelect].ammoAmount);
                        if (gunAmmo[gunIconSelect] > gunData[gunIconSelect].maxAmmo)
                            gunAmmo[gunIconSelect] = gunData[gunIconSelect].maxAmmo;
                        RefleshGunInfo(gunIconSelect);
                        RefleshMoney();
                        GlobalData.Play2DSound(1);
                    }
                    else
                    {
                        popoutIAPWindow();
                        GlobalData.Play2DSound(0);
                    }
                }
                else if (isingui(unlockWeaponBut) && unlockWeaponBut.gameObject.active)
                    if (!(gem < gunData[gunIconSelect].unlockNeed.y))
                    {
                        // Paying unlockNeed.y gems marks the weapon owned; the change reaches
                        // PlayerPrefs at the next SavePerf call.
                        gem = checked((int) (gem - gunData[gunIconSelect].unlockNeed.y));
                        gunHave[gunIconSelect] = 1;
                        RefleshGunInfo(gunIconSelect);
                        RefleshMoney();
                        GlobalData.Play2DSound(1);
                    }
                    else
                    {
                        popoutIAPWindow();
                        GlobalData.Play2DSound(0);
                    }
                else if (isinguirect(quitRect))
                {
                    // Progress is saved before the level select scene loads, because the changes
                    // above live only in these fields until SavePerf runs.
                    SavePerf();
                    Application.LoadLevel("levelselect");
                    GlobalData.Play2DSound(0);
                }
                else if (isinguirect(addMoneyRect) && addMoneyBut.gameObject.active)
                    if (notonmob)
                    {
                        // Off mobile this button grants 99999 money and 99 gems without saving; on
                        // mobile it opens the iap scene.
                        money = checked(money + 99999);
                        gem = checked(gem + 99);
                        RefleshMoney();
                    }
                    else
                    {
                        GlobalData.Play2DSound(0);
                        Application.LoadLevel("iap");
                    }
        }
    }

    public virtual void RefleshGunInfo(int index)
    {
        // Redraws every label, button and icon for the given weapon index. It can also change
        // state: it grants ownership when the stage requirement is met, and it reports
        // achievements from the owned count.
        gunName.text = gunData[index].weaponName[GlobalData.langType];
        gunInfo.text = gunData[index].weaponInfo[GlobalData.langType];
        gunNameShadow.text = gunName.text;
        // unlockNeed.x is a stage index, or -1 for weapons unlocked only with gems; for example, x
        // = 3 is granted once maxBeatLevel reaches 3. This grant is not saved here.
        if (gunData[index].unlockNeed.x != -1 && !(maxBeatLevel < gunData[index].unlockNeed.x))
            gunHave[index] = 1;
        if (gunHave[index] != 0)
        {
            haveWeaponGroup.SetActiveRecursively(true);
            noWeaponGroup.SetActiveRecursively(false);
            propName1.text = gunData[index].firstUpgradeName[GlobalData.langType] +
                             levelString[GlobalData.langType] + gunUpgrade1Level[index];
            propName2.text = gunData[index].secondUpgradeName[GlobalData.langType] +
                             levelString[GlobalData.langType] + gunUpgrade2Level[index];
            // A next level exists while the level is below the price array length minus one. With
            // 11 prices, levels 0 to 10 are possible, and at level 10 the line shows upgradeMaxed
            // and hides both buttons.
            if (gunUpgrade1Level[index] < checked(Extensions.get_length(gunData[index].firstUpgradePrice) - 1))
            {
                // The info line shows the current entry, then the next one, joined by " > ".
                infoText1.text = string.Empty + gunData[index].firstUpgradeInfo[gunUpgrade1Level[index]] +
                                 " > " + gunData[index].firstUpgradeInfo[checked(gunUpgrade1Level[index] + 1)];
                // A money price of zero or less hides the money button, leaving gems as the only
                // payment; WeaponPriceChangeLite writes -1 for such levels.
                if (!(gunData[index].firstUpgradePrice[checked(gunUpgrade1Level[index] + 1)].x <= 0))
                {
                    upgradeWithMoneyBut1.gameObject.SetActiveRecursively(true);
                    upgradeWithMoneyButText1.text = string.Empty + gunData[index].firstUpgradePrice[
                        checked(gunUpgrade1Level[index] + 1)].x;
                }
                else
                {
                    upgradeWithMoneyBut1.gameObject.SetActiveRecursively(false);
                }

                upgradeWithGemBut1.gameObject.SetActiveRecursively(true);
                upgradeWithGemButText1.text = string.Empty + gunData[index].firstUpgradePrice[
                    checked(gunUpgrade1Level[index] + 1)].y;
            }
            else
            {
                infoText1.text = upgradeMaxed[GlobalData.langType];
                upgradeWithMoneyBut1.gameObject.SetActiveRecursively(false);
                upgradeWithGemBut1.gameObject.SetActiveRecursively(false);
            }

            // The same layout for the second upgrade line.
            if (gunUpgrade2Level[index] < checked(Extensions.get_length(gunData[index].secondUpgradePrice) - 1))
            {
                infoText2.text = string.Empty + gunData[index].secondUpgradeInfo[gunUpgrade2Level[index]] +
                                 " > " + gunData[index].secondUpgradeInfo[checked(gunUpgrade2Level[index] + 1)];
                if (!(gunData[index].secondUpgradePrice[checked(gunUpgrade2Level[index] + 1)].x <= 0))
                {
                    upgradeWithMoneyBut2.gameObject.SetActiveRecursively(true);
                    upgradeWithMoneyButText2.text = string.Empty + gunData[index].secondUpgradePrice[
                        checked(gunUpgrade2Level[index] + 1)].x;
                }
                else
                {
                    upgradeWithMoneyBut2.gameObject.SetActiveRecursively(false);
                }

                upgradeWithGemBut2.gameObject.SetActiveRecursively(true);
                upgradeWithGemButText2.text = string.Empty + gunData[index].secondUpgradePrice[
                    checked(gunUpgrade2Level[index] + 1)].y;
            }
            else
            {
                infoText2.text = upgradeMaxed[GlobalData.langType];
                upgradeWithMoneyBut2.gameObject.SetActiveRecursively(false);
                upgradeWithGemBut2.gameObject.SetActiveRecursively(false);
            }

            // Weapons with maxAmmo of zero or less show no ammo text and no buy button; full ammo
            // also hides the button.
            if (gunData[index].maxAmmo > 0)
            {
                ammoText.text = ammoString[GlobalData.langType] + "\n" + gunAmmo[index] + "/" +
                                gunData[index].maxAmmo;
                if (gunAmmo[index] < gunData[index].maxAmmo)
                {
                    buyAmmoBut.gameObject.SetActiveRecursively(true);
                    buyAmmoButText.text = string.Empty + gunData[index].ammoPrice;
                    buyAmmoButText2.text = "+" + gunData[index].ammoAmount;
                }
                else
                {
                    buyAmmoBut.gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                ammoText.text = string.Empty;
                buyAmmoBut.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            haveWeaponGroup.SetActiveRecursively(false);
            noWeaponGroup.SetActiveRecursively(true);
            // Stage-locked weapons name their stage from levelData and place the unlock button at
            // y 0.275; gem-only weapons hide the stage line and place the button at 0.475. Only
            // the y position changes.
            if (gunData[index].unlockNeed.x != -1)
            {
                lockText.text = unlockInfoWithLevel[GlobalData.langType];
                lockText2.gameObject.active = true;
                lockText2.text = levelData[checked((int) gunData[index].unlockNeed.x)].levelName[GlobalData.langType];
                float buttonY = 0.275f;
                Vector3 transformPosition = unlockWeaponBut.transform.position;
                transformPosition.y = buttonY;
                unlockWeaponBut.transform.position = transformPosition;
            }
            else
            {
                lockText.text = unlockInfoWithoutLevel[GlobalData.langType];
                lockText2.gameObject.active = false;
                float buttonY = 0.475f;
                Vector3 transformPosition = unlockWeaponBut.transform.position;
                transformPosition.y = buttonY;
                unlockWeaponBut.transform.position = transformPosition;
            }

            // Both cases show the gem cost unlockNeed.y on the button.
            unlockWeaponButText.text = string.Empty + gunData[index].unlockNeed.y;
        }

        // Refreshes this icon, which may have been granted just above.
        if (gunHave[index] != 0)
            gunIcon[index].texture = gunData[index].icon;
        else
            gunIcon[index].texture = gunData[index].lockIcon[GlobalData.langType];
        // Counts owned weapons into j, using the shared i and j fields.
        i = 0;
        j = 0;
        while (i < Extensions.get_length(gunHave))
        {
            if (gunHave[i] != 0)
                j = checked(j + 1);
            i = checked(i + 1);
        }

        // Reports 100 times the owned count divided by 5, 8 and 10 with integer division; for
        // example, 3 owned weapons report 60, 37 and 30. Nothing is reported when no weapon is
        // owned.
        if (j != 0)
        {
            GameCenterManager.ReportAchivement("aibuster_weapon_0", checked(100 * j) / 5);
            GameCenterManager.ReportAchivement("aibuster_weapon_1", checked(100 * j) / 8);
            GameCenterManager.ReportAchivement("aibuster_weapon_2", checked(100 * j) / 10);
        }
    }

    public virtual void popoutIAPWindow()
    {
        // Runs after every failed purchase; here it only saves current progress.
        SavePerf();
    }

    public virtual bool isingui(GUIElement guitransform)
    {
        // Tests against the element's current screen rect, not a cached one.
        temprect = guitransform.GetScreenRect();
        return temprect.Contains(touchpoint);
    }

    public virtual bool isinguirect(Rect guirect)
    {
        // Tests against a rect cached in Start.
        return guirect.Contains(touchpoint);
    }

    public virtual Vector3 isinguiwithpos(GUIElement guitransform)
    {
        // Returns the offset from the touch to the element's center, or zero outside it; a touch
        // exactly at the center also gives zero.
        temprect = guitransform.GetScreenRect();
        if (!temprect.Contains(touchpoint))
            return Vector3.zero;
        else
            return new Vector3(temprect.x + temprect.width / 2 - touchpoint.x,
                temprect.y + temprect.height / 2 - touchpoint.y, 0);
    }

    public virtual Vector3 isinguirectwithpos(Rect guirect)
    {
        // The same as isinguiwithpos, for a cached rect.
        if (!guirect.Contains(touchpoint))
            return Vector3.zero;
        else
            return new Vector3(guirect.x + guirect.width / 2 - touchpoint.x,
                guirect.y + guirect.height / 2 - touchpoint.y, 0);
    }

    public virtual Vector3 inguipos(Rect guirect)
    {
        // Offset from the touch to the rect center, computed even when the touch lies outside the
        // rect.
        return new Vector3(guirect.x + guirect.width / 2 - touchpoint.x,
            guirect.y + guirect.height / 2 - touchpoint.y, 0);
    }

    public virtual void Main()
    {
    }
}
