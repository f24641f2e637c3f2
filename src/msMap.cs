using UnityEngine;

public class msMap : MonoBehaviour {
	
	static msMap use;
	
	[SerializeField]
	private GameObject panelMap;
	
	void Start() {
		use = this;
	}
	
	public static bool Show {
		set { use.panelMap.SetActiveRecursively(value); }
	}
}
