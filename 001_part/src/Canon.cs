/*
 * Implements a cannon enemy on top of the Enemy AI loop, whose distance zones lead to actions that
 * advance toward the player, fire after a wind-up, back away or turn around. Firing spawns bullets
 * through the shared game manager from one muzzle or from paired arrays of muzzles and directions,
 * and briefly shows a flare. Death pays money, spawns scrap and an explosion, shakes the camera
 * and then destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Canon : Enemy {
	public Transform firePos;
	public Transform fireDir;
	public bool mulitBullet;
	
	public Transform[] firePoss;
	public Transform[] fireDirs;
	
	public GameObject shootFlare;
	
	public int bulletType = 1;
	public float bulletSpeed = 2.5f;
	
	
	public override void StartMore() {
		shootFlare.active = false;
		// Jitters the zone boundaries by up to 0.1 and copies each lower bound into the next
		// zone's upper bound, so zones 0, 1 and 2 stay contiguous; e.g. zone 0's lower bound 3
		// becoming 3.04 also makes zone 1 end at 3.04.
		aiDisArray[0].x+=Random.Range(-0.1f, 0.1f);
		aiDisArray[1].y=aiDisArray[0].x;
		aiDisArray[1].x+=Random.Range(-0.1f, 0.1f);
		aiDisArray[2].y=aiDisArray[1].x;
	}
	
	public override void DoAction() {
		switch (curAction) {
			case 0:
				// playerDis is positive when the player is ahead in the facing direction; this
				// action walks toward them until they leave zone 0.
				if (facingLeft) playerDis=myTF.position.x-playerTF.position.x;
				else playerDis=playerTF.position.x-myTF.position.x;
				
				if (!IsInDistance(playerDis, aiDisArray[curAction])) LeaveCurAction();
				else if (facingLeft) {
					if (needUseSpcMoveDir) myTF.position-=moveSpeed*spcMoveDir*Time.deltaTime;
					else {//left
						Vector3 pos = myTF.position;
						pos.x-=moveSpeed*Time.deltaTime;
						myTF.position = pos;
					}
				}
				else {
					if (needUseSpcMoveDir) myTF.position+=moveSpeed*spcMoveDir*Time.deltaTime;
					else {//right
						Vector3 pos = myTF.position;
						pos.x+=moveSpeed*Time.deltaTime;
						myTF.position = pos;
					}
				}
				break;
			case 1:
				// curActionDelay was set by ChangeToAction and is counted down in Enemy.Update,
				// e.g. enemySpeedModifer 2 gives a 0.5 s wind-up before the shot.
				if (curActionDelay<0) {//fire
					if (mulitBullet) {//else normal
						// firePoss and fireDirs are paired by index, so fireDirs needs at least as
						// many entries as firePoss.
						for (i=0; i<firePoss.Length; ++i) manager.GenEnemyBullet(bulletType, firePoss[i], fireDirs[i], rangeDamage[0], bulletSpeed, 0f);
					}
					else
						manager.GenEnemyBullet(bulletType, firePos, fireDir, rangeDamage[0], bulletSpeed, 0f);//gen bullet
					
					StartCoroutine(FuckYouUnity());
					
					LeaveCurAction();
				}
				break;
			case 2:
				if (facingLeft) playerDis=myTF.position.x-playerTF.position.x;
				else playerDis=playerTF.position.x-myTF.position.x;
				
				if (!IsInDistance(playerDis, aiDisArray[curAction])) LeaveCurAction();
				else {
					//move
					if (facingLeft) {
						// Moves opposite to the facing direction, backing away from the player
						// while they stay in zone 2.
						if (needUseSpcMoveDir) myTF.position+=moveSpeed*spcMoveDir*Time.deltaTime;
						else {
							Vector3 pos = myTF.position;
							pos.x+=moveSpeed*Time.deltaTime;
							myTF.position = pos;
						}
					}
					else {
						if (needUseSpcMoveDir) myTF.position-=moveSpeed*spcMoveDir*Time.deltaTime;
						else {
							Vector3 pos = myTF.position;
							pos.x-=moveSpeed*Time.deltaTime;
							myTF.position = pos;
						}
					}
					
					if (!IsInDistance(playerDis, aiDisArray[curAction])) LeaveCurAction();
				}
				break;
			case 3:
				RotateBody();
				LeaveCurAction();
				break;
			case 99:
				if (curActionDelay<=0) {				
					manager.CallExplo(1, myExploPos[0].position, Vector3.zero);
					
					for (i=0; i<exploType.Length; ++i) manager.CallScrap((int)exploType[i].x, myExploPos[0], (int)exploType[i].y);
					
					manager.MainCameraShake(shakePower);
					Destroy(gameObject);
				}
				break;
		}
	}
	
	public override void ChangeToAction(int actionIndex) {
		switch (actionIndex) {
			case 1:
				curActionDelay=1f/GlobalData.enemySpeedModifer;
				break;
			case 99:
				Destroy(gameObject);
				break;
		}
		
		haveCurAction = true;
		curAction = actionIndex;
	}
	
	public override void LeaveCurAction() {
		haveCurAction = false;
	}
	
	public override void Die() {
		if (imAlive) {
			imAlive = false;
			
			manager.OneDown(myMoney, myTF.position);
			
			for (i=0; i<exploType.Length; ++i) manager.CallScrap((int)exploType[i].x, myExploPos[0], (int)exploType[i].y);
			
			manager.MainCameraShake(shakePower);
			
			manager.CallExplo(0, myExploPos[0].position, Vector3.zero);
			// Destruction itself happens in ChangeToAction(99).
			ChangeToAction(99);
		}
	}
	
	//set muzzle flare
	public virtual IEnumerator FuckYouUnity() {
		shootFlare.active=true;
		yield return new WaitForSeconds(0.03f);
		shootFlare.active=false;
	}
}
