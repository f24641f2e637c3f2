using UnityEngine;

/// <summary>
/// Marks an enemy. Quests count the island's enemies by this component
/// (FindObjectsOfType(typeof(ScrEnemy))), and StaticMethods.CreateEnemy puts them on the island.
/// </summary>
public class ScrEnemy : MonoBehaviour {
}
