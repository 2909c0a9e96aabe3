/*
 * Each shot asks the manager for one bullet with randomized damage, spread and crit rate, then a
 * shell, muzzle fire and an arm recoil blend, with the int fields choosing which variant.
 */
using UnityEngine;



[System.Serializable]

public class Machinegun : Gun {

	public int	recoilAnim;
	public int gunfire;
	public int gunshell;

	
	public override  void FireLogic () {

		manager.GenPlayerBullet(0,firePosTF,damage*Random.Range(mindamage,maxdamage),spread,cirtRate);
		manager.CallGunShell(shellPosTF.position,shellPosTF.position-shellDirTF.position,gunshell);
		manager.CallGunFire(gunfire,flarePosTF);
		player.BlendArmAnim(recoilAnim);
	}

	public override void Main () {
	}// function Main() class Machinegun extends Gun
}// class Machinegun extends Gun
