/*
 * Fires one instant ray per shot. The ray runs from the muzzle directly away from laserDir and
 * stops at the first collider on playerGunMask within maxDis. An Enemy there takes damage and a
 * CannonBall is detonated, then the manager draws a beam that ends at the hit point or at maxDis.
 */
using UnityEngine;


[System.Serializable]

public class Laser : Gun {

	public Transform laserDir;

	
	public override  void FireLogic () {

		//每发子弹的计算方法,包括伤害,子弹运动方向和初始位置等
		gunRay.origin=firePosTF.position;
		
		gunRay.direction=firePosTF.position-laserDir.position;
		if (Physics.Raycast(gunRay,out hit,maxDis,playerGunMask)) {
			//记下产生了多长的子弹线
			gunLineLength=Vector3.Distance(firePosTF.position,hit.point);
			manager.CallGunHit(hit.point,gunRay.direction,10);
			hitTF=hit.transform;
			if (hitTF.tag=="Enemy") {
				enemeySpt=(Enemy)hitTF.GetComponent(typeof(Enemy));
				// The normal branch needs cirtRate below a roll in 0..1, so damage is doubled with
				// a chance of about cirtRate; for example, 0.2 doubles roughly one shot in five.
				if (cirtRate<Random.Range(0.0f,1.0f)) {
					enemeySpt.StartCoroutine(enemeySpt.HitByGun(damage*Random.Range(mindamage,maxdamage),tempVector3));
				}
				else {
					enemeySpt.StartCoroutine(enemeySpt.HitByGun(damage*Random.Range(mindamage,maxdamage)*2,tempVector3));
				}
			}
			else if(hitTF.tag=="CannonBall"){
				enemyButSpt=(EnemyBullet)hitTF.GetComponent(typeof(EnemyBullet));
				enemyButSpt.Explo();
			}
		}
		else {
			// On a miss the beam is drawn at full range.
			gunLineLength=maxDis;
		}
		manager.CallGunFire(5,flarePosTF);
		manager.CallLaserLine(firePosTF,gunRay.direction,gunLineLength);
		
	}

	public override void Main () {
	}// function Main() class Laser extends Gun
}// class Laser extends Gun
