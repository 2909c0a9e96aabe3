/*
 * Sets the bar's x scale to rate times myMaxLength, with rate clamped to the range 0 to 1.
 */
using UnityEngine;

public class ammoBar : MonoBehaviour {
	public float myMaxLength = 0.9647059f;
	public Transform myTF;

	public void SetScale(float rate){
		if(rate > 1)
			rate = 1;
		else if(rate < 0)
			rate = 0;
		Vector3 tempScale = myTF.localScale;
		tempScale.x = rate * myMaxLength;
		myTF.localScale = tempScale;
	}
}
