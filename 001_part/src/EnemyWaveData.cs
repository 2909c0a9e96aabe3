/*
 * A serializable component type with no members of its own; it holds no data and runs nothing.
 */
using UnityEngine;

[System.Serializable]
public class EnemyWaveData : MonoBehaviour {
}
