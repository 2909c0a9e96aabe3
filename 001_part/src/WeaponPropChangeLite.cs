/*
 * At start, fills a weapon's two property tables with linear values and builds each level's info
 * text from them, with the count set by the matching price arrays.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class WeaponPropChangeLite : MonoBehaviour
{
    public StandardWeaponData changeTarget;
    public float startProp1;
    public float addProp1;
    public float startProp2;
    public float addProp2;
    public string str11;
    public string str12;
    public string str21;
    public string str22;
    public int i;

    public virtual void Start()
    {
        i = 0;
        while (i < Extensions.get_length(changeTarget.firstUpgradePrice))
        {
            // Starts at level 0. Start 10 with add 2 gives 14 at i = 2, shown as str11 + 14 +
            // str12, which RefleshGunInfo displays as current > next.
            changeTarget.newFirstProp[i] = startProp1 + addProp1 * i;
            changeTarget.firstUpgradeInfo[i] = str11 + changeTarget.newFirstProp[i] + str12;
            i = checked(i + 1);
        }

        i = 0;
        while (i < Extensions.get_length(changeTarget.secondUpgradePrice))
        {
            changeTarget.newSecondProp[i] = startProp2 + addProp2 * i;
            changeTarget.secondUpgradeInfo[i] = str21 + changeTarget.newSecondProp[i] + str22;
            i = checked(i + 1);
        }
    }

    public virtual void Main()
    {
    }
}
