/*
 * Homing missile. Start launches it along its forward axis at flySpeed. Each Update burns fuel,
 * emits smoke, pitches toward attackTarget about the local X axis only, and pushes forward with
 * turboSpeed. It explodes when fuel runs out or on its first collision. Explo deals
 * distance-scaled damage to enemies in a sphere, detonates cannon balls, spawns the blast effect
 * and destroys the missile. The static i, foo and tempVector3 are scratch values shared by all
 * missiles.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	public static GameManager manager;
	public Rigidbody myRB;
	public Transform myTF;

	public Transform rearSmokeTF;
	public Transform frontExploTF;

	public Transform attackTarget;

	public float homingSpeed = 720;
	public float flySpeed;
	public float turboSpeed;
	public float damage;
	public float range = 0.3f;
	public float power;
	public float fuel = 2;
	public int attacks = 1;

	public static LayerMask enemyMask;

	public Collider[] exploEnemys;

	public Enemy enemeySpt;
	public EnemyBullet enemyButSpt;
	public static int i;
	public static float foo;
	public static Vector3 tempVector3;

	public void Start () {
		myRB.velocity = myTF.forward * flySpeed;
	}

	public void Update () {
		fuel -= Time.deltaTime;
		// Destroy takes effect at the end of the frame, so the rest of this Update still runs
		// after the explosion.
		if(fuel <= 0)
			Explo();
		if(Time.timeScale!=0)
			manager.callMissileSmoke(rearSmokeTF);
		if(attackTarget){
			tempVector3 = myTF.InverseTransformPoint(attackTarget.position);
			// The target's height in the missile's own space decides the turn. If the target is
			// above, a negative X rotation pitches the nose up; otherwise the missile pitches
			// down. At 720 degrees per second the turn is about 12 degrees per frame at 60 fps.
			foo = tempVector3.y;
			if( foo > 0){
				myTF.Rotate(new Vector3(-homingSpeed * Time.deltaTime, 0, 0));
			}else{
				myTF.Rotate(new Vector3(homingSpeed * Time.deltaTime, 0, 0));
			}
		}
		myRB.AddForce(turboSpeed * myTF.forward);
	}

	public void Explo(){
		exploEnemys = Physics.OverlapSphere(frontExploTF.position, range, enemyMask);
		if(exploEnemys.Length > 0){
			for( i = 0; i < exploEnemys.Length; i++){
				if(exploEnemys[i].tag == "Enemy"){
					enemeySpt = exploEnemys[i].GetComponent<Enemy>();
					// Damage falls off linearly from the target's nearest bounds point. With range
					// 0.3, a point 0.15 away gives 1 - 0.5 = 0.5, which is half damage.
					foo = 1 - Vector3.Distance(exploEnemys[i].ClosestPointOnBounds(frontExploTF.position), frontExploTF.position) / range;
				//foo == 0 其实在边上 但是由于下面的计算返回的是负值，所以这里直接判定为0
					if(foo > 0){
						// Knockback is the unnormalised offset from the blast to the enemy times
						// power, so a farther enemy is pushed harder.
						enemeySpt.StartCoroutine(enemeySpt.HitByGun(foo*damage, (enemeySpt.myTF.position-frontExploTF.position)*power));
					}
				}else if(exploEnemys[i].tag == "CannonBall"){
					enemyButSpt = exploEnemys[i].GetComponent<EnemyBullet>();
					enemyButSpt.Explo();
				}
			}
		}
		manager.CallExplo(2, frontExploTF.position + new Vector3(0,0,-0.5f), Vector3.zero);
		Destroy(gameObject);
	}
	public void OnCollisionEnter (Collision collision) {
		// attacks limits how many collisions can trigger an explosion.
		if(attacks>0){
			attacks--;
			Explo();
		}
	}
}
