/*
 * Moves, aims and fires for the player each frame from the values GuiManager produced, and offers
 * a timed slow-down. Update first counts down any slow, then branches on the control set. Set 0
 * walks with the left and right buttons and aims and fires from shootDir; set 1 walks and aims
 * from the move pad's shootDir and fires from a separate button. Aiming picks the enemy in range
 * closest in angle to shootDir, turns the target direction into an animation rate through
 * DirToFloat, then lines up facing and walking speed with the Player.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerControler : MonoBehaviour
{
    public GuiManager guiManager;

    public CameraControler cameraControler;

    public Vector3 moveSpeed;

    public Vector3 moveSpeedNormal;

    /// <summary>
    /// Fraction of speed removed by the current slow, from 0 to 1; in set 0 it also scales jump
    /// height.
    /// </summary>
    public float moveSpeedCap;

    /// <summary>
    /// Seconds left on the slow; at 0 or below no slow is active.
    /// </summary>
    public float moveSpeedCapTime;

    /// <summary>
    /// When set, walking follows spcMoveDir at the speed of moveSpeed instead of moving along
    /// moveSpeed itself.
    /// </summary>
    public bool needUseSpcMoveDir;

    public Vector3 spcMoveDir;

    public float curPlayerMovingSpeed;

    public bool curPlayerFacingLeft;

    public Transform playerTF;

    public Player player;

    public float jumpPower;

    public JumpChecker jumpChecker;

    public LayerMask enemyMask;

    public float findRange;

    /// <summary>
    /// Largest angle, in degrees, between shootDir and an enemy for that enemy to be picked.
    /// </summary>
    public float maxAss;

    public Collider[] findEnemys;

    public Transform lockedEnemy;

    public float tempEnemyAngle;

    public float choseEnemyAngle;

    public Transform gunAnchorTF;

    public GameObject gunAnchorGO;

    public Rigidbody playerBody;

    public GameObject[] gunGO;

    public Gun[] gunSpt;

    public int curGun;

    public int i;

    public float foo;

    public Vector3 tempVec3;

    public virtual void Start()
    {
        // Registers itself in Slider's static field and saves the unslowed speed for when a slow
        // ends.
        Slider.playerControler = this;
        moveSpeedNormal = moveSpeed;
    }

    public virtual void Update()
    {
        if (moveSpeedCapTime > 0)
        {
            moveSpeedCapTime -= Time.deltaTime;
            // When the slow runs out, walking speed and jump scaling return to normal.
            if (moveSpeedCapTime <= 0)
            {
                moveSpeedCap = 0;
                moveSpeed = moveSpeedNormal;
            }
        }
        curPlayerMovingSpeed = 0;
        if (guiManager.controlButSetType == 0)
        {
            // Holding both directions cancels out and the player stands still.
            if (guiManager.leftBut > 0 && guiManager.rightBut > 0)
                player.IsWalking(false);
            else if (guiManager.leftBut > 0)
            {
                player.IsWalking(true);
                curPlayerMovingSpeed = 1;
                curPlayerFacingLeft = true;
                if (needUseSpcMoveDir)
                    playerTF.position = playerTF.position - moveSpeed.magnitude * spcMoveDir * Time.deltaTime;
                else
                    playerTF.position = playerTF.position - moveSpeed * Time.deltaTime;
            }
            else if (guiManager.rightBut > 0)
            {
                player.IsWalking(true);
                curPlayerMovingSpeed = 1;
                curPlayerFacingLeft = false;
                if (needUseSpcMoveDir)
                    playerTF.position = playerTF.position + moveSpeed.magnitude * spcMoveDir * Time.deltaTime;
                else
                    playerTF.position = playerTF.position + moveSpeed * Time.deltaTime;
            }
            else
                player.IsWalking(false);
            // When the camera holds still on x, the player is clamped to the camera's x plus or
            // minus cameraWidth.
            if (cameraControler.notFollowingX)
            {
                foo = cameraControler.myTF.position.x - cameraControler.cameraWidth;
                if (playerTF.position.x < foo)
                    playerTF.position = new Vector3(foo, playerTF.position.y, playerTF.position.z);
                foo = cameraControler.myTF.position.x + cameraControler.cameraWidth;
                if (playerTF.position.x > foo)
                    playerTF.position = new Vector3(foo, playerTF.position.y, playerTF.position.z);
            }
            // Jumps only on the press frame; with moveSpeedCap 0.4 the jump velocity is 60% of
            // jumpPower.
            if (guiManager.jumpBut == 1)
                if (jumpChecker.JumpOnce())
                    playerBody.velocity = new Vector3(0, jumpPower * (1 - moveSpeedCap), 0);
            if (guiManager.changeWeaponBut == 1)
            {
                player.DontUseCurGun();
                // Cycles to the next gun and wraps around: with 3 guns, index 2 goes to 0.
                curGun = player.curGunIndex + 1;
                if (curGun >= gunGO.Length)
                    curGun = 0;
                player.UseThisGun(curGun);
            }
            // Aims and fires whenever there is a direction; otherwise the pointer gets the zero
            // vector and the player turns without raising the gun.
            if (guiManager.shootDir != Vector3.zero)
            {
                cameraControler.SetFakePointerX(guiManager.shootDir);
                if (FindAEnemy())
                    ShootAEnemy();
                else
                    ShootAir();
            }
            else
            {
                cameraControler.SetFakePointerX(guiManager.shootDir);
                ConfirmPlayerDirWithoutHoldGun();
            }
        }
        else if (guiManager.controlButSetType == 1)
        {
            if (guiManager.shootDir != Vector3.zero)
            {
                cameraControler.SetFakePointerX(guiManager.shootDir);
                // The sign of the pad's x picks the walking side; an x of exactly 0 would aim
                // without walking.
                if (guiManager.shootDir.x < 0)
                {
                    player.IsWalking(true);
                    curPlayerMovingSpeed = 1;
                    curPlayerFacingLeft = true;
                    // Walking left stops at the camera's left edge when the camera does not follow
                    // x; walking right has no such limit here.
                    if (cameraControler.notFollowingX)
                    {
                        if (playerTF.position.x > cameraControler.myTF.position.x - cameraControler.cameraWidth)
                        {
                            if (needUseSpcMoveDir)
                                playerTF.position = playerTF.position - moveSpeed.magnitude * spcMoveDir * Time.deltaTime;
                            else
                                playerTF.position = playerTF.position - moveSpeed * Time.deltaTime;
                        }
                    }
                    else
                    {
                        if (needUseSpcMoveDir)
                            playerTF.position = playerTF.position - moveSpeed.magnitude * spcMoveDir * Time.deltaTime;
                        else
                            playerTF.position = playerTF.position - moveSpeed * Time.deltaTime;
                    }
                }
                else if (guiManager.shootDir.x > 0)
                {
                    player.IsWalking(true);
                    curPlayerMovingSpeed = 1;
                    curPlayerFacingLeft = false;
                    if (needUseSpcMoveDir)
                        playerTF.position = playerTF.position + moveSpeed.magnitude * spcMoveDir * Time.deltaTime;
                    else
                        playerTF.position = playerTF.position + moveSpeed * Time.deltaTime;
                }
                if (guiManager.shootDir != Vector3.zero)
                {
                    if (FindAEnemy())
                        AimAEnemy();
                    else
                        AimAir();
                }
                else
                    ConfirmPlayerDir();
            }
            else
                player.IsWalking(false);
            // Any nonzero state fires, so the press, hold and release frames all fire.
            if (guiManager.retard_fireBut != 0)
                gunSpt[curGun].FireGun();
            // Set 1 jumps at full jumpPower whatever the current slow.
            if (guiManager.retard_jumpBut == 1)
                if (jumpChecker.JumpOnce())
                    playerBody.velocity = new Vector3(0, jumpPower, 0);
            if (guiManager.retard_changeWeaponBut == 1)
            {
                player.DontUseCurGun();
                curGun = player.curGunIndex + 1;
                if (curGun >= gunGO.Length)
                    curGun = 0;
                player.UseThisGun(curGun);
            }
        }
        // pauseBut comes only from the keyboard Pause key and toggles game time.
        if (guiManager.pauseBut == 1)
        {
            if (Time.timeScale != 0)
                Time.timeScale = 0;
            else
                Time.timeScale = 1;
        }
    }

    /// <summary>
    /// A weaker slow than the one active is ignored, and amounts are clamped to 1 so speed never
    /// reverses.
    /// </summary>
    public virtual void CapMoveSpeed(float amount, float time)
    {
        // Example: an active 0.3 slow blocks a new 0.2 one, while a new 0.5 one halves moveSpeed
        // and restarts the timer. An equal amount passes the check and only restarts the timer.
        if (amount < moveSpeedCap)
            return;
        moveSpeedCapTime = time;
        if (amount > 1)
            amount = 1;
        moveSpeedCap = amount;
        moveSpeed = moveSpeedNormal * (1 - amount);
    }

    public virtual Transform FindAEnemy()
    {
        // Search radius is the smaller of findRange and the current gun's maxDis.
        if (gunSpt[curGun].maxDis > findRange)
            foo = findRange;
        else
            foo = gunSpt[curGun].maxDis;
        findEnemys = Physics.OverlapSphere(gunAnchorTF.position, foo, enemyMask);
        lockedEnemy = null;
        // Starting from maxAss means only enemies within that angle of shootDir qualify, and the
        // smallest angle wins. With maxAss 30 and enemies at 10 and 25 degrees, the 10-degree one
        // is picked. Returns null when none qualifies, which Update treats as false.
        choseEnemyAngle = maxAss;
        if (findEnemys.Length > 0)
            for (i = 0; i < findEnemys.Length; i++)
            {
                tempEnemyAngle = Vector3.Angle(guiManager.shootDir, findEnemys[i].transform.position - gunAnchorTF.position);
                if (tempEnemyAngle < choseEnemyAngle)
                {
                    choseEnemyAngle = tempEnemyAngle;
                    lockedEnemy = findEnemys[i].transform;
                }
            }
        return lockedEnemy;
    }

    public virtual void AimAEnemy()
    {
        // Aims at the enemy locked by FindAEnemy, so it must follow a non-null result.
        player.AimAnimRate = DirToFloat(lockedEnemy.position - gunAnchorTF.position);
        ConfirmPlayerDir();
    }

    public virtual void AimAir()
    {
        player.AimAnimRate = DirToFloat(guiManager.shootDir);
        ConfirmPlayerDir();
    }

    public virtual void ShootAEnemy()
    {
        player.AimAnimRate = DirToFloat(lockedEnemy.position - gunAnchorTF.position);
        ConfirmPlayerDir();
        gunSpt[curGun].FireGun();
    }

    public virtual void ShootAir()
    {
        player.AimAnimRate = DirToFloat(guiManager.shootDir);
        ConfirmPlayerDir();
        gunSpt[curGun].FireGun();
    }

    public virtual void ConfirmPlayerDir()
    {
        // Turns the model when the wanted facing differs from the stored one, then passes on the
        // walking speed, which DirToFloat may have made negative.
        if (curPlayerFacingLeft != GlobalData.playerFacingLeft)
            player.TurnAround();
        player.ChangeWalkingSpeed(curPlayerMovingSpeed);
        player.HoldWeapon();
    }

    public virtual void ConfirmPlayerDirWithoutHoldGun()
    {
        if (curPlayerFacingLeft != GlobalData.playerFacingLeft)
            player.TurnAround();
        player.ChangeWalkingSpeed(curPlayerMovingSpeed);
    }

    public virtual float DirToFloat(Vector3 dir)
    {
        // Maps the aim to an animation rate where 0.5 is level, above is up and below is down. The
        // angle is measured from the horizontal on the side dir points to and capped at 89, so
        // (1,1) gives 0.5+45/180 = 0.75 and (-1,-1) gives 0.25.
        if (dir.x < 0)
        {
            foo = Vector2.Angle(dir, -Vector2.right);
            // Aiming opposite to the current facing flips the facing and negates the walking
            // speed, so the movement now runs against the facing.
            if (!curPlayerFacingLeft)
            {
                curPlayerFacingLeft = true;
                curPlayerMovingSpeed *= -1;
            }
        }
        else
        {
            foo = Vector2.Angle(dir, Vector2.right);
            if (curPlayerFacingLeft)
            {
                curPlayerFacingLeft = false;
                curPlayerMovingSpeed *= -1;
            }
        }
        if (foo > 89)
            foo = 89;
        if (dir.y < 0)
            foo *= -1;
        foo = 0.5f + foo / 180;
        return foo;
    }
}
