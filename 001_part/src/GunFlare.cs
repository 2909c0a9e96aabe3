/*
 * Component with an empty Update and no state or behaviour.
 */
using UnityEngine;

public class GunFlare : MonoBehaviour {

	public void Update () {
	}
}
