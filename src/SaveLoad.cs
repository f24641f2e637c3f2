/*
 * Stores and restores a player's game state in PreviewLabs.PlayerPrefs under keys made of the
 * player name plus a fixed suffix. Data joins the save strings of the player, shop, kitchen, quest
 * and repeat-quest state into one record and splits it back on load. AdditionalData handles the
 * awards record separately, and the Remove methods delete every per-player key. The static mode
 * flags read inspector fields on the instance set by StartInit, which must run before any of them.
 */
using UnityEngine;
using System.Xml.Serialization;

public class SaveLoad : MonoBehaviour {
 
	public static SaveLoad use;
	
	public static string FirstRunGame = "InfoStart";
	
	private static string _InfoLocation = "_ILoc";
	private static string _InfoResFinish = "_IResF";
	private static string _SaveInfoPlayer = "_SDIF";
	private static string _HelpsMan = "_HPM";
	private static string _InfoContainer = "_ICF";
	private static string _AdditionalDataPlayer = "_APD";
	
	public static string InfoLocation {
		get {
			return Player.Name + _InfoLocation;
		}
	}
	
	public static string IDCurrentSave {
		get {
			return Player.Name + _SaveInfoPlayer;
		}
	}
	
	public static string InfoResourcesFinishLoc{
		get{
			return Player.Name + _InfoResFinish;
		}
	}
	
	public static string AdditionalDataPlayer {
		get {
			return Player.Name + _AdditionalDataPlayer;
		}
	}
	
	/// <summary>
	/// Reads the third character of the stored location string as a digit: "113" gives 3 and
	/// returns true, "110" gives 0 and returns false. The stored string must have at least three
	/// characters.
	/// </summary>
	public static bool hasSaved(string playerName) {
		string key = playerName + _InfoLocation;
		
		if(PreviewLabs.PlayerPrefs.HasKey(key)) {
			string buffer = PreviewLabs.PlayerPrefs.GetString(key, "110");
			int LastLocation = buffer[2] - '0';
			
			return LastLocation > 0;
		}
		
		return false;
	}
	
	public static string HelpsMan {
		get {
			return Player.Name + _HelpsMan;
		}
	}
	
	public static string InfoContainer{
		get{
			return Player.Name + _InfoContainer;
		}
	}
	
	/// <summary>
	/// Player.Name is switched to the deleted profile only for the FileDataTools.Delete call and is
	/// restored after it.
	/// </summary>
	public static void RemoveProfieles(string deletePlayer) {
		
		RemovePrefsSave(deletePlayer);
		
		Player.currentPlayer.lastname = string.Empty;
		Player.SaveStartInfo();
		
		string currentSave = Player.Name;
		Player.Name = deletePlayer;
		FileDataTools.Delete();
		Player.Name = currentSave;
	}
	
	/// <summary>
	/// Deletes the six per-player keys; FirstRunGame is not among them.
	/// </summary>
	public static void RemovePrefsSave(string deletePlayer) {
		string key = deletePlayer + _InfoLocation;
		
		if(PreviewLabs.PlayerPrefs.HasKey(key))
			PreviewLabs.PlayerPrefs.DeleteKey(key);
		
		key = deletePlayer + _SaveInfoPlayer;
		
		if(PreviewLabs.PlayerPrefs.HasKey(key))
			PreviewLabs.PlayerPrefs.DeleteKey(key);
		
		key = deletePlayer + _HelpsMan;
		
		if(PreviewLabs.PlayerPrefs.HasKey(key))
			PreviewLabs.PlayerPrefs.DeleteKey(key);
		
		key = deletePlayer + _InfoContainer;
		if(PreviewLabs.PlayerPrefs.HasKey(key))
			PreviewLabs.PlayerPrefs.DeleteKey(key);
		
		key = deletePlayer + _InfoResFinish;
		if(PreviewLabs.PlayerPrefs.HasKey(key))
			PreviewLabs.PlayerPrefs.DeleteKey(key);
		
		key = deletePlayer + _AdditionalDataPlayer;
		if(PreviewLabs.PlayerPrefs.HasKey(key))
			PreviewLabs.PlayerPrefs.DeleteKey(key);
	}
	
	/// <summary>
	/// Same key as AdditionalDataPlayer, but for any name rather than the current player.
	/// </summary>
	public static string idInfoPlayer(string namePlayer) {
		return (namePlayer + _AdditionalDataPlayer);
	}
	
	/// <summary>
	/// Режим сохранения игры производится, если сохранение или загрузка истина
	/// </summary>
	/// <value>
	/// The save info player.
	/// </value>
	public static bool SaveInfoPlayer {
		get{
			return use._SaveMode;
		}
	}
	
	public static bool LoadInfoPlayer{
		get{
			return use._LoadMode;
		}
	}
	
	public static bool StartLoadLocation_2 {
		get{
			return use._StartLoadLocation_2;
		}
	}
	
	public static bool StartLoadLocation_4 {
		get{
			return use._StartLoadLocation_4;
		}
	}
	
	public static bool RandomGenResFinishLoc_1 {
		get{
			return use._RandomGenResFinishLoc_1;
		}
	}
	
	public static bool StartLoadLocation_3 {
		get{
			return use._StartLoadLocation_3;
		}
	}
	
	public static bool RunAndPlay {
		get{
			return use._RunAndPlay;
		}
	}
	
	public static bool LoadXML {
		get{
			return use._LoadXML;
		}
	}

	public static bool LoadObject {
		get{
			return use._LoadGameObject;
		}
	}
	
	public static bool SaveObject {
		get{
			return use._SaveGameObject;
		}
	}
	
	[HideInInspector]
	public bool _RunAndPlay;
	
	/// <summary>
	/// Если режим сохранения игры истина, то автоматически при выходе из игры
	/// будет сохранена игра
	/// </summary>
	public bool _SaveMode;
	
	/// <summary>
	/// Если режим загрузки игры истина, то автоматически при входе в игру
	/// будет загружено прошлое состояние игры
	/// </summary>
	public bool _LoadMode;
	
	/// <summary>
	/// Если очистить сохранение истина, то очистятся все данные по игре
	/// </summary>
	public bool _ClearStartAllInfo;
	
	public bool _LoadXML;
	
	public bool _LoadGameObject, _SaveGameObject;
	
	[HideInInspector]
	public bool _StartLoadLocation_2;
	
	[HideInInspector]
	public bool _RandomGenResFinishLoc_1;
	
	[HideInInspector]
	public bool _StartLoadLocation_3;
	
	[HideInInspector]
	public bool _StartLoadLocation_4;
	    
    /// <summary>
    /// ContextMenu makes this callable from the component's inspector menu. It wipes every
    /// PlayerPrefs entry, not just one player's.
    /// </summary>
    [ContextMenu("Очистить сохраненные данные")]
	void ClearSaveAllData() {
		PreviewLabs.PlayerPrefs.DeleteAll();
		FileDataTools.ClearAllFiles();
	}
	
	/// <summary>
	/// Must run before any static flag getter, since they all read through use.
	/// </summary>
	public void StartInit() {
		use = this;
		
		if(_ClearStartAllInfo)
			ClearSaveAllData();
	}
	
	public static void StartInitQuest() {
		ControlWindow.StartingShowStore(0);
		
		GameObject goLink = Resources.Load("Active/TaskPrefabs/Task_0_Prefab") as GameObject;
		
		if(goLink)
			GameObject.Instantiate(goLink);
	}
	
	/// <summary>
	/// Save ignores keyValue and writes the repeat-quest data; any other mode loads it. On load,
	/// keyValue 0 refreshes the award panels only when data exists. keyValue 1 refreshes them, or
	/// with no data resets them and saves the empty state. Every load ends with
	/// Control.UpdateOptions(keyValue).
	/// </summary>
	public static void AdditionalData(ModeInfo typeMode, int keyValue) {
		switch(typeMode) {
		case ModeInfo.Save:
			string currentState = RepeatQuest.AdditionalDataPlayer;
			PreviewLabs.PlayerPrefs.SetString(AdditionalDataPlayer, currentState);
			break;
			
		default:
			string buffer = PreviewLabs.PlayerPrefs.GetString(AdditionalDataPlayer, string.Empty);
			RepeatQuest.SetAdditionalDataPlayer = buffer;
			
			if(keyValue == 0 && !string.IsNullOrEmpty(buffer)) {
				Control.menuAwardsPanel.UpdateStateAwards(false);
				Control.gameAwardPanel.UpdateStateAwards(false);
			}
			
			if(keyValue == 1) {
				
				if(!string.IsNullOrEmpty(buffer)) {
					Control.menuAwardsPanel.UpdateStateAwards(true);
					Control.gameAwardPanel.UpdateStateAwards(true);
				} else {
					Control.menuAwardsPanel.ResetPanel();
					Control.gameAwardPanel.ResetPanel();
					// The Save branch never reads keyValue, so this call only writes.
					AdditionalData(ModeInfo.Save, -1);
				}
			}
			
			Control.UpdateOptions(keyValue);
			
			break;
		}
	}
	
	public static void Data(ModeInfo typeMode) {
		
		switch(typeMode) {
		case ModeInfo.Save:
			
			// Nothing is written unless _SaveMode is set in the inspector, and the change flags
			// are reset only after a write.
			if(SaveInfoPlayer) {
				string InfoCurrentPlayer = Player.currentPlayer.GetSave;
				string InfoCurrentShop = ControlShop.use.GetCurrentSell;
				string InfoRecipes = ControlKitchen.use.GetStateKitchen;
				string InfoQuest = EditorJobs.use.GetSave;
				string InfoRepeatQuest = EditorJobs.use.GetSaveRepeatQuest;
				
				string kW = ControlLevel.kW;
				string InfoCar = (Car.enableVehicle) ? Init.currentMeshCar.ToString() : string.Empty;
				
				// Seven fields in order: player, shop, recipes, quests, an empty slot, repeat
				// quests and car mesh. The car field is empty when no vehicle is enabled.
				string result = InfoCurrentPlayer + kW +
								InfoCurrentShop + kW +
								InfoRecipes + kW +
								InfoQuest	+ kW + string.Empty + kW +
								InfoRepeatQuest + kW + InfoCar;
				
				PreviewLabs.PlayerPrefs.SetString(IDCurrentSave, result);
				
				AdditionalData(typeMode, -1);
				
				// A zero count is never written, so an earlier stored value stays.
				if(Init.sumControlHelpsMan > 0) {
					PreviewLabs.PlayerPrefs.SetInt(HelpsMan, Init.sumControlHelpsMan);
				}
				
				Player.isChangeQuest = false;
				Player.isChangeRes = false;
				}
			break;
			
		case ModeInfo.Load:
			if(LoadInfoPlayer) {
				string LoadSave = PreviewLabs.PlayerPrefs.GetString(IDCurrentSave, string.Empty);
				if(!string.IsNullOrEmpty(LoadSave)) {
					// Load splits on '/', so the record reads back only while ControlLevel.kW is
					// "/". Field 4 is the empty slot and is skipped.
					string[] fields = LoadSave.Split('/');
				
					Player.currentPlayer.SetData = fields[0];
					ControlShop.use.SetCurrentSell = fields[1];
					ControlKitchen.use.SetStateRecipe = fields[2];
					// SoundAddQuest is held false while quest data is applied and set back to true
					// afterwards.
					EditorJobs.SoundAddQuest = false;
					EditorJobs.use.SetInfo = fields[3];
					EditorJobs.use.SetSaveRepeatQuest = fields[5];
				
					// An empty car field means no vehicle and loads as mesh 0.
					Init.currentMeshCar = (!string.IsNullOrEmpty(fields[6])) ? myTools.IntParse(fields[6]) : 0;
				
					EditorJobs.SoundAddQuest = true;
				}
				
			}
			break;
		default:
			break;
		}
	}	
	
}
