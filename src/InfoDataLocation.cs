using UnityEngine;

/// <summary>
/// The islands' layouts in ControlLevel's save format: StartLocation[n - 1] is island n's first
/// state (islands 1 to 4), FinishLocation[n - 1] its finished state (islands 1 to 3).
/// </summary>
public class InfoDataLocation : MonoBehaviour {
	
	static InfoDataLocation use;
	
	[SerializeField]
	private TextAsset[] StartLocation;
	
	[SerializeField]
	private TextAsset[] FinishLocation;
	
	public void StartInit() {
		use = this;
	}
	
	public static string GetStart(int numberLocation) {
		return use.StartLocation[numberLocation - 1].text;
	}
	
	public static string GetFinish(int numberLocation) {
		return use.FinishLocation[numberLocation - 1].text;
	}
}
