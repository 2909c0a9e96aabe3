/*
 * Weapon button that slides in during the player's entry and shows that weapon's ammo. Start
 * records the placed position, links to the gun at myGunIndex and hides the button. Each frame,
 * the position is blended from startPos to the placed position by GuiManager.weaponButFlyRate.
 * OnEnable refreshes the ammo bar, or shows the not-owned icon, whenever the button is shown.
 */
using UnityEngine;

//用于玩家进场部分
public class stupidFlyingWeaponBut : MonoBehaviour {
	public static GameManager manager;

	public Transform startPos;
	public Transform myTF;
	public Vector3 finalPos;

	public int myGunIndex;
	public Gun myGun;
	public ammoBar myAmmoBar;
	public TextureControler myTextureControler;

	public Texture noHaveIcon;

	public void Start () {
		finalPos = myTF.position;
		// A rate of 1 puts the button at its placed position, 0 at startPos, and 0.5 halfway
		// between them.
		myTF.position = finalPos * GuiManager.weaponButFlyRate + startPos.position * (1-GuiManager.weaponButFlyRate);
		myGun = manager.player.gunSpt[myGunIndex];
		gameObject.SetActiveRecursively(false);
	}

	public void OnEnable(){
		// OnEnable runs before Start on the first activation, so myGun is still null then and
		// nothing is drawn.
		if(myGun){
			if(myGun.have != 0){
				// The maxAmmo check avoids dividing by zero for a gun with no ammo capacity.
				if(myGun.maxAmmo!=0)
					myAmmoBar.SetScale(myGun.ammo / myGun.maxAmmo);
				else
					myAmmoBar.SetScale(0);
			}else{
				guiTexture.texture = myGun.noHaveIcon;
				myTextureControler.unPushedTexture[0] = myGun.noHaveIcon;
				myTextureControler.pushedTexture[0] = myGun.noHaveIcon;
				myAmmoBar.SetScale(0);
			}
		}
	}

	public void Update () {
		myTF.position = finalPos * GuiManager.weaponButFlyRate + startPos.position * (1-GuiManager.weaponButFlyRate);
	}
}
