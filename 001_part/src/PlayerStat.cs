/*
 * Draws the HP and shield bars and flashes a warning frame while the shield is empty. Start
 * records each bar's starting x position and x scale as its full-size reference. Player calls
 * ReNewGUI after every stat change, and ReNewGUI resizes each bar to its ratio. Update animates
 * the warning colour while lowShield is set.
 */
using UnityEngine;

public class PlayerStat : MonoBehaviour {

	public Player player;

	public float HPRate;
	public float ShieldRate;

	public GUIText HPText;
	public GUIText ShieldText;

	public GUITexture HPbar;
	public GUITexture shieldBar;

	public Transform HPbarTF;
	public Transform shieldBarTF;

	public bool lowShield;
	public GUITexture shieldRect;
	public Color shieldRectColor1;
	public Color shieldRectColor2;

	public Vector2 HPbarRate;
	public Vector2 shieldBarRate;

	public void Start () {
		//HPbar
		HPbarTF = HPbar.transform;
		shieldBarTF = shieldBar.transform;
		//记录GUI起始数值
		HPbarRate.x = HPbarTF.position.x;
		HPbarRate.y = HPbarTF.localScale.x;
		shieldBarRate.x = shieldBarTF.position.x;
		shieldBarRate.y = shieldBarTF.localScale.x;
	}

	public void ReNewGUI(){
		//各种bar
		HPRate = player.HP/player.maxHP;
		ShieldRate = player.shield/player.maxShield;
		Vector3 tempVector = HPbarTF.position;
		// The bar is shrunk and shifted left by half the lost width, which keeps its left edge
		// fixed. For example, with full width 0.4 and HP at 50%, the scale becomes 0.2 and x moves
		// left by 0.1.
		tempVector.x = HPbarRate.x - (1-HPRate)/2 * HPbarRate.y;
		HPbarTF.position = tempVector;
		tempVector = HPbarTF.localScale;
		tempVector.x = HPRate * HPbarRate.y;
		HPbarTF.localScale = tempVector;
		tempVector = shieldBarTF.position;
		tempVector.x = shieldBarRate.x - (1-ShieldRate)/2 * shieldBarRate.y;
		shieldBarTF.position = tempVector;
		tempVector = shieldBarTF.localScale;
		tempVector.x = ShieldRate * shieldBarRate.y;
		shieldBarTF.localScale = tempVector;

		// Player clamps the shield to exactly 0 when it is hit, so an equality test is enough
		// here. The flashing colour is reset only once, when the shield is next above zero.
		if(ShieldRate == 0){
			lowShield = true;

		}else{
			if(lowShield){
				lowShield = false;
				shieldRect.color = shieldRectColor1;
			}
		}
	}

	public void Update () {
		//shieldRect
		if(lowShield){
			// PingPong runs from 0 to 1 and back every 2/3 of a second.
			shieldRect.color = Color.Lerp(shieldRectColor1, shieldRectColor2, Mathf.PingPong(Time.time * 3, 1));
		}
	}
}
