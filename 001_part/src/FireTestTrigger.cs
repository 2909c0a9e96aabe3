using UnityEngine;

[System.Serializable]
public class FireTestTrigger : MonoBehaviour {


	/// <summary>
	/// Holds no behaviour.
	/// </summary>
	public virtual void Main() {
	}// function Main() class FireTestTrigger extends MonoBehaviour
}// class FireTestTrigger extends MonoBehaviour
