/*
 * Stores one level's names, difficulty, mode and reward settings as inspector-edited fields and
 * holds no logic, so its values only take effect where other code reads them.
 */
using UnityEngine;

[System.Serializable]
public class LevelDiffData : MonoBehaviour {
	//level random texture type
	public string[] levelName;
	public int levelTextureType;
	
	//difficulty
	public int[] randomEnemyArray;
	public float enemyCreatDelay;
	public float enemyHPMulit;
	public float enemySpeedMulit;
	public float enemyAttackMulit;
	public float enemyMoneyMulit;
	
	
	//mode modifier
	public int maxEnemyCount;
	
	public int killModeTotal = 100;
	public float runModeTotal = 200;
	public float survModeTotal = 100;
	
	
	public int occupyAddMin;
	public int occupyAddMax;
	
	public bool haveBigWave = false;
	/// <summary>
	/// Defaults to five types, 0 through 4.
	/// </summary>
	public int[] bigWaveType = new int[] {0,1,2,3,4};
	public float bigWaveTime = 10;
	public int bigWaveCount = 10;
	
	public string[] awardName;
	public int awardGem;
	public int awardWeapon;
		
	public float bonusRate = 0.05f;
	public float bounsMoney = 200;
}
