/*
 * Places one weapon icon along its scroll animation from the shared UpgradeManager.iconpos, with
 * playback stopped so the time is set by hand each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponIcon : MonoBehaviour
{
    public AnimationState myAnimState;
    public int myindex;
    public static float foo;

    public virtual void Start()
    {
        myAnimState = GetComponent<Animation>()["weaponIconScroll"];
        myAnimState.speed = 0;
    }

    public virtual void Update()
    {
        // The offset wraps into plus or minus half the count, spans 5 icons over the clip, and is
        // clamped; with 8 icons, iconpos 0 and index 7, -7 becomes 1, then 0.7.
        foo = UpgradeManager.iconpos - myindex;
        if (!(foo >= UpgradeManager.iconCount * -0.5f))
            foo = foo + UpgradeManager.iconCount;
        else if (!(foo <= UpgradeManager.iconCount * 0.5f))
            foo = foo - UpgradeManager.iconCount;
        foo = foo / 5;
        foo = foo + 0.5f;
        if (!(foo >= 0.01f))
            foo = 0.01f;
        else if (!(foo <= 0.99f))
            foo = 0.99f;
        myAnimState.time = myAnimState.length * foo;
    }

    public virtual void Main()
    {
    }
}
