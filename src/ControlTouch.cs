using UnityEngine;

public class ControlTouch : MonoBehaviour {
	
	public static TypeWindowCurrent myWindow = TypeWindowCurrent.None;
	
	/// <summary>
	/// The training waiting for the player's next tap, -1 for none. TrainingGamePlay.CloseTraining
	/// shows it once the current hint is closed.
	/// </summary>
	public static int startShowTraining = -1;
	
	[SerializeField]
	private GameObject[] tabsShop;
	
	/// <summary>
	/// Runs after the shop panel is switched on, since that switch-on also shows every tab.
	/// </summary>
	public void SetTabShop(int numberTab) {
		for(int i = 0; i < tabsShop.Length; i++) {
			tabsShop[i].SetActiveRecursively(i == numberTab);
		}
	}
	
}
