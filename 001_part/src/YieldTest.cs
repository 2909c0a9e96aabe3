/*
 * Start runs as a coroutine: it prints the time, waits half a second, then deactivates its own
 * game object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class YieldTest : MonoBehaviour {

	public virtual IEnumerator Start () {
		print("Starting " + Time.time);
		// start function waits for 0.5 seconds
		yield return new WaitForSeconds(.5f);
		
		gameObject.active=false;
	}

	/// <summary>
	/// Prints the time after waiting waitTime seconds when started as a coroutine.
	/// </summary>
	public virtual IEnumerator WaitAndPrint (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		print("WaitAndPrint " + Time.time);
	}

	public virtual void Main() {
	}

}// class YieldTest extends MonoBehaviour
