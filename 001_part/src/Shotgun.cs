/*
 * A piercing spread shot. One RaycastAll along the main fire direction hits every collider on
 * playerGunMask within maxDis, damaging Enemies with distance falloff and detonating CannonBalls.
 * Five randomly spread tracer lines and muzzle fire are then drawn and the recoil blend played. A
 * coroutine follows 0.3 seconds later with the reload animation and the shell ejection.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;


[System.Serializable]
public class Shotgun : Gun {

	
	public Transform[]	fireDirTF;
	
	public int	recoilAnim;
	public int	reloadAnim;
	
	
	public Shotgun()
	{
		recoilAnim=1 ;
		reloadAnim=2 ;
	}
	public override void FireLogic () {

		
		//用raycast,一次性找出击中的敌人,收到伤害
		gunRay.origin=firePosTF.position;
		gunRay.direction=firePosTF.position-fireDirTF[0].position;
		//射出子弹,得到多个raycasthit结果
		hits=Physics.RaycastAll(gunRay,maxDis,playerGunMask);
		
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
					// Damage and knockback both scale by (maxDis - distance) / maxDis. With maxDis
					// 20, a hit at 5 gets 0.75 of full power, and a hit at the range limit gets
					// nearly none.
					enemeySpt=(Enemy)hitTF.GetComponent(typeof(Enemy));
					//与距离的远近相关,最大20
					foo=(maxDis-gunLineLength)/maxDis;
					enemeySpt.StartCoroutine(enemeySpt.HitByGun(damage*Random.Range(mindamage,maxdamage)*foo,gunRay.direction*power*foo));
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
		
		//更加明显的火光
		for(i=0;i<5;i++)
		{
			// The tracers are only visual: each is jittered by spread and drawn at 80 to 100
			// percent of maxDis, independent of what was hit.
			manager.CallGunLine(firePosTF,tempVector3+Random.insideUnitSphere*spread,maxDis*Random.Range(0.8f,1f));
		}
		manager.CallGunFire(1,flarePosTF);
		player.BlendArmAnim(recoilAnim);
		
		StartCoroutine(fuckYouUnity());
	}

	/// <summary>
	/// The delay lets the recoil blend play before the reload blend and shell.
	/// </summary>
	public IEnumerator fuckYouUnity () {

		yield return new WaitForSeconds (0.3f);
		player.BlendArmAnim(reloadAnim);
		manager.CallGunShell(shellPosTF.position,shellPosTF.position-shellDirTF.position,1);
	}

	public override void Main (){
	}// function Main () class Shotgun extends Gun
}// class Shotgun extends Gun
