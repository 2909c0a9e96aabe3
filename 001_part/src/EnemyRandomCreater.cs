using UnityEngine;

[System.Serializable]
public class EnemyRandomCreater : MonoBehaviour {
	public static GameManager manager;
	
	public Transform myTF;
	
	//set by GameManager.SetUpLevelDiffcult
	public int[] enemyType;
	public float brushCD;
	public float brushCDCur;
	
	public bool haveBigWave;
	public int[] bigWaveType;
	public int bigWaveCount;
	public int bigWaveCountMax;
	public float bigWaveBetweenCur;
	public float bigWaveBetween;
	
	/// <summary>
	/// One enemy of a random type from enemyType every brushCD seconds of game time, and where the
	/// level has big waves, bigWaveCount at once every bigWaveBetween seconds; all at this
	/// creater's position.
	/// </summary>
	public virtual void Update () {
		if (Time.timeScale == 0) return;
		
		brushCDCur += Time.deltaTime;
		if (brushCDCur >= brushCD) {
			brushCDCur = 0;
			manager.GenEnemy(enemyType[Random.Range(0, enemyType.Length)], myTF.position);
		}
		
		if (haveBigWave) {
			bigWaveBetweenCur -= Time.deltaTime;
			if (bigWaveBetweenCur <= 0) {
				for (; bigWaveCount > 0; --bigWaveCount)
					manager.GenEnemy(bigWaveType[Random.Range(0, bigWaveType.Length)], myTF.position);
				
				bigWaveCount = bigWaveCountMax;
				bigWaveBetweenCur = bigWaveBetween;
			}
		}
	}
	
	public virtual void SurvModeDiffAdd() {
		// Each kill in endless mode takes 1% off the time between spawns.
		brushCD *= 0.99f;
	}
}
