using UnityEngine;

/// <summary>
/// The prefabs that layouts spawn: ListInstant[i] holds the prefabs of ControlLevel.tagsBuilds[i],
/// and a prefab's index in ListPrefabs is its Fabric's PodType.
/// </summary>
public class InfoPrefabs : MonoBehaviour {
	
	public static InfoPrefabs use;
	
	[System.Serializable]
	public class myPrefab {
		public GameObject prefab;
	}
	
	[System.Serializable]
	public class myInstantingPrefabs {
		public myPrefab[] ListPrefabs;
	}
	
	public myInstantingPrefabs[] ListInstant;
	
	void Start() {
		use = this;
	}
}
