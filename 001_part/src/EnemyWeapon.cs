/*
 * Holds static GameManager and player Transform references, which every instance of this component
 * shares.
 */
using UnityEngine;

[System.Serializable]
public class EnemyWeapon : MonoBehaviour {
	public static GameManager manager;
	public static Transform playerTF;
}
