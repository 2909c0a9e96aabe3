/*
 * Scrubs two animations by hand. Start looks up the named clips and sets their speed to zero, and
 * every Update places both at the same fraction animRate of their own length.
 */
using UnityEngine;


[System.Serializable]
public class AnimControl : MonoBehaviour {

	public	  float animRate;
	
	public	  Transform shentiTF;
	public	  Transform geboTF;
		
	public	  AnimationState shentiAnim;
	public	  AnimationState geboAnim;

	public	  string shentiAnimName;
	public	  string geboAnimName;
	
	
	public virtual void Start () {
		shentiAnim = shentiTF.animation[shentiAnimName];
		geboAnim = geboTF.animation[geboAnimName];
		shentiAnim.speed=0;
		geboAnim.speed=0;
		// Overrides any inspector value. With a 2-second clip, 0.5 holds the pose at time 1 until
		// animRate is changed.
		animRate=0.5f;
	}

	public virtual void Update () {
		shentiAnim.time = shentiAnim.length * animRate;
		geboAnim.time = geboAnim.length * animRate;
	}

	public virtual void Main() {
	}// function Main() class AnimControl extends MonoBehaviour
}// class AnimControl extends MonoBehaviour
