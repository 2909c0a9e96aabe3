using UnityEngine;

[System.Serializable]
public class EnemyData : MonoBehaviour {
	/// <summary>
	/// Enemy prefabs by type index, each with its Enemy script at the same index for its spawn
	/// height.
	/// </summary>
	public GameObject[] enemyPrefab;
	public Enemy[] enemySpt;
}
