using UnityEngine;


[System.Serializable]
public class TapToContinue : MonoBehaviour {

	/// <summary>
	/// A debug menu with fixed-pixel buttons for jumping straight to scenes.
	/// </summary>
	public virtual void OnGUI() {
		
		if (GUI.Button (new Rect (10,10,100,100),"Test")) { 
			Application.LoadLevel("levelselect");
		}
		if (GUI.Button (new Rect (10,120,100,100),"Option")) { 
			Application.LoadLevel("option");
		}
	}

	public virtual void Main() {
	}// function Main() class TapToContinue extends MonoBehaviour
}// class TapToContinue extends MonoBehaviour
