/*
 * Puts random resources on sale on a timer and tracks effect icons, through a singleton reached as
 * use. StartSaleProcessing calls AddSaleToGame at randomized intervals. Sale names and effect
 * names are kept in two lists that mirror the icons in myIconSystem, so every add and remove
 * touches both. Other code asks SaleAction whether a resource is on sale, and EnableSalePanel and
 * the Destroy methods open and close one shared detail panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SaleEffectsControl : MonoBehaviour {
	
	[HideInInspector]
	[SerializeField]
	private SliderIcon myIconSystem;
	
	public static SaleEffectsControl use;
	
	//Ресурсы равны типам ресурсов (GameResources.* ) в массиве необходимо перечислить названия всех ресурсов, типы и кол-во определены в GameResources
	[SerializeField]
	private GameResources[] StartAvailableResources;
	
	//Стартовое кол-во доступных ресурсов при входе в игру
	public int StartingCountAvailable = 3;
	//Пороговый уровень для добавления одного ресурса в ряд со стартовыми (StartLevel = 2)
	public int StartLevelAddResources = 2;
	
	/// <summary>
	/// countAction numbers the sale icon ids and returns to zero only in _clearPanel.
	/// countResources is cached from the array length in Start.
	/// </summary>
	int countAction, countResources, countEffects;
	//Вероятности продажи ресурсов(сумма не параметров равна 1)
	public float ChanceOneSale = 0.5f, ChanceTwoSale = 0.3f, ChanceThreeSale = 0.2f;
	
	[HideInInspector]
	[SerializeField]
	private UISprite iconPanelSale;
	
	[SerializeField]
	[HideInInspector]
	private GameObject PanelSale;
	
	[SerializeField]
	[HideInInspector]
	private UILabel Title;
	
	[HideInInspector]
	[SerializeField]
	private UILabel Description;
	
	//Интервал появления распродажи
	public float minDelayTime = 25f, maxDelayTime = 300f;
	
	List<string> nameCurrentAction = new List<string>();
	List<string> nameCurrentEffects = new List<string>();
	
	void Start() {
		countResources = StartAvailableResources.Length;
		use = this;
		StartCoroutine(StartSaleProcessing());
	}
	
	/// <summary>
	/// Rolls r in [0, 1]. Up to ChanceOneSale gives 1, up to ChanceOneSale plus ChanceTwoSale gives
	/// 2, and anything higher gives 3. With the defaults, r = 0.6 gives 2 and r = 0.85 gives 3.
	/// </summary>
	int CurrentCount {
		get {
			float resultChance = Random.Range(0f, 1f);
			int resultCount = (resultChance <= ChanceOneSale) ? 1
				: ((resultChance > ChanceOneSale) && (resultChance <= (ChanceOneSale + ChanceTwoSale))) ? 2 : 3;
			return resultCount;
		}
	}
	
	/// <summary>
	/// ShowCurrentSale holds the panel id passed to EnableSalePanel, so the Destroy methods close
	/// the panel only when it shows the item being removed.
	/// </summary>
	bool ShowPanel;
	string ShowCurrentSale;
	
	IEnumerator StartSaleProcessing() {
		float currentDelay = maxDelayTime;
		
		//Необходимо чтобы скрипт полностью загрузился, после чего сработал интервал
		yield return new WaitForSeconds(10f);
		
		while(true) {
			yield return new WaitForSeconds(currentDelay);
			
			if(Player.AllowedPerformInGame && EditorJobs.idFinishQuest(74)) {
				AddSaleToGame();
			}
			
			// Skill.strategist scales the whole range, so a value of 0.5 with the defaults gives
			// 12.5 to 150 seconds.
			currentDelay = Random.Range(minDelayTime, maxDelayTime) * Skill.strategist;
			
		} // -  while(true)
	}
	
	public void StartSaleProduct() {
		AddSaleToGame();
	}
	
	public void AddSaleToGame() {
		int countSales = CurrentCount;
		int CurrentLevel = Player.Level;
		
		// With the defaults (3 and 2), level 1 gives 0 and no sale, level 2 gives 3, and level 5
		// gives 6.
		int DeltaLevel = (CurrentLevel >= StartLevelAddResources) ?
			(StartingCountAvailable + CurrentLevel - StartLevelAddResources) : 0;
		
		if(DeltaLevel > 0) {
			
			// Keeps the inclusive top index inside the array, so with 5 resources, 6 becomes 4.
			if(DeltaLevel >= countResources)
				DeltaLevel = countResources - 1;
			
			// Each of the countSales draws can land on a resource already on sale. Duplicates
			// are dropped, so fewer than countSales sales may appear.
			for(int i = 0; i < countSales; i++) {
				// The integer Random.Range excludes its upper bound, so adding 1 makes DeltaLevel
				// reachable; DeltaLevel 3 draws from indices 0 to 3.
				GameResources structRes = StartAvailableResources[Random.Range(0, DeltaLevel + 1)];
				
				string nameRes = structRes.ToString();
				
				if(!nameCurrentAction.Contains(nameRes)) {
					nameCurrentAction.Add(nameRes);
					myIconSystem.AddIconToPanel(TypeIcon.Sale, "Sale_" + countAction, nameRes);
					countAction++;
					Player.CountAllAction++;
					
					SoundManager.PlayGUI = msTrack.AddSaleAction;
					
				} // - if(!nameCurrentAction.Contains(nameRes))
			} // - for(...)
		} // - if(DeltaLevel > 0)
		
	} // - void AddSaleToGame()
	
	public void EnableSalePanel(string nameIcon, string currentPanel, TypeIcon myType) {
		ShowPanel = true;
		ShowCurrentSale = currentPanel;
		
		iconPanelSale.spriteName = nameIcon;
		
		switch(myType) {
		case TypeIcon.Sale:
			Title.text = LangXML.Label(515);
			Description.text = LangXML.Label(516);
			break;
			
		default:
			Title.text = LangXML.Label(467);
			string description = string.Empty;
			
			switch(nameIcon) {
			case "Tea":
				description = LangXML.Label(77);
				break;
			case "FishSoup":
				description = LangXML.Label(78);
				break;
			case "CookedMeat":
				description = LangXML.Label(79);
				break;
				
			default:
				break;
			}
			
			Description.text = description;
			break;
		}

		PanelSale.SetActiveRecursively(true);
	}
	
	public void DisablePanel() {
		ShowPanel = false;
		ShowCurrentSale = string.Empty;
		PanelSale.SetActiveRecursively(false);
	}
	
	public void UpIconSystem() {
	
		if(myIconSystem != null)
			myIconSystem.UpPanelIcon();
	}
	
	public void DownIconSystem() {

		if(myIconSystem != null)
			myIconSystem.DownPanelIcon();
	}
	
	/// <summary>
	/// Effect names double as their icon ids, since AddEffectsToGame passes the same string for
	/// both. One name therefore removes the list entry, the icon and the open panel.
	/// </summary>
	public void DestroyEffectsAction(string iconName) {
	
		if(nameCurrentEffects.Count > 0 && nameCurrentEffects.Contains(iconName)) {
		
			nameCurrentEffects.Remove(iconName);
			myIconSystem.DeleteTaskIcon(iconName);
			
			if(ShowPanel && iconName.Equals(ShowCurrentSale))
				DisablePanel();
			
			// Switches off the gameplay effect tied to the name; unknown names only lose their
			// icon.
			switch(iconName) {
			case "Tea":
				StaticMethods.EfSpeed(false);
				break;
			case "FishSoup":
				StaticMethods.EfFishSoup(false);
				break;
			case "CookedMeat":
				Player.EfFood = false;
				break;
			default:
				break;
				
			} // - switch(iconName)
			
		} // - if(nameCurrentEffects.Count > 0 && nameCurrentEffects.Contains(iconName))
	
	} // - void DestroyEffectsAction(string iconName)

	private bool _clearPanel {
		set {
			myIconSystem.ClearPanel();
			nameCurrentAction.Clear();
			nameCurrentEffects.Clear();
			countAction = 0; 
			countEffects = 0;
		}
	}
	
	public static void ClearPanelIcon() {
		use._clearPanel = true;
	}
	
	/// <summary>
	/// nameType is the resource name kept in the list, while iconName is the Sale_ id given to the
	/// icon, so callers must pass both.
	/// </summary>
	public void DestroySaleAction(string nameType, string iconName) {
		if(nameCurrentAction.Count > 0 && nameCurrentAction.Contains(nameType)) {
		
			nameCurrentAction.Remove(nameType);
			
			if(ShowPanel && iconName.Equals(ShowCurrentSale))
				DisablePanel();
				
			myIconSystem.DeleteTaskIcon(iconName);
		}
		
	} // - void DestroySaleAction(string nameType, string iconName)
	
	public static bool SaleAction(int IndexResources) {
		
		// The cast and ToString yield the same string that AddSaleToGame stored, so an index and a
		// name ask the same question.
		string nameRes = ((GameResources)IndexResources).ToString();
		return use.GetSaleAction(nameRes);
	
	}
	
	public static bool SaleAction(string nameRes) {
	
		return use.GetSaleAction(nameRes);
	}
	
	bool GetSaleAction(string nameResources) {
		
		return (nameCurrentAction.Count > 0) && (nameCurrentAction.Contains(nameResources));
	}
	
	public void AddEffectsToGame(string nameTypeEffects) {
		// A repeated effect keeps one icon and calls ToInfoIcon on it instead of adding another.
		if(!nameCurrentEffects.Contains(nameTypeEffects)) {
			nameCurrentEffects.Add(nameTypeEffects);
			myIconSystem.AddIconToPanel(TypeIcon.Effects, nameTypeEffects, nameTypeEffects);
			countEffects++;
		} else {
			myIconSystem.ToInfoIcon(nameTypeEffects);
		}
	}
	
}
