/*
 * At start, overwrites a weapon's two upgrade price tables with a linear ramp, money in x and gems
 * in y, and blocks money payment from a set level onward.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class WeaponPriceChangeLite : MonoBehaviour
{
    public StandardWeaponData changeTarget;
    public Vector2 startPrice;
    public Vector2 addPrice;
    public int fromThisLevelCantUseMoney = 10;
    public int i;

    public virtual void Start()
    {
        // Entry 0, the starting level, is left unchanged. Start (100,2) with add (50,1) gives
        // (250,5) at i = 3, and from i = 10 the x of -1 hides the money button.
        i = 1;
        while (i < Extensions.get_length(changeTarget.firstUpgradePrice))
        {
            changeTarget.firstUpgradePrice[i] = startPrice + addPrice * i;
            if (i >= fromThisLevelCantUseMoney)
                changeTarget.firstUpgradePrice[i].x = -1;
            i = checked(i + 1);
        }

        i = 1;
        while (i < Extensions.get_length(changeTarget.secondUpgradePrice))
        {
            changeTarget.secondUpgradePrice[i] = startPrice + addPrice * i;
            if (i >= fromThisLevelCantUseMoney)
                changeTarget.secondUpgradePrice[i].x = -1;
            i = checked(i + 1);
        }
    }

    public virtual void Main()
    {
    }
}
