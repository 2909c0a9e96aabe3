/*
 * Base weapon component that subclasses extend by overriding FireLogic and the StartMore,
 * UpdateMore and OnEnableMore hooks. FireGun only requests a shot by setting needFire when the
 * cooldown allows it. LateUpdate then consumes that request once, spends ammo unless needammo is
 * off, runs FireLogic and plays the sound. The static manager, player, playerWeaponAnchor and
 * playerGunMask are shared by every gun and must be assigned before any gun fires. Saved state
 * lives in PlayerPrefs keys suffixed with myStandardData.index: LoadGunData reads it, UseGunData
 * applies upgrade levels, and OnDestroy writes the ammo back.
 */
using UnityEngine;

//玩家武器的脚本
public class Gun : MonoBehaviour {

	public static GameManager manager;
	public static Transform playerWeaponAnchor;
	public static Player player;

	public StandardWeaponData myStandardData;

	public Transform myTF;
	public Transform firePosTF;
	public Transform shellPosTF;
	public Transform shellDirTF;
	public Transform flarePosTF;

	public int extendPropType;
	//是否实施射击间隔机制
	public bool singleShot;
	//每次连射之间的限制
	public int shotBlock;
	public float shootSpeed;
	//冷却时间计算
	public float nextShoot;
	//射线碰撞距离
	public float maxDis = 5;
	public float damage = 5;
	//暴击率
	public float cirtRate;
	//为每枪设置的伤害随机数
	public float mindamage = 0.8f;
	public float maxdamage = 1.2f;
	//冲量
	public float power = 1;
	public float radius = 0.5f;
	//弹头偏差
	public float spread;
	//是否攻击
	public bool needFire;
	public float shakePower = 0.1f;
	//拥有
	public int have;
	//子弹
	public float ammo = 0;
	public float maxAmmo = 0;

	public int level1;
	public int level2;

	public static LayerMask playerGunMask;

	public bool needammo = true;


	public Ray gunRay;
	public float gunLineLength;
	public RaycastHit hit;
	public RaycastHit[] hits;
	public Transform hitTF;
	public Enemy enemeySpt;
	public EnemyBullet enemyButSpt;

	public AudioSource myAudio;

	public Texture noHaveIcon;
	public Texture hameIcon;
	public Texture selectIcon;

	public int i;
	public float foo;
	public Vector3 tempVector3;

	public void Start () {
		StartMore();
	}

	public virtual void StartMore(){}

	public void Update () {
		// The cooldown keeps counting below zero. Any value of 0 or less means the gun is ready.
		nextShoot -= Time.deltaTime;
		UpdateMore();
		// FireGun resets shotBlock to 2 on every call. If FireGun is called every frame, this
		// decrement never gets it to zero, so a singleShot gun needs a gap between calls before it
		// can fire again.
		if(singleShot)
			shotBlock--;
	}

	public virtual void UpdateMore(){}

	public void LateUpdate () {
		if(needFire){
			// The request is cleared before the ammo check, so a shot asked for with no ammo is
			// dropped rather than kept for later.
			needFire = false;
			if(!needammo){
				FireLogic();
				if(GlobalData.enableSound)
					myAudio.Play();
			}else if(ammo > 0){
				ammo -= 1;
				FireLogic();
				if(GlobalData.enableSound)
					myAudio.Play();
				manager.ChangeBulletText(ammo, maxAmmo);
			}
		}
	}

	public void OnEnable(){
		// Resetting the cooldown and the pending request means a re-enabled gun is ready at once
		// and does not fire a shot left over from before.
		nextShoot = 0;
		needFire = false;
		OnEnableMore();
	}

	public virtual void OnEnableMore(){}

	public void PointGun ( Vector3 dir ) {
		playerWeaponAnchor.forward = dir;
	}

	public virtual void FireGun(){
		//射击间隔机制
		if(singleShot){
			if( shotBlock <= 0 && nextShoot <= 0){
				nextShoot = shootSpeed;
				needFire = true;
				// The camera shake depends only on ammo, not on needammo.
				if(ammo > 0)
					manager.MainCameraWeaponShake(shakePower);
			}
		}else{
			if( nextShoot <= 0){
				nextShoot = shootSpeed;
				needFire = true;
				if(ammo > 0)
					manager.MainCameraWeaponShake(shakePower);
			}
		}
		shotBlock = 2;
	}

	public void EatBullet(){
		// Each pickup adds 20% of maxAmmo, capped at maxAmmo. For example, with maxAmmo 50 and
		// ammo 45, the sum is 55, which is capped to 50.
		ammo += maxAmmo * 0.2f;
		if(ammo > maxAmmo)
			ammo = maxAmmo;
		RefleshBulletCount();
	}
	public void RefleshBulletCount(){
		manager.ChangeBulletText(ammo, maxAmmo);
	}
	public void LoadGunData(){
		// PlayerPrefs.GetInt returns 0 for a missing key, so a gun with no save starts unowned,
		// empty and at level 0.
		have =    PlayerPrefs.GetInt("gunHave"   + myStandardData.index);
		ammo =    PlayerPrefs.GetInt("gunAmmo"   + myStandardData.index);
		maxAmmo = myStandardData.maxAmmo;
		level1 =  PlayerPrefs.GetInt("gunUpgrade1Level"   + myStandardData.index);
		level2 =  PlayerPrefs.GetInt("gunUpgrade2Level"   + myStandardData.index);
		UseGunData();
	}
	public void UseGunData(){
		// level1 and level2 index the upgrade tables, so they must stay within the lengths of
		// newFirstProp and newSecondProp.
		damage = myStandardData.newFirstProp[level1];
		// extendPropType picks the one stat that the second upgrade drives. Any value other than 0
		// to 3 leaves all four stats unchanged.
		if(extendPropType == 0)
			shootSpeed = myStandardData.newSecondProp[level2];
		else if(extendPropType == 1)
			cirtRate = myStandardData.newSecondProp[level2];
		else if(extendPropType == 2)
			radius = myStandardData.newSecondProp[level2];
		else if(extendPropType == 3)
			power = myStandardData.newSecondProp[level2];

		if(PlayerPrefs.GetInt("packageHave2") != 0)
			needammo = false;
	}
	public void SaveAmmo(){
		// Ammo is stored as an int, so any fractional ammo is truncated on save.
		PlayerPrefs.SetInt("gunAmmo"   + myStandardData.index, (int)ammo);
	}
	public virtual void FireLogic(){
	}
	public virtual void Main(){
	}
	public void OnDestroy(){
		SaveAmmo();
	}
}
