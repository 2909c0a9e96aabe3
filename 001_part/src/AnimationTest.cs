using UnityEngine;


[System.Serializable]
public class AnimationTest : MonoBehaviour {

	public float	animationTime = 0;
	public AnimationState  testState;

	public virtual void Start () {
		// Expects a clip named "test" on this object; it is scrubbed by animationTime in seconds.
		testState = animation["test"];
		testState.speed=0;
	}

	public virtual void Update () {
		testState.time = animationTime;
	}

	public virtual void Main() {
	}// function Main() class AnimationTest extends MonoBehaviour
}// class AnimationTest extends MonoBehaviour
