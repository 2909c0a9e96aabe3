/*
 * Fires homing missiles after a lock-on. Each FireGun call, once nextShoot has cooled to zero,
 * casts a short ray of length lockDis from the muzzle to acquire an Enemy or CannonBall as
 * targetTag. While the target stays within lockAngle of the aim direction, curLockTime counts
 * down, and at zero a missile is launched at the target, ammo is spent and the lock is dropped.
 * The manager is asked to draw a lock marker that shrinks as the countdown runs out.
 */
using UnityEngine;

[System.Serializable]
public class MissileLauncher : Gun {

	public Transform	fireDirTF;
	public float	lockTime;
	public float	curLockTime;
	public bool	haveLockTarget;
	public float	lockDis;
	public float	lockAngle;
	
	//激光标签
	public Transform	targetTag;
	public float	targetTagSizeMax;
	public float	targetTagSizeMin;
	
	public int	recoilAnim;
	
	public MissileLauncher()
	{
		lockDis =2;
		lockAngle =30;
		targetTagSizeMax=0.5f;
		targetTagSizeMin=0.2f;
		recoilAnim =3;
	}
	public override void OnEnableMore( )
	{
		curLockTime = lockTime;
	}

	public override void  FireGun ()
	{

		//如果没有开火冷却好,返回
		if(nextShoot>0)
		return;
		
		//如果不具备锁定目标,判断在锁定距离下是否能打到敌人
		if(!haveLockTarget){
			gunRay.origin=firePosTF.position;
			
			gunRay.direction=firePosTF.position-fireDirTF.position;
			//检测到开火方向是否能打到敌人
			if (Physics.Raycast(gunRay,out hit,lockDis,playerGunMask)) {
				hitTF=hit.transform;
				//打到了,那么则具备了一个锁定目标
				if (hitTF.tag=="Enemy" || hitTF.tag=="CannonBall") {
					haveLockTarget=true;
					targetTag=hitTF;
					// Every new lock restarts the full countdown.
					curLockTime=lockTime;
				}
			}
		}
		//如果具备锁定目标,那么判断锁定目标与枪口的连线垂直方向夹角是否超过一定范围
		else if(!targetTag){
			// The locked object no longer exists, so the lock is released.
			haveLockTarget=false;
		}
		else {
			tempVector3=targetTag.position-firePosTF.position;
			// The angle is measured in the XY plane only.
			tempVector3.z=0;
			// Aiming more than lockAngle degrees off the target loses the lock, and the countdown
			// resumes only after a fresh ray acquires a target.
			if (Vector3.Angle(tempVector3,firePosTF.position-fireDirTF.position)>lockAngle) {
				haveLockTarget=false;
			}
			else {
				//如果不超过,那么减少锁定时间,知道锁定时间成功,计算开火!
				curLockTime-=Time.deltaTime;
				// The marker size below runs from max down to min. With lockTime 1 and 0.5 left,
				// it is 0.2 + 0.3 × 0.5 = 0.35.
				if (curLockTime<=0) {
					nextShoot=shootSpeed;
					haveLockTarget=false;
					if (ammo>0) {
						if (needammo) {
							ammo-=1;
						}
					manager.ChangeBulletText(ammo,maxAmmo);
					if (GlobalData.enableSound) {
						myAudio. Play();
					}
					FireLogic();
						if (ammo>0) {
							manager.MainCameraWeaponShake(shakePower);
						}
					}
				}
				//显示标签
				manager.callMissileTag(targetTag,targetTagSizeMin+(targetTagSizeMax-targetTagSizeMin)*curLockTime/lockTime);
			}
		}
	}
	public override  void FireLogic () {

		//每发子弹的计算方法,包括伤害,子弹运动方向和初始位置等
		manager.GenMissile(firePosTF,firePosTF.position-fireDirTF.position,damage,targetTag,radius);
		manager.CallGunFire(4,flarePosTF);
		player.BlendArmAnim(recoilAnim);
	}

	public override void Main (){
	}// function Main() class MissileLauncher extends Gun
}// class MissileLauncher extends Gun
