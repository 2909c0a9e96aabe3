using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class DirTest : MonoBehaviour {

	public Vector3 dir;

	public virtual void Update() {
		// Points the local x axis along dir each frame.
		this.transform.right=dir;
	}

	public virtual void Main() {
	}// function Main() class DirTest extends MonoBehaviour
}// class DirTest extends MonoBehaviour
