/*
 * A piercing rifle shot. One RaycastAll along the fire direction gives every Enemy within maxDis
 * full randomized damage and knockback along the ray, with no distance falloff, and detonates
 * every CannonBall. After the hits, one tracer, muzzle fire, the recoil blend and a shell are
 * shown.
 */
using UnityEngine;
using Boo.Lang;


[System.Serializable]

public class Sniper : Gun {

	public Transform[]	fireDirTF;

	public int	recoilAnim;
	
	public Sniper()
	{
		recoilAnim=1 ;
	}
	public override void FireLogic () {

		
		//用raycast,一次性找出击中的敌人,收到伤害
		gunRay.origin=firePosTF.position;
		gunRay.direction=firePosTF.position-fireDirTF[0].position;
		//射出子弹,得到多个raycasthit结果
		hits=Physics.RaycastAll(gunRay,maxDis,playerGunMask);
		
		// Every collider on the ray is processed, so one shot can hit several targets in a line.
		if (hits.Length>0) {
			for(i=0;i<hits.Length;i++)
			{
				//记下产生了多长的子弹线
				gunLineLength=Vector3.Distance(firePosTF.position,hits[i].point);
				//产生打击效果
				manager.CallGunHit(hits[i].point,gunRay.direction,15);
				hitTF=hits[i].transform;
				//如果对方有enemy脚本,则对它造成伤害
				if (hitTF.tag=="Enemy") {
					enemeySpt=(Enemy)hitTF.GetComponent(typeof(Enemy));
					enemeySpt.StartCoroutine(enemeySpt.HitByGun(damage*Random.Range(mindamage,maxdamage),gunRay.direction*power));
				}
				else if(hitTF.tag=="CannonBall"){
					enemyButSpt=(EnemyBullet)hitTF.GetComponent(typeof(EnemyBullet));
					enemyButSpt.Explo();
				}
			}
		}
		else {
			gunLineLength=maxDis;
		}
		
		
		tempVector3=(firePosTF.position-fireDirTF[0].position).normalized;
		

			// A single tracer jittered by spread, always drawn at full range.
			manager.CallGunLine(firePosTF,tempVector3+Random.insideUnitSphere*spread,maxDis);
		manager.CallGunFire(1,flarePosTF);
		player.BlendArmAnim(recoilAnim);
		// Shell variant 4 is ejected at once, with no reload delay.
		manager.CallGunShell(shellPosTF.position,shellPosTF.position-shellDirTF.position,4);
	}
	public override void Main() {
	}// function Main () class Sniper extends Gun
}// class Sniper extends Gun
