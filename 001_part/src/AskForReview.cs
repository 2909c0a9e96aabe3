using UnityEngine;


[System.Serializable]
public class AskForReview : MonoBehaviour {

	public string[]	reviewTitle={"Do you like this game?","你喜欢这个游戏吗？"};
	public string[]	reviewText={"Please review the game if you do!","如果喜欢，请为我们5星评价，这是对我们最大的支持！"};

	public virtual void Start() {
		
		// Only sets a flag; no prompt is shown here, and reviewTitle and reviewText are indexed by
		// language.
		if (GlobalData.alreadyAskForReview==false) {
			GlobalData.alreadyAskForReview =true;
		}
	}

	public virtual void Main() {
	}// function Main() class AskForReview extends MonoBehaviour
}// class AskForReview extends MonoBehaviour
