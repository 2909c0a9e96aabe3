/*
 * Implements a flying bomb enemy moved by rigidbody forces: while unarmed it hovers a little above
 * the player and pushes along its facing, a countdown arms it, and once armed it closes in and
 * explodes on touching the player. CheckAction gates the zones so the approach action runs only
 * when armed and the hover action only when unarmed. Dying from damage instead sets off an area
 * blast that hurts other enemies with distance falloff.
 */
using UnityEngine;

[System.Serializable]
public class FlyBomb : Enemy {
	public static LayerMask enemyMask;
	
	public static Collider[] exploEnemys;
	public static Enemy enemeySpt;
	
	
	public float range = 0.3f;
	public float power = 5;
	public Vector2 allowHeight = new Vector2(0.5f, 1f);
	public float turboForce = 100;
	
	public Renderer animRenderer;
	public bool readyToExplo;
	
	public override void StartMore() {
		turboForce*=GlobalData.enemySpeedModifer;
	}
	
	public override void DoAction() {
		switch (curAction) {
			case 0://up
				// Climbs while below the player and, inside zone 0, pushes toward the player in
				// the XY plane with twice the usual force.
				if (myTF.position.y<playerTF.position.y)
					myBody.AddForce(turboForce*Time.deltaTime*Vector3.up);
				
				if (facingLeft) playerDis=myTF.position.x-playerTF.position.x;
				else playerDis=playerTF.position.x-myTF.position.x;
				
				if (!IsInDistance(playerDis, aiDisArray[curAction])) LeaveCurAction();
				else {
					tempVector3=playerTF.position-myTF.position;
					tempVector3.z=0;
					
					myBody.AddForce(turboForce*Time.deltaTime*tempVector3.normalized*2);
				}
				break;
			case 1://ready for explo
				// When the countdown set in ChangeToAction ends, the texture offset shifts to 0.5
				// in x, the bomb moves to layer 17 and readyToExplo lets a collision with the
				// player detonate it.
				if (CheckNResetCD(0)) {
					Vector2 offset = animRenderer.material.mainTextureOffset;
					offset.x = 0.5f;
					animRenderer.material.mainTextureOffset = offset;
					readyToExplo=true;
					
					gameObject.layer=17;
					LeaveCurAction();
				}
				break;
			case 2:
				// Keeps the bomb between allowHeight.x and allowHeight.y above the player while
				// pushing along its facing direction.
				foo=myTF.position.y-playerTF.position.y;
				if (!IsInDistance(foo, allowHeight)) {
					if (foo<allowHeight.x) myBody.AddForce(turboForce*Time.deltaTime*Vector3.up);
					else myBody.AddForce(turboForce*Time.deltaTime*Vector3.down);
				}
				
				if (facingLeft) playerDis=myTF.position.x-playerTF.position.x;
				else playerDis=playerTF.position.x-myTF.position.x;
				
				if (!IsInDistance(playerDis, aiDisArray[curAction])) LeaveCurAction();
				else if (facingLeft) myBody.AddForce(turboForce*Time.deltaTime*Vector3.left);
				else myBody.AddForce(turboForce*Time.deltaTime*Vector3.right);
				break;
			case 3:
				RotateBody();
				LeaveCurAction();
				break;
			case 99:
				
				break;
		}
	}
	
	public override void ChangeToAction(int actionIndex) {
		switch (actionIndex) {
			case 1: //1 sec before explo
				coolDown[0]=coolDownTime[0]/GlobalData.enemySpeedModifer;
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
			
			manager.CallExplo(5, myTF.position+new Vector3(0,0,-0.2f), Vector3.zero);
			
			exploEnemys=Physics.OverlapSphere(myTF.position, range, enemyMask);
			
			//damage enemy
			if (exploEnemys.Length>0) {
				
				for (i=0; i<exploEnemys.Length; ++i) {
					
					if (exploEnemys[i].tag=="Enemy") {
						enemeySpt=exploEnemys[i].GetComponent<Enemy>();
						// Damage falls off linearly: with range 0.3, a collider whose closest
						// point is 0.15 away takes half of rangeDamage[0] times
						// enemyAttackModifer, and at range or beyond it takes nothing.
						foo=1-(Vector3.Distance(exploEnemys[i].ClosestPointOnBounds(myTF.position), myTF.position)/range);//cal dis
					
						if (foo > 0) enemeySpt.StartCoroutine(enemeySpt.HitByGun(foo*rangeDamage[0]*GlobalData.enemyAttackModifer, (enemeySpt.myTF.position-myTF.position)*power));
					}
				}
			}
			
			manager.MainCameraShake(shakePower);
			Destroy(gameObject);
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision) {
		if (readyToExplo && collision.transform.tag=="Player" && imAlive) {
			imAlive = false;
			// Contact detonation hits the player with the bomb's velocity as direction and zero
			// push power, and pays no money since OneDown is not called.
			player.UnderAttack(rangeDamage[0], myBody.velocity, 0);
			
			manager.CallExplo(5, myTF.position+new Vector3(0,0,-0.2f), Vector3.zero);
			
			manager.MainCameraShake(shakePower);
			Destroy(gameObject);
		}
	}
	
	public override bool CheckAction(int actionIndex) {
		tempBol = true;
		switch (actionIndex) {
			case 0: tempBol = readyToExplo; break;
			case 2: tempBol = !readyToExplo; break;
		}
		
		return tempBol;
	}
}
