/*
 * Tracks how many jumps remain: contact with a trigger refills the count to maxJumpTime, JumpOnce
 * spends one, and leaving the trigger keeps one jump fewer unless a contact was seen that frame.
 */
using System;
using UnityEngine;

[Serializable]
public class JumpChecker : MonoBehaviour
{
    public int jumpTimeAllow;

    public bool protectLock;

    public Player player;

    public int maxJumpTime;

    public JumpChecker()
    {
        maxJumpTime = 2;
    }

    public virtual void Start()
    {
        // A nonzero stored package flag allows a third jump.
        if (PlayerPrefs.GetInt("packageHave2") != 0)
            maxJumpTime = 3;
    }

    public virtual void Update()
    {
        protectLock = false;
    }

    public virtual bool JumpOnce()
    {
        if (jumpTimeAllow > 0)
        {
            jumpTimeAllow -= 1;
            return true;
        }
        return false;
    }

    public virtual void StopJump()
    {
        jumpTimeAllow = 0;
    }

    public virtual void OnTriggerEnter()
    {
        protectLock = true;
        jumpTimeAllow = maxJumpTime;
        player.IJump(false);
    }

    public virtual void OnTriggerStay()
    {
        protectLock = true;
        jumpTimeAllow = maxJumpTime;
        player.IJump(false);
    }

    public virtual void OnTriggerExit()
    {
        // Enter or Stay set protectLock and Update clears it, so an exit in the same frame as a
        // contact keeps the refill; otherwise walking off a ledge with maxJumpTime 2 leaves 1
        // jump.
        if (protectLock)
            protectLock = false;
        else
            jumpTimeAllow = maxJumpTime - 1;
        player.IJump(true);
    }
}
