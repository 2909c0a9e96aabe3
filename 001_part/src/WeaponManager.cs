using UnityEngine;


[System.Serializable]
public class WeaponManager : MonoBehaviour {

	/// <summary>
	/// Prefabs indexed by weapon slot.
	/// </summary>
	public GameObject[]	weaponPrefab;


	public virtual void Main() {
	}// function Main() class WeaponManager extends MonoBehaviour
}// class WeaponManager extends MonoBehaviour
