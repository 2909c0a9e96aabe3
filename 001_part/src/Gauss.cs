/*
 * Fires the Gauss weapon as a piercing hitscan shot. One ray is cast from the fire point, pointing
 * away from the first direction marker. Every collider it crosses within maxDis is handled, not
 * just the first one. The manager is then asked to draw the beam and muzzle effects, and the
 * player plays the recoil arm animation.
 */
using UnityEngine;

public class Gauss : Gun {

	public Transform[] fireDirTF;
	public int recoilAnim = 8;

	public override void FireLogic(){
		gunRay.origin = firePosTF.position;
		// The direction runs from fireDirTF[0] toward firePosTF, so the marker must sit behind the
		// muzzle.
		gunRay.direction = firePosTF.position - fireDirTF[0].position;
		hits = Physics.RaycastAll (gunRay, maxDis, playerGunMask);
		if(hits.Length>0){
			for(i=0;i<hits.Length;i++){
				// RaycastAll does not sort its hits, so gunLineLength ends up as the distance to
				// whichever hit comes last in the array.
				gunLineLength = (Vector3.Distance(firePosTF.position, hits[i].point));
				manager.CallGunHit(hits[i].point, gunRay.direction, 15);
				hitTF = hits[i].transform;
				if(hitTF.tag == "Enemy"){
					enemeySpt = hitTF.GetComponent<Enemy>();
					// The damage roll is damage times a random factor between mindamage and
					// maxdamage. For example, 5 × 0.8 to 1.2 gives 4 to 6.
					enemeySpt.StartCoroutine(enemeySpt.HitByGun(damage*Random.Range(mindamage, maxdamage), gunRay.direction * power));
				}else if(hitTF.tag == "CannonBall"){
					enemyButSpt = hitTF.GetComponent<EnemyBullet>();
					enemyButSpt.Explo();
				}
			}
		}else{
			gunLineLength = maxDis;
		}
		//设置dir的偏离角
		tempVector3 = (firePosTF.position - fireDirTF[0].position).normalized;
		// Spread only tilts the drawn beam. The damaging ray cast above has no spread.
		manager.CallGaussLine( firePosTF, tempVector3 + Random.insideUnitSphere * spread, maxDis);
		manager.CallGunFire(3, flarePosTF);
		player.BlendArmAnim(recoilAnim);
	}
}
