using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The icon strip of quests, sales and effects. Icons are clones of iconTemplate, named by their
/// id, placed stepIcon apart from the first shown one; the strip's clipping shows countShow of
/// them. The template holds the children "Anim" (attention animation) and "Done" (the mark).
/// </summary>
public class SliderIcon : MonoBehaviour {
	
	[SerializeField]
	private UISprite iconTemplate;
	
	[SerializeField]
	private int countShow = 4;
	
	[SerializeField]
	private Vector3 stepIcon = new Vector3(0f, -60f, 0f);
	
	private static string idQuest = "Ts_";
	
	List<GameObject> icons = new List<GameObject>();
	Dictionary<string, TypeIcon> typeIcons = new Dictionary<string, TypeIcon>();
	int firstShow;
	
	public void AddTaskIcon(string id, string nameSprite, bool animate) {
		GameObject icon = AddIcon(id, nameSprite);
		icon.transform.FindChild("Anim").gameObject.SetActiveRecursively(animate);
	}
	
	public void AddIconToPanel(TypeIcon myType, string id, string nameSprite) {
		GameObject icon = AddIcon(id, nameSprite);
		icon.transform.FindChild("Anim").gameObject.SetActiveRecursively(false);
		typeIcons[id] = myType;
	}
	
	GameObject AddIcon(string id, string nameSprite) {
		UISprite sprite = Instantiate(iconTemplate) as UISprite;
		GameObject icon = sprite.gameObject;
		icon.name = id;
		sprite.spriteName = nameSprite;
		icon.transform.parent = transform;
		icon.SetActiveRecursively(true);
		icon.transform.FindChild("Done").gameObject.SetActiveRecursively(false);
		icons.Add(icon);
		UpdatePositions();
		return icon;
	}
	
	public void DeleteTaskIcon(string id) {
		int index = IndexIcon(id);
		
		if(index > -1) {
			Destroy(icons[index]);
			icons.RemoveAt(index);
			typeIcons.Remove(id);
			
			if(firstShow > 0 && firstShow + countShow > icons.Count)
				firstShow--;
			UpdatePositions();
		}
	}
	
	public void StateIconShow(string id, string nameMark, bool show) {
		int index = IndexIcon(id);
		
		if(index > -1)
			icons[index].transform.FindChild(nameMark).gameObject.SetActiveRecursively(show);
	}
	
	public void DeleteAnim(string id) {
		StateIconShow(id, "Anim", false);
	}
	
	/// <summary>
	/// Scrolls the least needed to bring the icon into the shown part of the strip.
	/// </summary>
	public void ToInfoIcon(string id) {
		int index = IndexIcon(id);
		
		if(index > -1) {
			if(index < firstShow)
				firstShow = index;
			else if(index >= firstShow + countShow)
				firstShow = index - countShow + 1;
			UpdatePositions();
		}
	}
	
	public void UpPanelIcon() {
		if(firstShow > 0) {
			firstShow--;
			UpdatePositions();
		}
	}
	
	public void DownPanelIcon() {
		if(firstShow + countShow < icons.Count) {
			firstShow++;
			UpdatePositions();
		}
	}
	
	public void ClearPanel() {
		for(int i = 0; i < icons.Count; i++) {
			Destroy(icons[i]);
		}
		icons.Clear();
		typeIcons.Clear();
		firstShow = 0;
	}
	
	public Vector3 GetPosFirstIcon {
		get {
			return (firstShow < icons.Count) ? icons[firstShow].transform.position : Vector3.zero;
		}
	}
	
	/// <summary>
	/// The icon's click handler sends the clicked icon here (NGUI's UIButtonMessage passes its own
	/// GameObject). A quest icon "Ts_n" opens quest n's window, a sale or effect icon the info panel.
	/// </summary>
	public void OnClick(GameObject icon) {
		string id = icon.name;
		
		if(id.StartsWith(idQuest)) {
			EditorJobs.use.ShowWindowTask(int.Parse(id.Substring(idQuest.Length)));
		} else {
			SaleEffectsControl.use.EnableSalePanel(icon.GetComponent<UISprite>().spriteName, id, typeIcons[id]);
		}
	}
	
	int IndexIcon(string id) {
		for(int i = 0; i < icons.Count; i++) {
			if(icons[i].name == id)
				return i;
		}
		return -1;
	}
	
	void UpdatePositions() {
		for(int i = 0; i < icons.Count; i++) {
			icons[i].transform.localPosition = stepIcon * (i - firstShow);
		}
	}
	
}
