/*
 * Declares one public GUIText field, meow, on the partial guitextTest component.
 */
using UnityEngine;

public partial class guitextTest : MonoBehaviour {
	public GUIText meow;
}
