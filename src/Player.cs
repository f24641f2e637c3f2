using UnityEngine;

public static class Player {
	
	/// <summary>
	/// The profile; every save key and island file is named by it.
	/// </summary>
	public static string Name = string.Empty;
	
	public static InfoPlayer currentPlayer = new InfoPlayer();
	
	public static int Money, Food, Gold, Level;
	public static int Practice;
	public static int HousingSpace;
	public static int CountManGame;
	public static int CountAllAction;
	
	public static bool isChangeQuest = false, isChangeRes = false;
	
	// The islands are numbered 1 to 4.
	public static int lastLocationInputGame = 1;
	public static int lastLocationGameFinish = 1;
	public static int currentLocation = 1;
	// 0: no island saved.
	public static int lastSaveLocation = 0;
	// The finished island whose counts are loaded for a visit, -1 when none.
	public static int lastFinishLocRes = -1;
	
	// Award states, 0 or 1.
	public static int awPioneer, awRescuer, awHealer, awWinner, awTraveler;
	
	public static float optionsSoundValue = 1f;
	
	// The cooked-meat effect is on.
	public static bool EfFood = false;
	
	static int countResources = System.Enum.GetValues(typeof(GameResources)).Length;
	// The counts of the island in progress.
	static int[] counts = new int[countResources];
	// The counts of the finished island being visited (lastFinishLocRes).
	static int[] countsVisit = new int[countResources];
	
	/// <summary>
	/// The island shown is the one in progress.
	/// </summary>
	public static bool LocationCurrent {
		get {
			return currentLocation == lastLocationInputGame;
		}
	}
	
	/// <summary>
	/// The island in progress is the highest open one.
	/// </summary>
	public static bool InputLastLocation {
		get {
			return lastLocationInputGame == lastLocationGameFinish;
		}
	}
	
	public static bool LoadSavedData {
		get {
			return SaveLoad.hasSaved(Name);
		}
	}
	
	public static bool AllowedPerformInGame {
		get {
			return !Control.MainMenu && !ControlLevel.isPause && LocationCurrent;
		}
	}
	
	/// <summary>
	/// Adds money, food and gold; Level is raised to level, never lowered.
	/// </summary>
	public static void AddBasicData(int money, int food, int gold, int level) {
		Money += money;
		Food += food;
		Gold += gold;
		
		if(level > Level)
			Level = level;
	}
	
	/// <summary>
	/// While a finished island is visited its own counts are shown and changed.
	/// </summary>
	static int[] CountsShown {
		get {
			return (lastFinishLocRes > 0 && currentLocation == lastFinishLocRes) ? countsVisit : counts;
		}
	}
	
	public static int GetCount(GameResources res) {
		return CountsShown[(int)res];
	}
	
	public static void AddCount(GameResources res, int count) {
		CountsShown[(int)res] += count;
		isChangeRes = true;
	}
	
	public static void AddCounts(int[] count, GameResources[] res) {
		for(int i = 0; i < res.Length; i++)
			CountsShown[(int)res[i]] += count[i];
		
		isChangeRes = true;
	}
	
	/// <summary>
	/// The counts of the island in progress as text, in GameResources order.
	/// </summary>
	public static string CountsText {
		get {
			return myTools.JoinCounts(counts);
		}
		set {
			myTools.ReadCounts(value, counts);
		}
	}
	
	/// <summary>
	/// Applies a confirmed quest's awards: Experience to Practice, Money, Resources to the counts.
	/// A repeat quest also counts one more repeat quest done.
	/// </summary>
	public static void CorrectRequiredQuest(RequiredDescription[] awards, bool repeat) {
		for(int i = 0; i < awards.Length; i++) {
			switch(awards[i].typeAward) {
			case EditorJobs.typeFinishAwards.Experience:
				Practice += awards[i].count;
				Skill.UpdateInfoSkill();
				break;
			case EditorJobs.typeFinishAwards.Money:
				Money += awards[i].count;
				break;
			case EditorJobs.typeFinishAwards.Resources:
				AddCount(awards[i].resource, awards[i].count);
				break;
			default:
				break;
			}
		}
		
		if(repeat)
			RepeatQuest.countFinishQuest++;
	}
	
	/// <summary>
	/// Three digits: lastLocationGameFinish, lastLocationInputGame, lastSaveLocation. SaveLoad.hasSaved
	/// reads the third.
	/// </summary>
	public static void SaveInfoLocation() {
		string info = lastLocationGameFinish.ToString() + lastLocationInputGame + lastSaveLocation;
		PreviewLabs.PlayerPrefs.SetString(SaveLoad.InfoLocation, info);
	}
	
	public static void SaveLastLocation() {
		lastSaveLocation = lastLocationInputGame;
		SaveInfoLocation();
		SaveLoad.Data(ModeInfo.Save);
	}
	
	public static void SaveStartInfo() {
		PreviewLabs.PlayerPrefs.SetString(SaveLoad.FirstRunGame, currentPlayer.lastname);
	}
	
	/// <summary>
	/// Finished islands keep their counts under SaveLoad.InfoResourcesFinishLoc, one part per
	/// island joined by ';'. fromCurrent takes the counts of the island in progress (it is left for
	/// the next), else those of the visited island.
	/// </summary>
	public static void SaveLocationFinishResources(int island, bool fromCurrent) {
		string[] parts = FinishParts;
		parts[island - 1] = myTools.JoinCounts(fromCurrent ? counts : countsVisit);
		PreviewLabs.PlayerPrefs.SetString(SaveLoad.InfoResourcesFinishLoc, string.Join(";", parts));
	}
	
	/// <summary>
	/// Makes the island's stored counts the ones shown while it is visited. The island visited
	/// before is written back first.
	/// </summary>
	public static void LoadLocationFinishResources(int island) {
		SaveTransitResources();
		myTools.ReadCounts(FinishParts[island - 1], countsVisit);
		lastFinishLocRes = island;
	}
	
	/// <summary>
	/// Writes the visited island's counts back when one was loaded, and says whether it wrote.
	/// </summary>
	public static bool SaveTransitResources() {
		if(lastFinishLocRes > 0) {
			SaveLocationFinishResources(lastFinishLocRes, false);
			return true;
		}
		
		return false;
	}
	
	static string[] FinishParts {
		get {
			string[] parts = new string[4];
			string[] stored = PreviewLabs.PlayerPrefs.GetString(SaveLoad.InfoResourcesFinishLoc, string.Empty).Split(';');
			
			for(int i = 0; i < parts.Length; i++)
				parts[i] = (i < stored.Length) ? stored[i] : string.Empty;
			
			return parts;
		}
	}
}
