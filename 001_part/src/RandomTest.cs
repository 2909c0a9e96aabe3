using UnityEngine;

[System.Serializable]
public class RandomTest : MonoBehaviour {
	public	int	min;
	public int	max;
	public int	i = 0;
	public float foo;


	public virtual void Start() {
		
		for (i=0; i<100; i++) {
			// The int overload of Random.Range excludes max, so min 0 max 3 prints only 0, 1 or 2.
			foo=Random.Range(min,max);
			print(foo);
		}
	}

	public virtual void Main() {
	}// function Main() class RandomTest extends MonoBehaviour
}// class RandomTest extends MonoBehaviour
