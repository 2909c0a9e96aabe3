/*
 * A pickup that gets a random type with a matching texture, pops upward and expires after lifeTime
 * seconds. When it touches a Player-tagged rigidbody, it reports its type and position to the
 * shared player and manager, then removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class Bonus : MonoBehaviour
{
	/// <summary>
	/// Being static, player and manager are set once for every pickup and must be assigned before
	/// any pickup is touched.
	/// </summary>
	public static Player player;
	public static GameManager manager;
	
	public Transform myTF;
	public Rigidbody myRB;
	
	public float lifeTime=10;
	
	public int myType;
	public Texture[] myTexture;
	
	
	public static Rigidbody tempRB;
	public virtual void Start (){
		// Range with int arguments excludes the maximum, so the type is always a valid index into
		// myTexture.
		myType=UnityEngine.Random.Range(0,myTexture.Length);
		GetComponent<Renderer>().material.mainTexture=myTexture[myType];
		Vector3 velocity=myRB.velocity;
		velocity.y=5;
		myRB.velocity=velocity;
	}

	public virtual void Update (){
		lifeTime=lifeTime-Time.deltaTime;
		if(lifeTime<0)
			Destroy(gameObject);
	}

	public virtual void OnCollisionEnter ( Collision collision  ){
		
		tempRB=collision.rigidbody;
		if(tempRB!=null && tempRB.tag=="Player"){
			player.EatBonus(myType);
			manager.CallBonusPat(myTF.position);
			GlobalData.Play2DSound(3);
			Destroy(gameObject);
		}
	}
}
