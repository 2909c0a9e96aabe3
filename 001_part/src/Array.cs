using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class Array : MonoBehaviour {

	public int[,]	meow;
	
	public Array()
	{
		// A 3 by 3 grid, every cell 0.
		meow = new int [3,3];
	}
	public virtual void Update () {
	}

	public virtual void Main() {
	}// function Main() class Array extends MonoBehaviour
}// class Array extends MonoBehaviour
