/*
 * Shows a panel with an action's title, cost slots and award slots, and keeps it near the mouse,
 * through a singleton set in StartInit. StartEnablePanel fills the panel only while Show is false.
 * Show stays true until DisablePanel, so a second request is ignored until then.
 */
using UnityEngine;

public class SubInformation : MonoBehaviour {
	
	public static SubInformation use;
	
	[System.Serializable]
	private class mySubInformPanel {

		public string SetTitle{
			set{
				// An empty or null title falls back to the default label text.
				TitleProcess.text = (!string.IsNullOrEmpty(value)) ? (value) : ("Действие ");
			}
		}
		
		[SerializeField]
		private UILabel TitleProcess;
		
		[SerializeField]
		private StructShowInfoProduct[] Costs;
		
		[SerializeField]
		private StructShowInfoProduct[] Awards;
		
		[HideInInspector]
		[SerializeField]
		private GameObject AwardsPanel;
		
		[HideInInspector]
		[SerializeField]
		private GameObject MainPanel;
		
		/// <summary>
		/// Fills one slot per cost or award entry and hides the remaining slots, so each array in
		/// myActionInit may be no longer than its slot array. A null array leaves its section
		/// untouched.
		/// </summary>
		public void StartEnable(InitializeSubInformation myActionInit) {
			SetTitle = myActionInit.strName;
			
			if(myActionInit.CostsInfo != null) {
				
				int currentCountPart = myActionInit.CostsInfo.Length;
				
				for(int i = 0; i < currentCountPart; i++) {
					
					Costs[i].iconProduct.spriteName = myActionInit.CostsInfo[i].nameIcon;
					Costs[i].countProduct = myActionInit.CostsInfo[i].count;
					
				}

				MainPanel.SetActiveRecursively(true);
				
				for(int i = currentCountPart; i < Costs.Length; i++) {
					Costs[i].linkParent.SetActiveRecursively(false);
				}
			}

			if(myActionInit.AwardsInfo != null) {
				
				int currentCountPart = myActionInit.AwardsInfo.Length;
				
				for(int i = 0; i < currentCountPart; i++) {
					
					Awards[i].iconProduct.spriteName = myActionInit.AwardsInfo[i].nameIcon;
					Awards[i].countProduct = myActionInit.AwardsInfo[i].count;
				
				}
				
				AwardsPanel.SetActiveRecursively(true);
				
				for(int i = currentCountPart; i < Awards.Length; i++) {
					Awards[i].linkParent.SetActiveRecursively(false);
				}
			}
		}
	}
	
	[System.Serializable]
	public class StructShowInfoProduct {
	
		public UISprite iconProduct;
		public UILabel texProduct;
		public GameObject linkParent;
		
		int _countProduct;
		
		public int countProduct {
			get {
				return _countProduct;
			}
			set {
				// Negative counts are ignored, and the label keeps its previous text.
				if(value > -1) {
					_countProduct = value;
					texProduct.text = _countProduct.ToString();
				}
			}
		}
	}

	
	[SerializeField]
	[HideInInspector]
	private mySubInformPanel PanelInfo;
	
	[SerializeField]
	private GameObject _Panel;

	public static bool Show = false;
	
	Vector3 CurrentPos,LastPos;
	Vector3 screenPoint, toBufPos;
	
	Transform myTrans;
	
	public void StartInit() {
		// A second StartInit only logs an error and then replaces use.
		if(use)
			Debug.LogError("There can be multiple references to InformationActionPanel");
		
		use = this;
		myTrans = transform;
	}
	
	public void StartEnablePanel(InitializeSubInformation myInputAction) {
		
		if(!Show && myInputAction.Correct) {
		
			Show = true;
			PanelInfo.StartEnable(myInputAction);
		}
	}
	
	public void DisablePanel() {

		_Panel.SetActiveRecursively(false);
		Show = false;
	}
	
	public void CorrectPosition() {
		CurrentPos = Input.mousePosition;
		// Moves only when the mouse has moved, placing the panel 35 pixels above the cursor before
		// msCamera.WorldPoint converts the position.
		if(CurrentPos != LastPos) {
			LastPos = CurrentPos;
			toBufPos = CurrentPos;
			toBufPos.y += 35;
			screenPoint = msCamera.WorldPoint(toBufPos);
			myTrans.position = screenPoint;
		}
	}
}
