using UnityEngine;

[System.Serializable]
public class StandardWeaponData : MonoBehaviour {
    /// <summary>
    /// Selects entries in the per-language string arrays.
    /// </summary>
    public int index;

    public string[] weaponName;				//武器名字
    public string[] firstUpgradeName;			//第一升级描述
    public string[] secondUpgradeName;		//第二升级描述

    public string[] firstUpgradeInfo;			//第一升级描述
    public string[] secondUpgradeInfo;		//第二升级描述

    /// <summary>
    /// One Vector2 price per upgrade; its two components are separate costs.
    /// </summary>
    public Vector2[] firstUpgradePrice;		//第一升级价格
    public Vector2[] secondUpgradePrice;		//第二升级价格

    public int ammoPrice;
    public int ammoAmount;
    public int maxAmmo;

    /// <summary>
    /// Stats after upgrading, in order: power, fire rate, range, area.
    /// </summary>
    public float[] newFirstProp;			//新属性，升级后的1威力 2射速 3距离 4范围
    public float[] newSecondProp;			//新属性，升级后的1威力 2射速 3距离 4范围
    public Vector2 unlockNeed;			//解锁需要

    public string[] weaponInfo;			//武器介绍
    public Texture icon;
    /// <summary>
    /// Element 0 is the large locked picture, element 1 the locked GUI icon.
    /// </summary>
    public Texture[] lockIcon;			//第一是未解锁的大图片,第2是未解锁的gui图片


    public virtual void Main() {
    }// function Main() class StandardWeaponData extends MonoBehaviour
}// class StandardWeaponData extends MonoBehaviour
