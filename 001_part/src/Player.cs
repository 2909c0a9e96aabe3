/*
 * Player character that drives the animation, health, shield and weapon state called by
 * PlayerControler, the guns and the manager. Start loads every gun's saved data, caches the
 * animation states, and freezes the aiming clips at speed 0. From then on those clips are scrubbed
 * by setting their time from AimAnimRate instead of playing. Update recharges the shield after a
 * delay, eases the aim back to mid-pose unless HoldWeapon ran this frame, and scrubs the jump clip
 * from the vertical velocity. Damage drains the shield before HP, and death disables this
 * component and hands control to the manager's LoseLogic.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

	public PlayerControler playerControler;
	public GameManager manager;

	public bool facingLeft = true;

	public Transform myTF;
	public Rigidbody myRB;
	public Transform myGunAnchor;
	public Transform myLegPart;
	public Transform myBodyPart;
	public Transform myArmPart;
	public JumpChecker jumpChecker;

	public bool isGod;

	//动画组件
	public Animation myLegAnims;
	public Animation myArmAnims;
	//腿的动画状态
	public AnimationState myLegAnimIdle;
	public AnimationState myLegAnimWalk;
	public AnimationState myLegAnimJump;
	public AnimationState myLegAnimDead;

	public AnimationState myBodyAnimAiming;

	public AnimationState[] myArmAnimAiming;
	public Vector2[] myArmAnimAimingVauleZone;

	public AnimationState[] myArmAnimSpc;
	//动画名
	public string myLegAnimIdleName;
	public string myLegAnimWalkName;
	public string myLegAnimJumpName;
	public string myLegAnimDeadName;

	public string myBodyAnimAimingName;
	public string[] myArmAnimAimingName;

	public string[] myArmAnimSpcName;
	public int[] myArmAnimSpcLayer;
	public bool[] myArmAnimSpsIsNotAddition;

	public float AimAnimRate;

	//状态枚举
	public bool isWalking;
	public bool isJumping;
	public bool isholding;
	public bool isDead;

	//更换材质动画
	public Renderer myArmRendererFront;
	public Renderer myArmRendererBack;
	public Vector2[] myArmMatOffsetWithGun;
	//枪组件
	public GameObject[] gunGO;
	public Gun[] gunSpt;
	public int curGunIndex;

	//状态控制组件
	public StandardWeaponData myStandardData;
	public PlayerStat playerStat;
	//玩家属性值
	public int HPlevel;
	public int shieldLecel;
	public float maxHP = 100;
	public float HP = 100;
	public float HPRec = 20;
	public float maxShield = 100;
	public float shield = 100;
	public float shieldRecDelay;
	public float MaxshieldRecDelay = 3;
	public float shieldRecSpeed = 20;
	public float maxJumpEnergy = 3;
	public float jumpEnergy = 3;
	public float speed = 2;
	public float damageRed;
	public float curWalkingSpeed = 1;

	//被攻击颜色临时改变常量
	public Renderer[] myRenderer;
	public Color normalColor;
	public Color shieldInjuryColor;
	public Color healthInjuryColor;

	public float cantMoveDurtion;
	//一次性变量
	public Transform tempTF;
	//普通变量
	public float foo;
	public int i;

	public void Start () {
		for (i=0; i<gunSpt.Length ; i++){
			gunSpt[i].LoadGunData();
		}
		myLegAnims = myLegPart.animation;
		myArmAnims = myArmPart.animation;
		myLegAnimIdle = myLegPart.animation[myLegAnimIdleName];
		myLegAnimWalk = myLegPart.animation[myLegAnimWalkName];
		myLegAnimJump = myLegPart.animation[myLegAnimJumpName];
		myLegAnimDead = myLegPart.animation[myLegAnimDeadName];
		myBodyAnimAiming = myBodyPart.animation[myBodyAnimAimingName];

		// The layer and additive-flag arrays are read with the same index as the names, so they
		// must be at least as long as myArmAnimSpcName.
		myArmAnimSpc = new AnimationState[myArmAnimSpcName.Length];
		for(i=0; i<myArmAnimSpcName.Length; i++){
			myArmAnimSpc[i] = myArmPart.animation[myArmAnimSpcName[i]];
			myArmAnimSpc[i].layer = myArmAnimSpcLayer[i];

			if(!myArmAnimSpsIsNotAddition[i])
				myArmAnimSpc[i].blendMode = AnimationBlendMode.Additive;
		}

		// Speed 0 stops the aiming clips from advancing by themselves. Only the time values
		// written by Update, HoldWeapon and UseThisGun move them.
		myBodyAnimAiming.speed = 0;
		myArmAnimAiming = new AnimationState[myArmAnimAimingName.Length];
		for(i=0; i<myArmAnimAimingName.Length; i++){
			myArmAnimAiming[i] = myArmPart.animation[myArmAnimAimingName[i]];
			myArmAnimAiming[i].speed = 0;
		}
		AimAnimRate = 0.5f;
		GlobalData.playerFacingLeft = facingLeft;
		//检查热爱回复道具
		if(PlayerPrefs.GetInt("packageHave2") != 0){
			// The same pref also turns off ammo use in Gun.UseGunData.
			MaxshieldRecDelay = 0.33f;
			speed *= 1.5f;
		}
	}

	public void Update () {
		//护盾充能
		if(shieldRecDelay <= 0){
			// At 20 per second, an empty shield of 100 refills in 5 seconds once the delay has run
			// out. The GUI is refreshed every frame here, even when the shield is already full.
			shield += shieldRecSpeed * Time.deltaTime;
			if(shield > maxShield)
				shield = maxShield;
			playerStat.ReNewGUI();
		}else{
			shieldRecDelay -= Time.deltaTime;
		}
		//不清楚为什么timescale归零时动画变速会永久失效，用这个临时处理
		if(!isholding){
			AimAnimRate = Mathf.Lerp(AimAnimRate, 0.50f, Time.deltaTime * 10);
			myBodyAnimAiming.time = myBodyAnimAiming.length * AimAnimRate;
			myArmAnimAiming[curGunIndex].time = myArmAnimAiming[curGunIndex].length * AimAnimRate;
		}else{
			isholding = false;
		}
		if(isJumping){
			// Vertical speed maps to a point in the jump clip. Rising at 6 gives 0.2, standing
			// still gives 0.5, and falling at 6 gives 0.8. The clamp keeps the time inside the
			// clip.
			foo = myRB.velocity.y / -20 + 0.5f;
			if(foo < 0.02f)
				foo = 0.02f;
			else if(foo > 0.98f)
				foo = 0.98f;
			myLegAnimJump.time = myLegAnimJump.length * foo;
		}
	}

	public void BlendArmAnim(int animIndex){
		// Stopping the clip first makes Blend restart it from the beginning at full weight with no
		// fade, even if it was already playing.
		myArmAnims.Stop(myArmAnimSpcName[animIndex]);
		myArmAnims.Blend(myArmAnimSpcName[animIndex], 1, 0);
	}

	public void CFArmAnim(int animIndex){
		if(!isDead)
			myArmAnims.CrossFade(myArmAnimSpcName[animIndex]);
	}
	public void PlayArmAnim(int animIndex){
		if(!isDead)
			myArmAnims.Play(myArmAnimSpcName[animIndex]);
	}
	public void TurnAround(){
		//使用以下方法蹭热点，其他物体都建立在玩家的leg部件上，所以这样调整并不影响到一个物体，更加方便
		Vector3 tempScale = myLegPart.localScale;
		tempScale.x = myLegPart.localScale.x * -1;
		myLegPart.localScale = tempScale;
		facingLeft = !facingLeft;
		GlobalData.playerFacingLeft = facingLeft;
	}
	public void ChangeWalkingSpeed(float speed){
		// The walk clip speed is written only when the value changes.
		if(speed != curWalkingSpeed){
			myLegAnimWalk.speed = speed;
			curWalkingSpeed = speed;
		}
	}
	public void IsWalking(bool walking){
		if(!isDead){
			// No crossfade happens while jumping. The walking state is still recorded so that
			// IJump can choose walk or idle on landing.
			if(!isJumping && isWalking != walking){
				if(walking)
					myLegAnims.CrossFade(myLegAnimWalkName);
				else
					myLegAnims.CrossFade(myLegAnimIdleName);
			}
			isWalking = walking;
		}
	}
	public void UnderAttack(float damage, Vector3 dir, float power){
		if(isGod)
			return;
		damage *= GlobalData.enemyAttackModifer;
		// Any hit, even one fully absorbed by the shield, restarts the delay before the shield
		// recharges.
		shieldRecDelay = MaxshieldRecDelay;
		myRB.velocity += dir.normalized * power;
		// While any shield remains, it absorbs the whole hit and the excess is lost. For example,
		// shield 5 against 20 damage leaves shield at 0 and HP untouched, and the next hit goes to
		// HP.
		if(shield <= 0){
			HP -= damage;
			StartCoroutine(ChangeColor(healthInjuryColor, 0.1f));
			if(HP <= 0)
				PlayerDied();
		}else{
			shield -= damage;
			StartCoroutine(ChangeColor(shieldInjuryColor, 0.1f));
			if(shield < 0)
				shield = 0;
		}
		playerStat.ReNewGUI();
	}
	public void PlayerInti(){
		// Player upgrades are read from the keys that Gun uses for index 0.
		HPlevel = PlayerPrefs.GetInt("gunUpgrade1Level0");
		shieldLecel = PlayerPrefs.GetInt("gunUpgrade2Level0");
		maxHP = myStandardData.newFirstProp[HPlevel];
		maxShield = myStandardData.newSecondProp[shieldLecel];
		HP = maxHP;
		shield = maxShield;
		jumpEnergy = maxJumpEnergy;
		shieldRecDelay = 0;
		playerStat.ReNewGUI();
	}
	public void PlayerDied(){
		// Disabling the component stops Update, so shield regen and aim easing stop. It also makes
		// ChangeColor do nothing after death.
		enabled = false;
		myLegAnims.CrossFade(myLegAnimDeadName);
		isDead = true;
		manager.StartCoroutine(manager.LoseLogic());
	}

	public IEnumerator ChangeColor(Color _color, float durtime){
		if(enabled){
		//全体颜色
			for( i=0; i<myRenderer.Length; i++){
				myRenderer[i].material.color = _color;
			}
			// A duration of 0 makes the colour permanent by storing it as the new normal colour.
			// Any other duration flashes the colour and then restores normalColor.
			if(durtime == 0)
				normalColor = _color;
			else{
				yield return new WaitForSeconds(durtime);
		//全体颜色恢复
				for( i=0; i<myRenderer.Length; i++){
					myRenderer[i].material.color = normalColor;
				}
			}
		}
	}

	public void CapMoveSpeed(float amount, float time){
		playerControler.CapMoveSpeed(amount, time);
	}

	public void KickBtEnemy(Collision collision){
		tempTF = collision.transform;
		if(tempTF.tag == "Enemy"){
				// The push is away from the enemy in the XY plane with strength 3, then the total
				// speed is capped at 2. Starting from rest, 3 is cut to 2. This runs on both enter
				// and stay, so continued contact keeps pushing.
				myRB.velocity += new Vector3(myTF.position.x - tempTF.position.x, myTF.position.y - tempTF.position.y).normalized * 3;
				if(myRB.velocity.magnitude > 2)
					myRB.velocity = myRB.velocity.normalized * 2;
		}
	}
	public void OnCollisionEnter(Collision collision) {
		KickBtEnemy(collision);
	}
	public void OnCollisionStay(Collision collision) {
		KickBtEnemy(collision);
	}

	public void DontUseCurGun(){
		// Both indices are deactivated in case PlayerControler's curGun and curGunIndex have
		// diverged.
		gunGO[playerControler.curGun].SetActiveRecursively(false);
		gunGO[curGunIndex].SetActiveRecursively(false);
	}
	public void UseThisGun(int index){
		// Both indices are set together so that HoldWeapon, which reads one for the aim range and
		// the other for the arm clip, stays consistent.
		curGunIndex = index;
		playerControler.curGun = index;
		gunGO[index].SetActiveRecursively(true);
		myArmPart.animation.Play(myArmAnimAimingName[index]);
		myArmAnimAiming[index].time = myArmAnimAiming[index].length * AimAnimRate;
		// Sample applies the new clip's pose immediately, before the next animation update.
		myArmPart.animation.Sample();
		myArmRendererFront.material.mainTextureOffset = myArmMatOffsetWithGun[index];
		myArmRendererBack.material.mainTextureOffset = myArmMatOffsetWithGun[index];
		gunSpt[index].RefleshBulletCount();
	}

	public void HoldWeapon(){
		// Each gun's Vector2 holds the allowed aim range, with x as the minimum and y as the
		// maximum.
		if(AimAnimRate < myArmAnimAimingVauleZone[playerControler.curGun].x)
			AimAnimRate = myArmAnimAimingVauleZone[playerControler.curGun].x;
		else if(AimAnimRate > myArmAnimAimingVauleZone[playerControler.curGun].y)
			AimAnimRate = myArmAnimAimingVauleZone[playerControler.curGun].y;
		myBodyAnimAiming.time = myBodyAnimAiming.length * AimAnimRate;
		myArmAnimAiming[curGunIndex].time = myArmAnimAiming[curGunIndex].length * AimAnimRate;
		isholding = true;
	}
	public void IJump(bool jump){
		if(!isDead){
			if(!isJumping && jump == true){
				// Taking off crossfades to the jump clip over 0.2 seconds. Landing returns to walk
				// or idle depending on the recorded walking state.
				myLegAnims.CrossFade(myLegAnimJumpName, 0.2f);
			}else if(isJumping == true && jump == false){
				if(isWalking)
					myLegAnims.CrossFade(myLegAnimWalkName);
				else
					myLegAnims.CrossFade(myLegAnimIdleName);
			}
			isJumping = jump;
		}
	}

	public void EatBonus(int type){
		switch(type){
			case 0:
				manager.PlayerEatMoney(false);
				break;
			case 1:
				manager.PlayerEatMoney(true);
				break;
			case 2:
				gunSpt[curGunIndex].EatBullet();
				break;
			case 3:
				// Healing applies only while alive and restores 30% of maxHP, capped. For example,
				// HP 80 of 100 becomes 110, which is capped to 100.
				if(HP > 0){
					HP += maxHP * 0.30f;
					if(HP > maxHP)
						HP = maxHP;
					playerStat.ReNewGUI();
				}
				break;
			case 4:
				shield = maxShield;
				playerStat.ReNewGUI();
				break;
		}
	}
}
