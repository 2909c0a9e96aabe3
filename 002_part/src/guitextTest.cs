using UnityEngine;

public partial class guitextTest : MonoBehaviour {

    // Use this for initialization
    void Start () {
	    // Null when this object has no GUIText component attached.
	    meow = gameObject.guiText;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
