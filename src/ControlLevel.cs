/*
 * Switches the game between island locations and saves and restores each location's placed objects
 * as text. Objects with the tags in tagsBuilds are written per tag as blocks starting with eW and
 * the tag index, one ":k," line per subtype holding each Fabric's save string. LoadInfo and
 * InitInfoLoad parse that text, or the start and finish templates from InfoDataLocation, into
 * myLoadingPrefabs sets, and InstanceInfoLoad instantiates them. LoadData must run first: it fills
 * the templates and sets the static `use` instance that the static location code calls through.
 * Pause, focus-loss and quit handlers flush saves, and share timers so the same state is not saved
 * twice in a few seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControlLevel : MonoBehaviour{
	static ControlLevel use;
	static bool _isPause=false;
	public static HashSet<myLoadingPrefabs> myLevelInfo=new HashSet<myLoadingPrefabs>();
	
	public static string nW=System.Environment.NewLine;
	/// <summary>
	/// Block marker for save text; LoadInfo splits on the same '№' character as a literal, so the
	/// two must stay equal.
	/// </summary>
	public static string eW		="№";
    public static string qW		=",";
    public static string lW		="<";
    public static string rW		=">";
    public static string tW		="-";
	public static string kW		="/";
	
	/// <summary>
	/// The array position of each tag is its block number in save text and the IndexType used for
	/// InfoPrefabs.ListInstant, so reordering breaks existing saves.
	/// </summary>
	public static string[] tagsBuilds={"Tent","Veh","Env","Product","Decor"};
	public static float TimeStartGameLocation=10;
	/// <summary>
	/// lastTimeUnfocus limits focus-loss saves to one per 5 seconds; savelastUnFocus marks a
	/// 4-second window after such a save in which OnApplicationQuit skips its own save.
	/// </summary>
	float lastTimeUnfocus=0,savelastUnFocus=0;
	bool saveunFocus=false;
	float lastPauseTime=0;
	bool _restore=false;
	static _StructInfoLocationObject[] myDataInstanceLocation=null;
	static _StructInfoLocationObject[] myDataFinishLocation=null;
	/// <summary>
	/// Per-tag templates of ":k," subtype headers, indexed by tag number and then by
	/// Fabric.PodType, so a PodType must be below the row length (3, 3, 85, 23 and 25 for the five
	/// tags).
	/// </summary>
	public static string[][] mySaveString={
		new string[]{":0,",":1,",":2,"},
		new string[]{":0,",":1,",":2,"},
		new string[]{":0,",":1,",":2,",":3,",":4,",":5,",":6,",":7,",":8,",":9,",":10,",":11,",":12,",":13,",":14,",":15,",":16,",":17,",":18,",":19,",":20,",":21,",":22,",":23,",":24,",":25,",":26,",":27,",":28,",":29,",":30,",":31,",":32,",":33,",":34,",":35,",":36,",":37,",":38,",":39,",":40,",":41,",":42,",":43,",":44,",":45,",":46,",":47,",":48,",":49,",":50,",":51,",":52,",":53,",":54,",":55,",":56,",":57,",":58,",":59,",":60,",":61,",":62,",":63,",":64,",":65,",":66,",":67,",":68,",":69,",":70,",":71,",":72,",":73,",":74,",":75,",":76,",":77,",":78,",":79,",":80,",":81,",":82,",":83,",":84,"},
		new string[]{":0,",":1,",":2,",":3,",":4,",":5,",":6,",":7,",":8,",":9,",":10,",":11,",":12,",":13,",":14,",":15,",":16,",":17,",":18,",":19,",":20,",":21,",":22,"},
		new string[]{":0,",":1,",":2,",":3,",":4,",":5,",":6,",":7,",":8,",":9,",":10,",":11,",":12,",":13,",":14,",":15,",":16,",":17,",":18,",":19,",":20,",":21,",":22,",":23,",":24,"},
	};
	
	public static bool stoppedInput=true;
	[HideInInspector]
	[SerializeField]
	private _MatrixCell Coverage;
	
	[SerializeField]
	private GameObject IconHelp;
	
	[HideInInspector]
	[SerializeField]
	private InfoDataLocation dataLocation;
	
	public static ScrMan[] startingMans;
	
	/// <summary>
	/// Pausing mutes all audio; the time scale is left alone while the options panel is open.
	/// </summary>
	public static bool isPause {
			set { _isPause = value;
				  AudioListener.volume = value ? 0 : 1;
				  if(!Control.openPanelOptions){Time.timeScale = value ? 0 : 1;}
			}
			get { return _isPause; }
	}
		
	static myTent[] bonusHouse=new myTent[0];
	
	static bool blockListTent=false;

	public static int countMyTent=0;

	static int currentMan=0,countMan=0;	

	/// <summary>
	/// Cell indices into _MatrixCell.mC for each location (row = location number minus 1);
	/// SetFirstSettingsPlayer uses a few columns and InstantMansGame up to the first 11.
	/// </summary>
	static int[,] posFixStart={
		{6426,6026,4049,3850,3751,5625,5225,4727,4025,5338,6826,6518,5037,7627,4025},
		{6930,6430,7426,7125,8133,5120,6544,8351,8451,7551,5020,5824,8739,6930,7941},
		{7532,6832,8335,6922,7125,7527,6364,4516,4960,7064,5262,9143,7025,6217,5316},
		{8340,7740,6937,7427,6237,6224,6651,5659,5052,4042,4737,5824,6426,5217,7128}
	};
	
	static int controlMaxStateLocation=4;

	public static Vector3 instTr=new Vector3(970,0,730);

	private void StartInitControl(){
		if(LoadScene.ClearData){FileDataTools.ClearAllFiles();}
		dataLocation.StartInit(); Coverage.StartInit();
	}


	/// <summary>
	/// Order matters: the templates are parsed before `use` is assigned, and the location methods
	/// need both.
	/// </summary>
	public void LoadData(ControlLevel sComp){
		StartInitControl();
		LoadDataStartInstanceObjects();
		use=sComp;
	}

	private void OnApplicationQuit(){
		//здесь будет записываться состояние Кэша при выходе из приложения
		if(Control.isSetHooks){msHooks.Unhook();}
		if(!Control.MainMenu){
			bool saveTransit=Player.SaveTransitResources() || Player.isChangeQuest || Player.isChangeRes;
			// Skips saving while a focus-loss save is in progress, or within 4 seconds after one
			// when no transit, quest or resource change is pending; SaveTransitResources is still
			// called because it is the first operand.
			if(saveunFocus || (Time.realtimeSinceStartup<=savelastUnFocus && !saveTransit)){return;}
			if(Player.LocationCurrent) {
				SaveFileObjectScene();
				Player.SaveLastLocation();
			}else if(saveTransit){SaveLoad.Data(ModeInfo.Save);}
		}
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	void Restore(){
		// Runs the unpause that OnApplicationPause held back while the window was minimized.
		if(Control.isLoadedGame){if(_restore){_Pause(false);} _restore=false;}
	}
	
	public static void PauseMaximezed(){
		use.Restore();
	}
	
	void OnApplicationPause(bool pauseState){
		if(!Control.isLoadedGame){return;}
		// Repeated pause events within 0.15 s are treated as one burst; an unpause inside the
		// burst while the window is minimized is deferred to PauseMaximezed instead of applied.
		if(Time.realtimeSinceStartup>lastPauseTime){
			lastPauseTime=Time.realtimeSinceStartup+0.15f;
		}else if(!pauseState && msWindow.isMinimazedGame){_restore=true;return;}
		_Pause(pauseState);
	}
	void _Pause(bool pauseState){
		isPause=pauseState;
		if(!pauseState) {saveunFocus=false;}
		if(pauseState){
			bool GoFileSave=!Control.MainMenu;
			// Saves only if more than 5 seconds have passed since the last focus-loss save, and
			// only when a quest or resource changed.
			if(GoFileSave && Time.realtimeSinceStartup>lastTimeUnfocus){
				bool saveTransit=Player.isChangeQuest || Player.isChangeRes;
				if(saveTransit){
					lastTimeUnfocus=Time.realtimeSinceStartup+5;
					saveunFocus=true;
					if(Player.LocationCurrent) {
						SaveFileObjectScene();
						Player.SaveLastLocation();
					}else{SaveLoad.Data(ModeInfo.Save);}
					saveunFocus=false;
					savelastUnFocus=Time.realtimeSinceStartup+4;
				}
			}
			PreviewLabs.PlayerPrefs.Flush();
		}
	}
	
	public void ResetDataPrefabs(){
		EditorJobs.use.ResetStateQuest();
		ControlShop.use.ClearCountBuy=0;
		ControlStorage.ClearExtendedPanel();
		RepeatQuest.ClearData();
		Skill.ClearInfo();
		Init.countHelpMan=0;
		Init.currentMeshCar=0;
		Init.sumControlHelpsMan=0;
		Init.BuildStorage=false;
	}

	/// <summary>
	/// Saves the current location (which also destroys its tagged objects) before clearing the rest
	/// of the scene, and stops the vehicle.
	/// </summary>
	public void SaveDataCurrentPlayer(){
		Player.SaveTransitResources();
		if(Player.LocationCurrent) {
			inGameSaveObjectsToFile();
			Player.SaveLastLocation();
			PreviewLabs.PlayerPrefs.Flush();
		}
		Player.currentPlayer.lastname=Player.Name;
		ClearObjectsScene();
		EditorJobs.ClearPanelIcon(); SaleEffectsControl.ClearPanelIcon();
		//отключить машину
		Car.enableVehicle=false; Car.Moved=false; Car.UpdateShopAfterOpen=false;
	}

	/// <summary>
	/// With a saved cache and a non-empty file, the location is rebuilt from the file; otherwise
	/// start settings are applied and the location's start template (index location minus 1) is
	/// used.
	/// </summary>
	public void InstantLastInGameLocation(){
		int lastGameLocation=Player.lastLocationInputGame;
		bool isSumCache=Player.LoadSavedData;
		Player.lastFinishLocRes=-1;
		_MatrixCell.SetLocationData=lastGameLocation;
		if(isSumCache) {
			string textAssetData=FileDataTools.ReadFile(false);
			myLevelInfo.Clear();
			if(!string.IsNullOrEmpty(textAssetData)) {
				SaveLoad.Data(ModeInfo.Load);
				LoadInfo(textAssetData,ref myLevelInfo);
				// CountManGame is read before the men are spawned and written back afterwards, so
				// it keeps the saved value.
				int savePop=Player.CountManGame;
				InstantMansGame(savePop);
				Player.CountManGame=savePop;
				InstanceCurrentLocation(lastGameLocation,myLevelInfo);
			}else{isSumCache=false;}
		}
		if(!isSumCache){
			SetFirstSettingsPlayer(lastGameLocation);
			InstanceCurrentLocation(lastGameLocation,myDataInstanceLocation[lastGameLocation-1].myLocationInfo);
		}
		Control.MainMenu=false;
		DisableButtons=false;
	}

	/// <summary>
	/// Gives the player the starting data of a location entered for the first time; Practice is set
	/// to a default only when it is 0, and only then is the skill info refreshed.
	/// </summary>
	private static void SetFirstSettingsPlayer(int numberLocation){
		switch(numberLocation){
			case 1:
				Player.AddBasicData(0,50,0,1);
				ControlShop.use.ClearCountBuy=0;
				StaticMethods.AddMan(_MatrixCell.mC[posFixStart[0,0]].posMan);
				SaveLoad.StartInitQuest();
			break;
			case 2:
				// `practice` and `isUpdateSkill` are declared here and reused by later cases,
				// since a switch shares one scope.
				int practice=Player.Practice; Player.AddBasicData(500,150,20,2);

				ControlShop.use.ClearCorrect=0;
				
				bool isUpdateSkill=false;
				if(practice==0) {practice=8100;isUpdateSkill=true;}
				Player.Practice=practice;
				if(isUpdateSkill) {Skill.UpdateInfoSkill();}
				Player.HousingSpace=2;
				StaticMethods.AddMan(_MatrixCell.mC[posFixStart[1,0]].posMan);
				StaticMethods.AddMan(_MatrixCell.mC[posFixStart[1,2]].posMan);
				EditorJobs.use.FixAllStateQuest(1); 
				
				/// добавить во второй локации с самого начала
				ControlShop.use.SetCountBuy(14,2);
			break;
			case 3:
				practice=Player.Practice; Player.AddBasicData(500,150,20,2);
				Player.AddCount(GameResources.Broat,10);
				ControlShop.use.ClearCorrect=0;
				isUpdateSkill=false;
				if(practice==0) {practice=19000;isUpdateSkill=true;}
				Player.Practice=practice;
				if(isUpdateSkill) {Skill.UpdateInfoSkill();}
				Player.HousingSpace=2;
				StaticMethods.AddMan(_MatrixCell.mC[posFixStart[2,0]].posMan);
				StaticMethods.AddMan(_MatrixCell.mC[posFixStart[2,1]].posMan);
				EditorJobs.use.FixAllStateQuest(2);
				ControlShop.use.SetCountBuy(14,2);
				ControlShop.use.SetCountBuy(11,1);
			break;
			case 4:
				practice=Player.Practice; Player.AddBasicData(0,0,300,2);
				ControlShop.use.ClearCorrect=0;
				isUpdateSkill=false;
				if(practice==0) {practice=32000;isUpdateSkill=true;}
				Player.Practice=practice;
				if(isUpdateSkill) {Skill.UpdateInfoSkill();}
				Player.HousingSpace=2;
				StaticMethods.AddMan(_MatrixCell.mC[posFixStart[3,0]].posMan);
				StaticMethods.AddMan(_MatrixCell.mC[posFixStart[3,2]].posMan);
				EditorJobs.use.FixAllStateQuest(3);
				ControlShop.use.SetCountBuy(14,2);
				ControlShop.use.SetCountBuy(11,1);
				ControlShop.use.SetCountBuy(9,1);
				ControlShop.use.SetCountBuy(7,1);
				int[] tempCounts=new int[7]{25,30,10,10,15,15,5};
				GameResources[] tempResources=new GameResources[7]{
					GameResources.Meat,GameResources.Powder,GameResources.Potato,GameResources.Spices,
					GameResources.Fish,GameResources.Mushrooms,GameResources.DriedFood
				};
				Player.AddCounts(tempCounts,tempResources);
			break;
		}
	}

	/// <summary>
	/// Picks one of three modes: 0 for a higher location than the latest reached (start template,
	/// then start settings), 1 for an earlier one (finish template, buttons dimmed), 2 for the
	/// latest one itself (saved file). Returns true only when leaving the latest location for an
	/// earlier one, which forces a save.
	/// </summary>
	private static bool InputLocation(int value){
		bool isWinFinish=false;
		bool isChangeLocation=false;
		int startingMode=0;
		if(value>Player.lastLocationInputGame){
			startingMode=0;
			Player.SaveLocationFinishResources(Player.lastLocationInputGame,true);
			Player.lastLocationInputGame=value;
			Player.SaveInfoLocation();
			isChangeLocation=true;
		}else if(value<Player.lastLocationInputGame){
			startingMode=1;
			if(Player.currentLocation==Player.lastLocationInputGame) {isWinFinish=true;}
		}else if(value==Player.lastLocationInputGame){startingMode=2;}
		msCamera.StateGameGUI=false;
		msMap.Show=false;
		ControlWindow.HideCurrentTraining();
		// This save must precede ClearObjectsScene, because inGameSaveObjectsToFile finds the
		// objects by tag.
		if(isWinFinish) {
			inGameSaveObjectsToFile();
			SaveLoad.Data(ModeInfo.Save);
			Player.lastSaveLocation=Player.lastLocationInputGame;
			Player.SaveInfoLocation(); 
			PanelResourcGUI.ClearShowInfoman=0;
			PreviewLabs.PlayerPrefs.Flush();
		}
		ClearObjectsScene();
		// ClearObjectsScene above still uses the old Player.currentLocation;
		// InstanceCurrentLocation sets the new one afterwards.
		_MatrixCell.SetLocationData=value;
		if(startingMode==0){
			InstanceCurrentLocation(value,myDataInstanceLocation[value-1].myLocationInfo);
			use.DisableButtons=false;
		}else if(startingMode==1){
			Player.LoadLocationFinishResources(value);
			// Only 3 finish templates exist, which fits: value is below lastLocationInputGame (at
			// most 4), so value-1 is at most 2.
			InstanceCurrentLocation(value,myDataFinishLocation[value-1].myLocationInfo);
			use.DisableButtons=true;
			if(value==1)TrainingGamePlay.StartShow(16);
		}else if(startingMode==2){ 
			 string textAssetData=FileDataTools.ReadFile(false);
			 myLevelInfo.Clear();
			 if(!string.IsNullOrEmpty(textAssetData)){
				LoadInfo(textAssetData,ref myLevelInfo);
			 }
			 int savePop=Player.CountManGame;
			 InstantMansGame(savePop);
			 Player.CountManGame=savePop;
			 InstanceCurrentLocation(value,myLevelInfo);
			 use.DisableButtons=false;
		};
		if(isChangeLocation){
			// Start settings come after the objects are built, because they place men on cells of
			// the new location.
			SetFirstSettingsPlayer(value);
			ControlStorage.ClearExtendedPanel();
		}
		EditorJobs.RegisterInputButton("GotLoc_"+value);
		return isWinFinish;
	}

	/// <summary>
	/// Fades to black, switches location, holds 1.5 s after a save or 0.3 s otherwise, then fades
	/// back in; input and camera dragging stay blocked the whole time.
	/// </summary>
	static IEnumerator GoToLocation(int correctIndexLoc){
		stoppedInput=true;
		DragCamera.Stopped=true;
		yield return use.StartCoroutine(Control.LerpAlpha(0,1,0.3f,true));
		bool saveData=InputLocation(correctIndexLoc);
		yield return new WaitForSeconds(saveData ? 1.5f : 0.3f);
		msCamera.StateGameGUI=true;
		yield return use.StartCoroutine(Control.LerpAlpha(1,0,0.7f,false));
		DragCamera.Stopped=false;
		stoppedInput=false;
		if(correctIndexLoc==3) {Player.awTraveler=1;/*для подсказки*/}
		yield break;
	}
	
	/// <summary>
	/// Accepts only 1 to controlMaxStateLocation, up to the last finished location, and not the
	/// current one; the getter returns the last finished location, not the last value set.
	/// </summary>
	public static int InputLocationFromMap{
		set{
			if(value>0 && value<=controlMaxStateLocation) {
				if(value<=Player.lastLocationGameFinish) {
					if(value!=Player.currentLocation) {
						SoundManager.PlayGUI=msTrack.MapGoToIsland;
						TimeStartGameLocation=Time.realtimeSinceStartup;
						use.StartCoroutine(GoToLocation(value));
					}else{MessageControl.Show(LangXML.Label(348),2);}
				}else{MessageControl.Show(LangXML.Label(349),2);}
			}
		}
		get{return Player.lastLocationGameFinish;}
	}

	/// <summary>
	/// Parses the 4 start templates and 3 finish templates once; entry i holds location i+1.
	/// </summary>
	private void LoadDataStartInstanceObjects(){
		myDataInstanceLocation=new _StructInfoLocationObject[4];
		for(int i=0; i<myDataInstanceLocation.Length; i++){
			myDataInstanceLocation[i]=new _StructInfoLocationObject();
			LoadInfo(InfoDataLocation.GetStart(i+1),ref myDataInstanceLocation[i].myLocationInfo);
		}
		myDataFinishLocation=new _StructInfoLocationObject[3];
		for(int i=0; i<myDataFinishLocation.Length; i++){
			myDataFinishLocation[i]=new _StructInfoLocationObject();
			LoadInfo(InfoDataLocation.GetFinish(i+1),ref myDataFinishLocation[i].myLocationInfo);
		}
		if(SaveLoad.LoadXML) {LangXML.LoadLocalizeXML();}
	}

	private static void InstanceCurrentLocation(int numberLocation, HashSet<myLoadingPrefabs> myLoad){
		Player.currentLocation=numberLocation;
		InstanceInfoLoad(myLoad);
		// The help icon is shown only while the latest location reached is the first one.
		if(use.IconHelp!=null) {use.IconHelp.SetActiveRecursively(Player.lastLocationInputGame==1);}
		if(numberLocation==1){
			if(Player.lastLocationGameFinish==2 && Player.lastLocationInputGame==1) {TrainingGamePlay.StartShow(12);}
		}else if(numberLocation==2){
			if(!EditorJobs.idStartingQuest(70)) {
				ControlWindow.StartingShowStore(9);
			}
		}else if(numberLocation==3){
			if(!EditorJobs.idStartingQuest(71)) {
				ControlWindow.StartingShowStore(18);
			}
			if(EditorJobs.idProcessing(119)) {
				ControlWindow.StartingShowStore(28);
			}
		}else if(numberLocation==4){
			if(!EditorJobs.idStartingQuest(99)) {ControlWindow.StartingShowStore(25);}
			if(EditorJobs.idFinishQuest(112) && !EditorJobs.idFinishQuest(122)) {
				// Effect 26 is placed only after quest 112 is finished and quest 122 is not;
				// effect 27's Baloon child is added once quest 121 is also finished.
				Transform trans=(Instantiate(Init.GetEffects(26)) as Transform);
				trans.position=new Vector3(1002.6f,0,708.7f);
				if(EditorJobs.idFinishQuest(121)) {
				Transform tr=(Instantiate(Init.GetEffects(27))as Transform).FindChild("Baloon");
				tr.position=new Vector3(992.96f,2.5f,684.33f);}
			}
		}
	}	

	/// <summary>
	/// Destroys every object with a build tag or the "Delete" tag. Unity destroys them at the end
	/// of the frame, so FindGameObjectsWithTag may still return them during the same frame.
	/// </summary>
	private static void ClearObjectsScene(){
		int allCount=tagsBuilds.Length;
		for(int i=0; i<allCount; i++){
			GameObject[] myMass=GameObject.FindGameObjectsWithTag(tagsBuilds[i]);
			if(myMass!=null){int countIter=myMass.Length;for(int j=0; j<countIter; j++) {Object.Destroy(myMass[j]);}}
		}
		StaticMethods.ClearLocation();
		GameObject[] myMassClear=GameObject.FindGameObjectsWithTag("Delete");
		if(myMassClear!=null){int countIterLoc=myMassClear.Length;for(int j=0; j<countIterLoc; j++) {Object.Destroy(myMassClear[j]);}}
		Init.InfoDataClear(Player.currentLocation-1);
		ClearHouse();
		SoundManager.ClearSoundSource();
		ControlWindow.HideAdditionalPanel();
	}
	
	private static void ClearMans(){
		int count=StaticValues.lstScrMans.Count;
		// Destroys from the last index down, then empties the list.
		while(count>0){
			count--; Object.Destroy(StaticValues.lstScrMans[count].gameObject);
		}
		StaticValues.lstScrMans.Clear();
	}
	
	private static void ClearHouse(){
		bonusHouse=new myTent[0];
		blockListTent=false;
		countMyTent=0;
		Init.BuildStorage=false;
	}

	/// <summary>
	/// blockListTent keeps the loop from being entered again while it runs; entries that are null
	/// or not FinishAction are skipped, and GetBonusClick is read only for what its getter does.
	/// </summary>
	public static void AllClick(){
		if(!blockListTent){
			blockListTent=true;
			for(int i=0; i<countMyTent; i++){
				if(bonusHouse[i]!=null && bonusHouse[i].FinishAction){
					if(bonusHouse[i].GetBonusClick) {;}
				}
			}
			blockListTent=false;
		}
	}

	/// <summary>
	/// Sums upgrade levels over registered tents, ignoring destroyed (null) ones.
	/// </summary>
	public static int countAllUpgrade{
		get{
			int sumLevels=0;
			for(int i=0; i<countMyTent; i++){
				if(bonusHouse[i]!=null) {sumLevels+=bonusHouse[i].currentLevelUpgrade;}
			}
			return sumLevels;
		}
	}
	
	/// <summary>
	/// Appends a tent, growing the array by exactly one each time, so countMyTent always equals its
	/// length.
	/// </summary>
	public static myTent ToList{
		set{
			if(value!=null){
				countMyTent++;
				System.Array.Resize(ref bonusHouse,countMyTent);
				bonusHouse[countMyTent-1]=value;
			}
		}
	}
	
	/// <summary>
	/// Hands out the men spawned by InstantMansGame in order; when they are used up or the next one
	/// is null, falls back to ScrGetMan.
	/// </summary>
	public static ScrMan GetMan{
		get{
			ScrMan man=null;
			if(currentMan<countMan) {
				currentMan++;
				man=startingMans[currentMan-1];
			}
			return man!=null ? man : ScrGetMan;
		}
	}

	public static void InstantMansGame(int count){
		countMan=count;
		currentMan=0;
		startingMans=new ScrMan[count];
		int correctLocationNumber=Player.lastLocationInputGame-1;
		for(int i=0;i<count;i++){
			// The first 11 men go to fixed cells from posFixStart for the latest location reached;
			// e.g. count 13 puts men 0–10 on fixed cells and men 11–12 on free positions.
			startingMans[i]=StaticMethods.AddMan(i<11 ? _MatrixCell.mC[posFixStart[correctLocationNumber,i]].posMan : MyMatrix.GetFreePosition());
		}
	}

	[HideInInspector]
	[SerializeField]
	private UISlicedSprite[] disableButtons;
	[HideInInspector]
	[SerializeField]
	private Collider[] disableButtonsCol;
	bool _DisableButtons=false;
	/// <summary>
	/// Only reacts to a change; expects at least 2 colliders and 4 sprites. Disabled buttons lose
	/// their colliders and drop to 0.4 alpha.
	/// </summary>
	private bool DisableButtons{
		set {
			if(value!=_DisableButtons){
				_DisableButtons=value;
				disableButtonsCol[0].enabled=!value;
				disableButtonsCol[1].enabled=!value;
				float alpha=value ? 0.4f : 1;
				disableButtons[0].alpha=alpha;
				disableButtons[1].alpha=alpha;
				disableButtons[2].alpha=alpha;
				disableButtons[3].alpha=alpha;
			}
		}
	}
	
	/// <summary>
	/// Returns the first man with bAutoControl, otherwise the last man in the list, or null when
	/// the list is empty.
	/// </summary>
	static ScrMan ScrGetMan{
		get{
			int total=StaticValues.lstScrMans.Count;ScrMan man=null;
			for(int i=0;i<total;i++){
				man=StaticValues.lstScrMans[i];if(man.bAutoControl) {return man;}
			}return man;
		}
	}
	
	public static void ClearArrayObjects(GameObject[] clearObj){
		int total=clearObj.Length;
		for(int i=0; i<total; i++){
			Object.Destroy(clearObj[i]);
		}
	}
	
	/// <summary>
	/// Same text as retSaveInfoObject, but each tag's objects are destroyed right after being
	/// written, leaving the scene cleared.
	/// </summary>
	static void inGameSaveObjectsToFile(){
		string info=string.Empty;
		int allCount=tagsBuilds.Length;
		for(int i=0; i<allCount; i++){
			GameObject[] myMass=GameObject.FindGameObjectsWithTag(tagsBuilds[i]);
			info+=(eW+(i.ToString()+nW));
			info+=GetBlock(myMass,i);
			ClearArrayObjects(myMass);
		}
		FileDataTools.SaveFile(info,false);
	}
	
	public static void SaveFileObjectScene(){
		string info=retSaveInfoObject();
		FileDataTools.SaveFile(info,false);
	}
	
	/// <summary>
	/// Waits `delay` seconds, then spawns an enemy on cell toIndex.
	/// </summary>
	IEnumerator InstanceCrit(float delay,int toIndex){
		yield return new WaitForSeconds(delay);
		StaticMethods.CreateEnemy(_MatrixCell.mC[toIndex].posCell,"Enemy");
	}

	#region INSTANCE_INFO_PREFABS
	/// <summary>
	/// IndexType values outside ListInstant are skipped. Each object is created at instTr, then
	/// given its cell index through InitStartSettings, or its whole InfoLine through
	/// InitStartSubInfo when the line holds extra values. An empty entry stops the rest of that
	/// subtype.
	/// </summary>
	public static void InstanceInfoLoad(HashSet<myLoadingPrefabs> myBase){
		int maxIndex=InfoPrefabs.use.ListInstant.Length;
		foreach(myLoadingPrefabs item in myBase){
			if(item.IndexType<maxIndex){
				InfoPrefabs.myInstantingPrefabs myInstant=InfoPrefabs.use.ListInstant[item.IndexType];
				for(int i=0; i<item.infoSubType.Length; i++){
					int? subType=item.infoSubType[i].subType;
					if(subType!=null){
						GameObject myInstance=myInstant.ListPrefabs[subType.Value].prefab;
						int infoLen=item.infoSubType[i].info.Length;
						for(int j=0; j<infoLen; j++){
							if(item.infoSubType[i].info[j].NoCorrectInfo){break;}
							int? idxToPos=item.infoSubType[i].info[j].indexToPos;
							if(idxToPos!=null){
								GameObject myInst=(Instantiate(myInstance,instTr,Quaternion.identity) as GameObject);
								myInst.name=myInstance.name;
								if(!item.infoSubType[i].info[j].SubInfo) {
									myInst.SendMessage("InitStartSettings",idxToPos.Value);
								}else{
									myInst.SendMessage("InitStartSubInfo",item.infoSubType[i].info[j],SendMessageOptions.DontRequireReceiver);
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Text before the first marker is dropped, so block i becomes IndexType i-1. Block 5 (tag
	/// index 4) is parsed without extra values. Blocks with no subtypes are left out of the set.
	/// </summary>
	public static void LoadInfo(string textAsset,ref HashSet<myLoadingPrefabs> baseList){
		string[] myMassStr=textAsset.Split('№');
		textAsset=string.Empty;
		int remains=myMassStr.Length;
		baseList=new HashSet<myLoadingPrefabs>();
		for(int i=1; i<remains; i++){
			bool isExt=i!=5;
			InfoInstanceObject[] item=InitInfoLoad(myMassStr[i],isExt);
			if(item!=null) {
				myLoadingPrefabs myLoad=new myLoadingPrefabs();
				myLoad.IndexType=i-1;
				myLoad.infoSubType=item;
				baseList.Add(myLoad);
			}
		}
		myMassStr=null;
	}
	
	/// <summary>
	/// Element 0 of the ':' split is the block header, so each later element is one subtype. For
	/// ":3,12,45," plus a newline, the ',' split gives "3", "12", "45" and the newline, so allInfo
	/// is 2 and positions 12 and 45 are read. Element 0 is the subtype header and the last is the
	/// line end. subType is the element's position, not the number written in it.
	/// </summary>
	public static InfoInstanceObject[] InitInfoLoad(string parse,bool special){
		InfoInstanceObject[] myArr=null;
		string[] myMass=parse.Split(':');
		parse=null;
		int len=myMass.Length;
		if(len>1){
			myArr=new InfoInstanceObject[len-1];			
			for(int i=1;i<len;i++){
				string[] reparse=myMass[i].Split(',');
				int idx=i-1;
				int allInfo=reparse.Length-2;
				if(allInfo>0){
					myArr[idx].info=new InfoLine[allInfo];
					myArr[idx].subType=idx;
					for(int k=1;k<allInfo+1;k++){
						if(!string.IsNullOrEmpty(reparse[k])){
							if(special){
								int?[] exInfo=myTools.ParseInfo(reparse[k]);
								myArr[idx].info[k-1].indexToPos=exInfo[0].Value;
								myArr[idx].info[k-1].info=exInfo;
								myArr[idx].info[k-1].SubInfo=exInfo.Length>1;
							}else myArr[idx].info[k-1].indexToPos=myTools.ValueParseFast(reparse[k]);
						}else myArr[idx].info[k-1].NoCorrectInfo=true;
					}
				}else{
					// A subtype with no entries gets a null subType, and InstanceInfoLoad skips
					// it.
					myArr[idx].subType=null;
				}
				reparse=null;
			}
			myMass=null;
		}
		return myArr;
	}
	
	public static string GetBlock(GameObject[] myListObj,int type){
		// Works on a copy so the static templates in mySaveString are not changed; objects without
		// a Fabric are not written.
		string[] myInfoFrm=new string[mySaveString[type].Length];
		mySaveString[type].CopyTo(myInfoFrm,0);
		int countObj=myListObj.Length;
		Fabric foundFabric;
		for(int i=0;i<countObj;i++){
			foundFabric=myListObj[i].GetComponent<Fabric>();
			if(foundFabric){myInfoFrm[foundFabric.PodType]+=(foundFabric.RetSaveInfo()+qW);}
		}
		return retConcatString(myInfoFrm);
	}

	public static string retConcatString(string[] myStr){
		string final=string.Empty;
		int len=myStr.Length;
		for(int i=0;i<len;i++){
			final+=myStr[i]+nW;
		}
		return final;
	}

	/// <summary>
	/// Builds the save text without touching the scene, one block per tag in tagsBuilds order.
	/// </summary>
	public static string retSaveInfoObject(){
		string info=string.Empty;
		int allCount=tagsBuilds.Length;
		for(int i=0; i<allCount; i++){
			GameObject[] myMass=GameObject.FindGameObjectsWithTag(tagsBuilds[i]);
			info+=(eW+(i.ToString()+nW));
			info+=GetBlock(myMass,i);
		}
		return info;
	}
	#endregion
	
	#region class
	private class _StructInfoLocationObject{
		public int numberLocation;
		public HashSet<myLoadingPrefabs> myLocationInfo=new HashSet<myLoadingPrefabs>();
	}
	#endregion				
	
	/// <summary>
	/// Replaces the file's contents with the text plus a line break.
	/// </summary>
	public static void ReWriteFile(string apStr,string path){
		System.IO.StreamWriter fileSW=new System.IO.StreamWriter(path);
		fileSW.WriteLine(apStr); fileSW.Close();
	}
}
