using UnityEngine;

public class TrainingGamePlay : MonoBehaviour {
	
	public static TrainingGamePlay use;
	
	/// <summary>
	/// Set when the first quest's training starts.
	/// </summary>
	public static bool showBlocked = false;
	
	[SerializeField]
	private UILabel textTraining;
	
	//Идентификатор текста подсказки 0 в LangXML, подсказка n = indXMLFirstTraining + n
	[SerializeField]
	private int indXMLFirstTraining;
	
	void Start() {
		use = this;
	}
	
	/// <summary>
	/// Shows hint n in the training panel (panel 3 of ControlWindow), replacing the one shown.
	/// </summary>
	public static void StartShow(int numberTraining) {
		use.textTraining.text = LangXML.Label(use.indXMLFirstTraining + numberTraining);
		ControlWindow.ActivatedPanel(3);
	}
	
	/// <summary>
	/// Called by the hint's close button. The training waiting in ControlTouch.startShowTraining
	/// follows the closed one.
	/// </summary>
	public void CloseTraining() {
		ControlWindow.HideCurrentTraining();
		
		if(ControlTouch.startShowTraining > -1) {
			int nextTraining = ControlTouch.startShowTraining;
			ControlTouch.startShowTraining = -1;
			StartShow(nextTraining);
		}
	}
	
}
