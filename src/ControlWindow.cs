using UnityEngine;

/// <summary>
/// The game's panels by index: 0 storage, 1 car, 2 story, 3 training, 4 quest, 5 reward, 6 gun,
/// 7 balloon, 8 shop, 9 radio, 10 puzzle, 11 obelisk, 12 additional.
/// </summary>
public class ControlWindow : MonoBehaviour {
	
	public static ControlWindow use;
	
	[System.Serializable]
	public class StoryToQuest {
		public int story;
		public int identifierQuest;
	}
	
	[SerializeField]
	private GameObject[] panels;
	
	[SerializeField]
	private UILabel textStory;
	
	//Идентификатор текста истории 0 в LangXML, история n = indXMLFirstStory + n
	[SerializeField]
	private int indXMLFirstStory;
	
	//Истории, после которых запускается задание (история без записи задание не запускает)
	[SerializeField]
	private StoryToQuest[] tableStoryQuest;
	
	[SerializeField]
	private UISprite iconVehicle;
	
	int currentStory = -1;
	
	void Start() {
		use = this;
	}
	
	/// <summary>
	/// Closing the quest window (4) or the reward window (5) frees EditorJobs for the next quest
	/// window; closing the reward window also returns touch input to None.
	/// </summary>
	public static void DisablePanel(int indexPanel) {
		use.panels[indexPanel].SetActiveRecursively(false);
		
		if(indexPanel == 4 || indexPanel == 5)
			EditorJobs.showCurrentWindow = false;
		
		if(indexPanel == 5)
			ControlTouch.myWindow = TypeWindowCurrent.None;
	}
	
	public static void ActivatedPanel(int indexPanel) {
		use.panels[indexPanel].SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Closes the storage, car, shop and additional windows, so that a quest window opens alone.
	/// </summary>
	public static void CloseCurrentWindow() {
		DisablePanel(0);
		DisablePanel(1);
		DisablePanel(8);
		DisablePanel(12);
	}
	
	public static void StartingShowStore(int numberStory) {
		use.currentStory = numberStory;
		use.textStory.text = LangXML.Label(use.indXMLFirstStory + numberStory);
		ActivatedPanel(2);
	}
	
	/// <summary>
	/// Called by the story's close button. The quest that the story leads to starts after it.
	/// </summary>
	public void CloseStory() {
		DisablePanel(2);
		int closedStory = currentStory;
		currentStory = -1;
		
		for(int i = 0; i < tableStoryQuest.Length; i++) {
			if(tableStoryQuest[i].story == closedStory) {
				EditorJobs.use.FromStoryRunQuest(tableStoryQuest[i].identifierQuest);
				break;
			}
		}
	}
	
	public static void StartingShowStorage() {
		ActivatedPanel(0);
	}
	
	public static void StartingShowCommnadCar(string iconCurrentVehicle) {
		use.iconVehicle.spriteName = iconCurrentVehicle;
		ActivatedPanel(1);
	}
	
	public static void HideCurrentTraining() {
		DisablePanel(3);
	}
	
	public static void HideAdditionalPanel() {
		DisablePanel(12);
	}
	
	public static bool StateGunPanel {
		set {
			use.panels[6].SetActiveRecursively(value);
		}
	}
	
	public static bool StateBaloonPanel {
		set {
			use.panels[7].SetActiveRecursively(value);
		}
	}
	
	public static bool StateRadioGame {
		set {
			use.panels[9].SetActiveRecursively(value);
		}
	}
	
	public static bool StatePuzzleGame {
		set {
			use.panels[10].SetActiveRecursively(value);
		}
	}
	
	public static bool StateObeliskGame {
		set {
			use.panels[11].SetActiveRecursively(value);
		}
	}
	
}
