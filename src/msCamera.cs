using UnityEngine;

/// <summary>
/// On the GUI camera: the game GUI it shows, and conversions between screen and GUI space.
/// </summary>
public class msCamera : MonoBehaviour {
	
	static msCamera use;
	
	[SerializeField]
	private GameObject gameGUI;
	
	Camera cameraGUI;
	
	void Start() {
		use = this;
		cameraGUI = GetComponent<Camera>();
	}
	
	public static bool StateGameGUI {
		set { use.gameGUI.SetActiveRecursively(value); }
	}
	
	public static Vector3 WorldPoint(Vector3 screenPoint) {
		return use.cameraGUI.ScreenToWorldPoint(screenPoint);
	}
	
	public static Vector3 ScreenPoint(Vector3 worldPoint) {
		return use.cameraGUI.WorldToScreenPoint(worldPoint);
	}
}
