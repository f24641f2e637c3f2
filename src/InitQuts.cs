using UnityEngine;

/// <summary>
/// One component serves two windows: the quest window (EditorJobs.LinkWindow, panel 4) fills the
/// conditions and the accept button, the reward window (EditorJobs.LinkFinish, panel 5) fills the
/// awards. Each window's unused fields stay empty.
/// </summary>
public class InitQuts : MonoBehaviour {
	
	//Индекс панели окна в ControlWindow
	[SerializeField]
	private int indexPanel;
	
	[SerializeField]
	private UILabel Title;
	
	[SerializeField]
	private UILabel Description;
	
	[SerializeField]
	private UILabel[] conditionLines;
	
	//Отметка выполненного условия, по одной на строку
	[SerializeField]
	private GameObject[] conditionDone;
	
	[SerializeField]
	private GameObject buttonAccept;
	
	[SerializeField]
	private UISprite[] awardIcons;
	
	[SerializeField]
	private UILabel[] awardCounts;
	
	//Отметка повторяемого задания
	[SerializeField]
	private GameObject markRepeat;
	
	EditorJobs.myTasksGame currentTask;
	
	/// <summary>
	/// The panel is switched on first, since that also shows every line, mark and button; the
	/// lines without a condition are hidden afterwards.
	/// </summary>
	public void InitObject(EditorJobs.myTasksGame myTask) {
		currentTask = myTask;
		ControlWindow.ActivatedPanel(indexPanel);
		
		Title.text = myTask.strTitle;
		Description.text = myTask.strDescription;
		
		for(int i = 0; i < conditionLines.Length; i++) {
			if(i < myTask.countCondition) {
				EditorJobs.myTaskCondition condition = myTask.ListCondition[i];
				ChangeCurrentCounterCondition(i, condition.countCurrentAction, condition.GetCorrect);
			} else {
				conditionLines[i].gameObject.SetActiveRecursively(false);
				conditionDone[i].SetActiveRecursively(false);
			}
		}
		
		buttonAccept.SetActiveRecursively(!myTask.AcceptQuest);
	}
	
	public void ChangeCurrentCounterCondition(int indexCondition, int countCurrent, bool done) {
		EditorJobs.myTaskCondition condition = currentTask.ListCondition[indexCondition];
		conditionLines[indexCondition].text = condition.strConditionTitle + " " + countCurrent + "/" + condition.countFormalAction;
		conditionDone[indexCondition].SetActiveRecursively(done);
	}
	
	public void AcceptInput() {
		buttonAccept.SetActiveRecursively(false);
	}
	
	public void InitObject(RequiredDescription[] awards, string title, string finishText, bool repeat) {
		ControlWindow.ActivatedPanel(indexPanel);
		
		Title.text = title;
		Description.text = finishText;
		
		for(int i = 0; i < awardIcons.Length; i++) {
			if(i < awards.Length) {
				awardIcons[i].spriteName = awards[i].nameIcon;
				awardCounts[i].text = awards[i].count.ToString();
			} else {
				awardIcons[i].gameObject.SetActiveRecursively(false);
				awardCounts[i].gameObject.SetActiveRecursively(false);
			}
		}
		
		markRepeat.SetActiveRecursively(repeat);
	}
	
}
