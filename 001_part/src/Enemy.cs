/*
 * Base class for enemies: Start scales health, speed and cooldowns by the global difficulty
 * values, then each frame an idle enemy picks the first distance zone containing the player and a
 * busy one runs its current action until LeaveCurAction clears it. Subclasses override hooks such
 * as StartMore, CheckAction, DoAction, ChangeToAction and Die, and reuse the shared helpers for
 * melee hit windows, gun aiming by scrubbing paused animations, cooldown timers, hit reactions and
 * damage sparks that grow with lost health. The static fields are shared by every enemy instance.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Enemy : MonoBehaviour {
	//system
	public static Transform playerTF;
	public static Player player;
	
	public static GameManager manager;
	
	/// <summary>
	/// These static scratch values are overwritten by whichever enemy runs next, so they only hold
	/// a value within a single call.
	/// </summary>
	public static int i;
	public static float foo;
	public static Vector3 tempVector3;
	public static bool tempBol;
	
	//my movement
	public Transform myTF;
	public Rigidbody myBody;
	public Transform myAnim;
	
	//my attribute
	public float HPMax;
	public float HP;
	public float genHeight;
	public float genHeightOffset;
	public bool useGravity;
	
	public Transform myScrapPos;
	public float shakePower = 0.2f;
	
	public bool imAlive = true;
	
	public Transform[] myExploPos;//can be null
	public int myMoney = 50;
	
	public float moveSpeed = 0.25f;
	public bool needUseSpcMoveDir;
	public Vector3 spcMoveDir;
	
	//for ground enemy melee
	public Collider[] myMeleeAttackTrigger;
	public Vector3[] meleeTriggerGroup;
	public Vector2[] meleeTriggerDelay;
	public int meleeUseful;
	public float[] meleeDamage;
	public float meleePower = 3;
	
	
	//ranger pos
	public Transform[] myGunFirePoint;
	public Transform[] myGunRoot;
	
	public float[] rangeDamage;
	
	public float[] coolDown;
	public float[] coolDownTime;
	
	//melee move
	public bool needCapMove;
	public Vector2 capPower;

	//ai
	public bool facingLeft = true;
	public float playerDis;
	
	public bool haveCurAction;
	public int curAction;
	
	public Vector2[] aiDisArray;
	public int[] aiActionArray;
	
	public float selfDestroyDis = 8;
	
	public float curActionDelay;
	
	
	//melee animation
	public Animation myAnims;
	public string myAnimWalkName;
	
	public AnimationState[] myAnimMeleeAttack;
	public string[] myAnimMeleeAttackName;
	
	public int meleeType;
	
	//range animatrion(aiming)
	public bool haveContinueAiming;
	public AnimationState[] myAnimAiming;
	public string[] myAnimAimingName;
	public float[] myAnimAimingLength;
	
	

	public bool haveDeathAnim;
	public string deathAnimName;
	
	public string bulletReActionAnimName;
	
	public Renderer[] renderArray;
	
	public bool haveDamageSpark;
	public int damageLevel;
	public float damageSparkTime=2;
	public float damageSparkTimeCur=2;
	public Transform[] damagePos;
	public Transform[] damageDir;
	public int damagePosCur;

	public Transform[] exploPos;
	public Vector2[] exploType;
	public bool[] exploUseVelocity;
	public Vector2[] scrapType;
	
	public bool customBol;
	
	public virtual void Start () {
		
		//adjust by global data
		HPMax *= GlobalData.enemyHPModifer;
		// HP starts full after HPMax is scaled, e.g. HPMax 40 with enemyHPModifer 1.5 gives 60.
		HP=HPMax;
		
		moveSpeed*=GlobalData.enemySpeedModifer;
		
		
		//animation    		
		//melee
		if (myAnimMeleeAttackName.Length > 0) {
			myAnimMeleeAttack=new AnimationState[myAnimMeleeAttackName.Length];
    		for (i=0; i<myAnimMeleeAttackName.Length; ++i) {    			
    			myAnimMeleeAttack[i]=myAnims[myAnimMeleeAttackName[i]];
    		}
    	}
		
		if (myAnimAimingName.Length > 0) {
			myAnimAiming=new AnimationState[myAnimAimingName.Length];
    		for (i=0; i<myAnimAimingName.Length; ++i) {    			
    			myAnimAiming[i]=myAnims[myAnimAimingName[i]];
    			
    			// Aiming clips are frozen at speed 0 so their time acts as a gun angle set by
    			// ReadyGun and PointGun; myAnimAimingLength must already be sized to match the
    			// names because it is written here, not allocated.
    			myAnimAiming[i].speed=0;
    			
    			myAnimAimingLength[i]=myAnimAiming[i].length;
    			
    			myAnims.Play(myAnimAimingName[i]);//first let gun points stright forward
    			
    		}
    	}
		
		
		if (coolDownTime.Length > 0) 
			for (i=0; i<coolDownTime.Length; ++i) coolDownTime[i] = coolDownTime[i] / GlobalData.enemySpeedModifer;
		
    	// Runs last so subclasses see the already scaled values.
    	StartMore();
    }
    

    public virtual void Update () {
    	curActionDelay-=Time.deltaTime;
	    
	    if (coolDown.Length > 0) 
		    for (i=0; i<coolDown.Length; ++i) coolDown[i]-=Time.deltaTime;
		
		// The range check runs before acting, so a distant enemy is removed regardless of its
		// current action.
		CheckSelfDestroy();
		
    	if (haveCurAction) DoAction();
    	else {
    		SelectAction();
    	}
    	
    	
		//damage affect
		if (haveDamageSpark && damageLevel > 0) {
			damageSparkTimeCur -= Time.deltaTime;
			if (damageSparkTimeCur < 0) {
				// Sparks speed up with damage: damageSparkTime 2 and damageLevel 4 give one spark
				// every 0.5 s, cycling through damagePos 0 to 3.
				damageSparkTimeCur = damageSparkTime / damageLevel;
			
				manager.CallDamageSpark(damagePos[damagePosCur].position, damagePos[damagePosCur].position-damageDir[damagePosCur].position);
				
				++damagePosCur;
				if (damagePosCur >= damageLevel) damagePosCur = 0;
			}
			
		}
	}
	
	public virtual void StartMore() {}
	
	public virtual void SelectAction() {
		CalcDis();
		
		// Zones are tested in array order and the first one that contains playerDis and passes
		// CheckAction wins; aiActionArray maps that zone to the action to start.
		for (i=0; i<aiDisArray.Length; ++i) {
			if (IsInDistance(playerDis, aiDisArray[i]) && CheckAction(i)) {
				//change to action
				ChangeToAction(aiActionArray[i]);
				break;
			}
		}
	}
	
	public virtual void CalcDis() {
		// Signed distance along the facing direction: positive when the player is ahead, negative
		// when behind.
		if (facingLeft) playerDis=myTF.position.x-playerTF.position.x;
		else playerDis=playerTF.position.x-myTF.position.x;
	}
	
	public virtual bool CheckAction(int actionIndex) {		
		return true;
	}
	
	public virtual void DoAction() {
	}
	
	public virtual void ChangeToAction(int index) {
		haveCurAction = true;
		curAction=index;
	}
	
	public virtual void LeaveCurAction() {
		haveCurAction = false;
	}
	
	public virtual bool IsInDistance(float dis, Vector2 zone) {
		return (dis>=zone.x && dis<=zone.y);
	}
	
	public virtual void RotateBody() {
		facingLeft=!facingLeft;
		
		Vector3 scale = myTF.localScale;
		// Negating scale.x mirrors the enemy and all its children, which is how turning around is
		// shown.
		scale.x*=-1;
		myTF.localScale = scale;
	}
	
	
	
	//melee hit
	public virtual IEnumerator EnableMeleeTrigerGroup(int index, bool enable) {
		if (enable) {
			//group trigger
			if (meleeTriggerGroup[index].x!=-1) myMeleeAttackTrigger[(int)meleeTriggerGroup[index].x].enabled = true;
			if (meleeTriggerGroup[index].y!=-1) myMeleeAttackTrigger[(int)meleeTriggerGroup[index].y].enabled = true;
			if (meleeTriggerGroup[index].z!=-1) myMeleeAttackTrigger[(int)meleeTriggerGroup[index].z].enabled = true;
			
    		if (imAlive) {//if not kicked by melee weapon
    			// The hit window opens after delay x and closes y seconds later; meleeUseful 1
    			// allows exactly one hit in it because MeleeHitPlayer decrements it.
    			yield return new WaitForSeconds(meleeTriggerDelay[index].x);//when to enable attack
    			
    			meleeUseful=1;//say can be hit
    			
    			yield return new WaitForSeconds(meleeTriggerDelay[index].y);//when disable attack
    			meleeUseful=0;//cannot be hit
    		}
    	} else {
    		if (meleeTriggerGroup[index].x!=-1) myMeleeAttackTrigger[(int)meleeTriggerGroup[index].x].enabled = false;
			if (meleeTriggerGroup[index].y!=-1) myMeleeAttackTrigger[(int)meleeTriggerGroup[index].y].enabled = false;
			if (meleeTriggerGroup[index].z!=-1) myMeleeAttackTrigger[(int)meleeTriggerGroup[index].z].enabled = false;
			
			meleeUseful=0;//cannot be hit
    	}
	}
	
	public virtual void MeleeHitPlayer(int index) {
		// Knockback follows the facing direction, and the player's speed is capped when
		// needCapMove is set.
		if (imAlive && meleeUseful>0) {
			--meleeUseful;
			
			
			if (facingLeft) {
				player.UnderAttack(meleeDamage[index], Vector3.left, meleePower);
				//cap plaer
				if (needCapMove) player.CapMoveSpeed(capPower.x, capPower.y);
			}
			else {
				player.UnderAttack(meleeDamage[index], Vector3.right, meleePower);
				//cap plaer
				if (needCapMove) player.CapMoveSpeed(capPower.x, capPower.y);
			}
		}
	}
	
	public virtual void MeleeHitPlayer() {
		if (imAlive && meleeUseful>0) {
			--meleeUseful;
			
			
			if (facingLeft) {
				// Same as the indexed overload but picks damage by meleeType.
				player.UnderAttack(meleeDamage[meleeType], Vector3.left, meleePower);
				//cap plaer
				if (needCapMove) player.CapMoveSpeed(capPower.x, capPower.y);
			}
			else {
				player.UnderAttack(meleeDamage[meleeType], Vector3.right, meleePower);
				//cap plaer
				if (needCapMove) player.CapMoveSpeed(capPower.x, capPower.y);
			}
		}
	}
	
	public virtual void enableCollider() {}
	
	/// <summary>
	/// Must be started with StartCoroutine; damage, death, sparks, knockback and HitMore all happen
	/// before the first yield, and only the white flash waits 0.1 s.
	/// </summary>
	public virtual IEnumerator HitByGun(float damage, Vector3 powerdir) {
		HP-=damage;
		if (HP<=0 && imAlive) Die();
		
		
		if (haveDamageSpark) CalDamageSpark();
		
		
		// Dividing by mass makes heavier enemies move less from the same powerdir.
		myBody.velocity+=powerdir/myBody.mass;
		
		HitMore();
		
		if (imAlive && renderArray.Length>0) {
			for (i=0; i<renderArray.Length; ++i) renderArray[i].material.color=Color.white;
			
			yield return new WaitForSeconds(0.1f);
			
			
			for (i=0; i<renderArray.Length; ++i) renderArray[i].material.color=Color.gray;
			
		}
	}
	
	public virtual void HitMore() {}
	
	public virtual void Die() {
		imAlive = false;
		manager.CallScrap(0, myScrapPos, 4);
		manager.MainCameraShake(shakePower);
		Destroy(gameObject);
	}
	
	public virtual void CheckSelfDestroy() {
		foo=Vector3.Distance(myTF.position, playerTF.position);
		// Uses full 3D distance to the player, compared against selfDestroyDis.
		if (foo>selfDestroyDis) Destroy(gameObject);
	}
	
	//range utility
	public virtual void ReadyGun(int gunindex) {
		// Half the clip length is the straight-ahead pose; the two-argument overload takes that
		// fraction as gundir.
		myAnimAiming[gunindex].time=myAnimAimingLength[gunindex]*0.5f;//strite foward
		myAnims.CrossFade(myAnimAimingName[gunindex]);
	}
	
	public virtual void ReadyGun(int gunindex, float gundir) {
		myAnimAiming[gunindex].time=myAnimAimingLength[gunindex]*gundir;
		myAnims.CrossFade(myAnimAimingName[gunindex]);
	}
	
	public virtual void PointGun(int gunindex) {
		//point gun to player
		foo=CalGunRotateRate(myGunRoot[gunindex].position);
		myAnimAiming[gunindex].time=myAnimAimingLength[gunindex]*foo;
	}
	
	public virtual bool CheckCD(int index) {
		return (coolDown[index]<=0);
	}
	
	public virtual void ResetCD(int index) {
		coolDown[index]=coolDownTime[index];
	}
	
	public virtual bool CheckNResetCD(int index) {
		// Checks and restarts the timer in one step, returning true once per cooldown period.
		if (coolDown[index]<=0) {
			coolDown[index]=coolDownTime[index];
			return true;
		}
		
		return false;
	}
	
	public virtual float CalGunRotateRate(Vector3 gunrootpos) {
		//calculate dir
		tempVector3=playerTF.position-gunrootpos;
		tempVector3.z=0;
		
		// Angle from straight up, 0 to 180 degrees, mapped to 0..1 of the aiming clip: a player
		// level with the gun root gives 90 degrees and 0.5, the straight-ahead pose. The angle is
		// unsigned, so left and right give the same value.
		foo=Vector3.Angle(Vector3.up, tempVector3);
		
		return foo/180;
	}
	
	public virtual void CalDamageSpark() {
		if (HP<=0) damageLevel = damagePos.Length;
		else {
			// Fraction of health lost, rounded up to a count of spark positions: HP 30 of 100 with
			// 4 positions gives ceil(0.7*4)=3, and full health gives 0.
			foo = 1.0f - HP/HPMax; 
			damageLevel = (int)Mathf.Ceil(foo * damagePos.Length);
		}
	}
	
}
