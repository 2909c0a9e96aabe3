/*
 * Moves an enemy projectile: Start launches it along its forward axis and calls Explo after life
 * seconds, unless a collision has already called it and destroyed the object. Update adds optional
 * acceleration, light flashes, player homing and smoke through the static manager and player,
 * which must be set before any bullet runs.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EnemyBullet : MonoBehaviour
{
	public static Player player;

	public static GameManager manager;

	public Rigidbody myBody;

	public Transform myTF;

	public bool useG;

	public Vector3 dirG;

	public bool isLigthBut;

	public int lightNum;

	public Transform lightPos;

	public float lightTime;

	public float damage;

	public float speed;

	public float power;

	public float life = 3f;

	public bool cluster;

	public float clustPower = 90f;

	public float torquePower = 10f;

	public bool explosive;

	public int explotype = -1;

	public bool haveSomke;

	public Transform smokePos;

	public Transform smokeDir;

	public static float foo;

	public static Vector3 tempVector3;

	public static Rigidbody tempRB;

	public virtual System.Collections.IEnumerator Start()
	{
		myBody.velocity = myTF.forward * speed;
		yield return new WaitForSeconds(life);
		Explo();
	}

	public virtual void Update()
	{
		if (useG)
		{
			myBody.velocity += dirG * Time.deltaTime;
		}
		if (isLigthBut)
		{
			lightTime -= Time.deltaTime;
			if (!(lightTime > 0f))
			{
				// Restarts the 0.1 s countdown between light flashes.
				lightTime = 0.1f;
				manager.CallButLight(lightNum, lightPos.position + new Vector3(0f, 0f, -0.1f));
			}
		}
		if (cluster)
		{
			// Player position in the bullet's local space; positive y means the player is above
			// the forward axis, so the bullet pitches up with a negative x rotation.
			tempVector3 = myTF.InverseTransformPoint(player.myTF.position);
			foo = tempVector3.y;
			if (!(foo <= 0f))
			{
				myTF.Rotate(new Vector3(-clustPower * Time.deltaTime, 0f, 0f));
			}
			else
			{
				myTF.Rotate(new Vector3(clustPower * Time.deltaTime, 0f, 0f));
			}
			myBody.velocity += Time.deltaTime * torquePower * myTF.forward;
		}
		if (haveSomke && Time.timeScale != 0f)
		{
			manager.CallEnemyMissileSmoke(smokePos.position, (smokePos.position - smokeDir.position) * 3f);
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		tempRB = collision.rigidbody;
		if (tempRB != null && tempRB.tag == "Player")
		{
			player.UnderAttack(damage, myTF.forward, power);
		}
		Explo();
	}

	public virtual void Explo()
	{
		// -1 means no explosion effect; the object is destroyed either way.
		if (explotype != -1)
		{
			manager.CallExplo(explotype, myTF.position, Vector3.zero);
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
