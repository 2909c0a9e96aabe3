using UnityEngine;
using Boo.Lang;


[System.Serializable]

public class TestRigidbody : MonoBehaviour {

	public virtual void Update() {
		Vector3 position=transform.position;
		// Moves one unit per second along x.
		position.x +=Time.deltaTime;
		transform.position=position;
	}

	public virtual void Main() {
	}// function Main() class TestRigidbody extends MonoBehaviour
}// class TestRigidbody extends MonoBehaviour
