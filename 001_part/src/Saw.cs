/*
 * Melee saw. Each frame the blade spin eases back toward idle speed, and each FireLogic call jumps
 * it to full speed. It then damages every Enemy and detonates every CannonBall whose collider
 * overlaps a sphere around the blade center. Any overlap also shows a spark at one random spark
 * point, and every call plays the recoil blend.
 */
using UnityEngine;


[System.Serializable]
public class Saw : Gun {

	public Transform	bladeCenter;
	public   float bladeRadius =0.15f;
	public AnimationState	bladeRotateAnim ;
	public string	bladeRotadeName;
	public float	bladeRatateSpeed = 0.25f;

	public Collider[]	sawEnemys; 		//电锯攻击到的敌人集合

	public Transform[]	sparkPos;
	
	public int	recoilAnim = 4;

	public override void StartMore( )
	{
		bladeRotateAnim =bladeCenter.animation[bladeRotadeName];
	}
	public override void UpdateMore ()
	{
		// Moves about three times deltaTime of the gap per frame; from 1, the speed falls smoothly
		// back to 0.25 between hits.
		bladeRatateSpeed=Mathf.Lerp(bladeRatateSpeed,0.25f,Time.deltaTime*3);
		bladeRotateAnim.speed=bladeRatateSpeed;
	}
	public override void FireLogic () {

		//增加转动速度
		bladeRatateSpeed =1;

		//计算有哪些碰撞体在电锯球范围内
		sawEnemys=Physics.OverlapSphere(bladeCenter.position,bladeRadius,playerGunMask);
		
		if (sawEnemys.Length>0) {
			//让每一个敌人都收到伤害
			for(i=0;i<sawEnemys.Length;i++){
				if(sawEnemys[i].tag=="Enemy"){
					enemeySpt=(Enemy)sawEnemys[i].GetComponent(typeof(Enemy));
					if (GlobalData.playerFacingLeft) {
					tempVector3=-Vector3.right+Vector3.up;	
					}
					else {
					tempVector3=Vector3.right+Vector3.up;	
					
					}
					// Knockback points diagonally up and away from the side the player faces,
					// scaled by the enemy's body mass, so heavier bodies get a push in proportion.
					tempVector3*=enemeySpt.myBody.mass;

                    if (cirtRate < Random.Range(0.0f, 1.0f))
                        enemeySpt.StartCoroutine(enemeySpt.HitByGun(damage * Random.Range(mindamage, maxdamage), tempVector3));
                    else
                        enemeySpt.StartCoroutine(enemeySpt.HitByGun(damage * Random.Range(mindamage, maxdamage) * 2, tempVector3));
				}
				else if(sawEnemys[i].tag=="CannonBall"){
					enemyButSpt=(EnemyBullet)sawEnemys[i].GetComponent(typeof(EnemyBullet));
					enemyButSpt.Explo();
				}
			}

			// The integer Range excludes its maximum, so this is a valid index whenever sparkPos
			// is not empty.
			i=Random.Range(0,sparkPos.Length);
			//产生火花效果
			manager.CallSawSpark(sparkPos[i]);
		}
		
		player.BlendArmAnim(recoilAnim);
	}
	public override void Main(){
	}// function Main() class Saw extends Gun

}// class Saw extends Gun
