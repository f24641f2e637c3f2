using UnityEngine;

/// <summary>
/// An obelisk of the obelisk quests. It registers with EditorJobs in Start and gets its slot (0 to
/// 2); finishing quest 93, 95 or 96 lights the obelisk in slot 0, 1 or 2.
/// </summary>
public class IdQuestControl : MonoBehaviour {
	
	// The lit look of the obelisk, a child of the prefab, hidden until Active.
	[SerializeField]
	private GameObject activeObject;
	
	void Start() {
		EditorJobs.infoObelisk(this);
	}
	
	public void Active() {
		activeObject.SetActiveRecursively(true);
	}
}
