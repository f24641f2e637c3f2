using UnityEngine;

/// <summary>
/// The storage window: slot i shows the count of resource (GameResources)i.
/// </summary>
public class ControlStorage : MonoBehaviour {
	
	static ControlStorage use;
	
	[SerializeField]
	private UILabel[] countSlots;
	
	[SerializeField]
	private GameObject extendedPanel;
	
	void Start() {
		use = this;
		UpdateStorage();
	}
	
	void UpdateStorage() {
		for(int i = 0; i < countSlots.Length; i++) {
			countSlots[i].text = Player.GetCount((GameResources)i).ToString();
		}
	}
	
	public static void AddResources(GameResources res, int count) {
		Player.AddCount(res, count);
		use.UpdateStorage();
	}
	
	public static void ClearExtendedPanel() {
		use.extendedPanel.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// The local position of the slot in the storage window, Vector3.zero when there is no such slot.
	/// </summary>
	public static Vector3 LocalGUIPosition(int slot) {
		if(slot < 0 || slot >= use.countSlots.Length) {return Vector3.zero;}
		return use.countSlots[slot].transform.localPosition;
	}
}
