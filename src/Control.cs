using UnityEngine;
using System.Collections;

/// <summary>
/// The game's main component: its Start sets the game going, and the main menu's play button
/// enters the game.
/// </summary>
public class Control : MonoBehaviour {
	
	public static Control use;
	
	public static bool MainMenu = true;
	public static bool isLoadedGame = false;
	public static bool openPanelOptions = false;
	public static bool isSetHooks = false;
	
	public static AwardsPanel menuAwardsPanel;
	public static AwardsPanel gameAwardPanel;
	
	//Имя профиля, если ещё ни один не играл
	public string defaultName = "Player";
	
	[SerializeField]
	private SaveLoad saveLoad;
	
	[SerializeField]
	private ControlLevel controlLevel;
	
	[SerializeField]
	private SubInformation subInformation;
	
	[SerializeField]
	private AwardsPanel _menuAwardsPanel;
	
	[SerializeField]
	private AwardsPanel _gameAwardPanel;
	
	//Спрайт на весь экран для затемнения
	[SerializeField]
	private UISlicedSprite fullScreen;
	
	[SerializeField]
	private GameObject panelMainMenu;
	
	[SerializeField]
	private UILabel[] labelSoundValue;
	
	/// <summary>
	/// SaveLoad first, since every SaveLoad accessor goes through its use; the islands of the
	/// profile played last are read back before the layouts load.
	/// </summary>
	void Start() {
		use = this;
		menuAwardsPanel = _menuAwardsPanel;
		gameAwardPanel = _gameAwardPanel;
		
		saveLoad.StartInit();
		
		Player.currentPlayer.lastname = PreviewLabs.PlayerPrefs.GetString(SaveLoad.FirstRunGame, string.Empty);
		Player.Name = (!string.IsNullOrEmpty(Player.currentPlayer.lastname)) ? Player.currentPlayer.lastname : defaultName;
		
		string infoLocation = PreviewLabs.PlayerPrefs.GetString(SaveLoad.InfoLocation, "110");
		Player.lastLocationGameFinish = infoLocation[0] - '0';
		Player.lastLocationInputGame = infoLocation[1] - '0';
		Player.lastSaveLocation = infoLocation[2] - '0';
		
		controlLevel.LoadData(controlLevel);
		subInformation.StartInit();
		SaveLoad.AdditionalData(ModeInfo.Load, 1);
		
		MainMenu = true;
		isLoadedGame = true;
	}
	
	/// <summary>
	/// The main menu's play button: the profile becomes the one played last and the game is
	/// entered on its island.
	/// </summary>
	public void PlayGame() {
		panelMainMenu.SetActiveRecursively(false);
		Player.currentPlayer.lastname = Player.Name;
		Player.SaveStartInfo();
		controlLevel.InstantLastInGameLocation();
		SoundManager.PlayMusik = msTrack.GameAmbient;
	}
	
	/// <summary>
	/// Applies the options to the game and refreshes options panel n (the main menu's or the
	/// game's); another n refreshes none.
	/// </summary>
	public static void UpdateOptions(int n) {
		SoundManager.VolumeSound = Player.optionsSoundValue;
		
		if(n > -1 && n < use.labelSoundValue.Length)
			use.labelSoundValue[n].text = Mathf.RoundToInt(Player.optionsSoundValue * 100).ToString();
	}
	
	/// <summary>
	/// Fades the full-screen sprite's alpha; it is switched on before a fade that covers the screen
	/// (showFirst) and off after one that uncovers it.
	/// </summary>
	public static IEnumerator LerpAlpha(float from, float to, float seconds, bool showFirst) {
		UISlicedSprite sprite = use.fullScreen;
		
		if(showFirst)
			sprite.gameObject.SetActiveRecursively(true);
		
		float t = 0;
		while(t < 1) {
			t += (seconds > 0) ? Time.deltaTime / seconds : 1;
			sprite.alpha = Mathf.Lerp(from, to, t);
			yield return null;
		}
		
		if(!showFirst)
			sprite.gameObject.SetActiveRecursively(false);
	}
}
