using UnityEngine;

/// <summary>
/// On the balloon system prefab that the bought balloon brings to the island. SetBaloon tells
/// EditorJobs the system is already in the scene, so a reload does not add a second one.
/// </summary>
public class GUIControlBaloon : MonoBehaviour {
	
	public static bool SetBaloon = false;
	
	void Start() {
		SetBaloon = true;
	}
}
