/*
 * Straight-flying player projectile. Start launches it forward at flySpeed, and it is destroyed
 * after fuel seconds or on its first processed collision. An Enemy-tagged hit takes damage and
 * knockback along the flight direction, and the manager is asked for a hit effect at the first
 * contact point. attacks limits how many collisions are handled before the deferred Destroy takes
 * effect.
 */
using UnityEngine;

//子弹的共通控制
public class PlayerBullet : MonoBehaviour {
	public static GameManager manager;
	public Rigidbody myRB;
	public Transform myTF;

	public float flySpeed;
	public float damage;
	public float power;
	public float fuel = 3;
	public int attacks = 1;

	public static Transform tempTF;
	public static Enemy tempEnemeySpt;

	public void Start () {
		myRB.velocity = myTF.forward * flySpeed;
	}

	public void Update () {
		fuel -= Time.deltaTime;
		if(fuel <= 0){
			Destroy(gameObject);
		}
	}
	public void OnCollisionEnter (Collision collision) {
		if(attacks>0){
			attacks--;
				tempTF = collision.transform;
				if(tempTF.tag == "Enemy"){
					tempEnemeySpt = tempTF.GetComponent<Enemy>();
					// The component is checked because a transform tagged Enemy may have no Enemy
					// component.
					if(tempEnemeySpt)
						tempEnemeySpt.StartCoroutine(tempEnemeySpt.HitByGun(damage, myTF.forward * power));
				}
			manager.CallGunHit(collision.contacts[0].point, 3);
			Destroy(gameObject);
		}
	}
}
