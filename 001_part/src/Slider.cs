/*
 * Holds one static PlayerControler reference, which every instance of this component shares.
 */
using UnityEngine;

[System.Serializable]
public class Slider : MonoBehaviour {
	public static PlayerControler playerControler;
}
