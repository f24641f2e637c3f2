/*
 * Checks SaveLoad round trips. Values are saved to the prefs store and to the object files, then
 * the static state is zeroed or the scene is rebuilt with TestScene.Again, and the load must give
 * the same values back. The prefs store is read directly, using key names that SaveLoad exposes
 * and that follow the current Player.Name. Profile removal and clearing are checked against both
 * the prefs keys and the .loc files under persistentDataPath.
 */
using System.IO;
using UnityEngine;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

public class SaveTests {
	/// <summary>
	/// Award icons show alpha 1 when earned and 0.3 when not, so the alpha tells an award's shown
	/// state.
	/// </summary>
	static float Alpha(AwardsPanel panel, string icon) {
		return panel.transform.FindChild(icon).GetComponent<UISprite>().alpha;
	}

	static void Travel(int island) {
		ControlLevel.InputLocationFromMap = island;
		Host.Run(3);
	}

	[Fact]
	public void RecordGivesBackPlayerShopKitchenQuestsAndCarOnAFreshLoad() {
		Scene scene = TestScene.New();
		scene.control.PlayGame();
		// Food loads back as 55 rather than 5, so the food argument is added to what the scene
		// started with, while the other three come back as given.
		Player.AddBasicData(120, 5, 7, 3);
		Player.Practice = 2500;
		Player.HousingSpace = 4;
		Player.CountAllAction = 9;
		Player.AddCount(GameResources.Fish, 6);
		ControlShop.use.SetCountBuy(4, 2);
		ControlKitchen.use.SetStateRecipe = "1,1,0";
		scene.jobs.AddTaskToGame(1);
		scene.jobs.AddTaskToGame(2);
		Host.Run(1);
		scene.jobs.ShowWindowTask(2);
		EditorJobs.AcceptTrue();
		Assert.True(EditorJobs.AddRepeatQuest(112));
		Car.enableVehicle = true;
		Init.currentMeshCar = 3;
		// The three save strings are taken before saving, so the load can be compared with them
		// exactly.
		string player = Player.currentPlayer.GetSave, quests = scene.jobs.GetSave, repeat = scene.jobs.GetSaveRepeatQuest;
		SaveLoad.Data(ModeInfo.Save);
		Assert.False(Player.isChangeRes);
		Car.enableVehicle = false;
		// Everything is zeroed before the reload, so each value checked afterwards can only come
		// from the record.
		Init.currentMeshCar = Player.Money = Player.Food = Player.Gold = Player.Level = Player.Practice = Player.HousingSpace = Player.CountAllAction = 0;
		Player.AddCount(GameResources.Fish, -6);

		scene = TestScene.Again();
		SaveLoad.Data(ModeInfo.Load);
		Assert.Equal(player, Player.currentPlayer.GetSave);
		Assert.Equal(new int[] { 120, 55, 7, 3, 2500, 4, 9, 6 }, new int[] { Player.Money, Player.Food, Player.Gold, Player.Level,
			Player.Practice, Player.HousingSpace, Player.CountAllAction, Player.GetCount(GameResources.Fish) });
		Assert.Equal(3, ControlShop.use.BalanceObject(4));
		Assert.Equal("1,1,0", ControlKitchen.use.GetStateKitchen);
		Assert.True(EditorJobs.StartingQuest(1));
		Assert.True(EditorJobs.AcceptingQuest(2));
		Assert.True(EditorJobs.StartingQuest(112));
		Assert.Equal(quests, scene.jobs.GetSave);
		Assert.Equal(repeat, scene.jobs.GetSaveRepeatQuest);
		Assert.Equal(3, Init.currentMeshCar);
	}

	[Fact]
	public void WithoutAVehicleTheRecordEndsEmptyAndLoadsMeshZero() {
		Scene scene = TestScene.New();
		scene.control.PlayGame();
		Init.currentMeshCar = 5;
		SaveLoad.Data(ModeInfo.Save);
		// Without a vehicle the record ends with '/', and loading gives mesh 0 even though 5 was
		// set.
		Assert.EndsWith("/", Prefs.GetString(SaveLoad.IDCurrentSave, null));
		SaveLoad.Data(ModeInfo.Load);
		Assert.Equal(0, Init.currentMeshCar);
	}

	[Fact]
	public void AdditionalDataKeepsTheAwardsAndThePanelsShowThem() {
		TestScene.New();
		// A fresh profile writes six zeros for the additional data, and the pioneer icon starts at
		// 0.3.
		Assert.Equal("0,0,0,0,0,0", Prefs.GetString(SaveLoad.AdditionalDataPlayer, null));
		Assert.Equal(0.3f, Alpha(Control.gameAwardPanel, "iconPioneer"));
		Player.awPioneer = Player.awWinner = 1;
		RepeatQuest.countFinishQuest = 4;
		SaveLoad.AdditionalData(ModeInfo.Save, -1);
		Player.awPioneer = Player.awWinner = RepeatQuest.countFinishQuest = 0;

		TestScene.Again();
		// The six fields come back as pioneer, rescuer, healer, winner, traveler and the repeat
		// finish count.
		Assert.Equal(new int[] { 1, 0, 0, 1, 0, 4 }, new int[] { Player.awPioneer, Player.awRescuer, Player.awHealer,
			Player.awWinner, Player.awTraveler, RepeatQuest.countFinishQuest });
		foreach(AwardsPanel panel in new AwardsPanel[] { Control.menuAwardsPanel, Control.gameAwardPanel }) {
			Assert.Equal(1f, Alpha(panel, "iconPioneer"));
			Assert.Equal(1f, Alpha(panel, "iconWinner"));
			Assert.Equal(0.3f, Alpha(panel, "iconRescuer"));
		}
		Player.awRescuer = 1;
		SaveLoad.AdditionalData(ModeInfo.Save, -1);
		// A load with 0 refreshes the menu panel from the values just saved.
		SaveLoad.AdditionalData(ModeInfo.Load, 0);
		Assert.Equal(1f, Alpha(Control.menuAwardsPanel, "iconRescuer"));
		Assert.Equal(0.3f, Alpha(Control.menuAwardsPanel, "iconHealer"));
	}

	[Fact]
	public void RemoveProfielesLeavesNoKeyOrFileOfThatProfileAndKeepsTheCurrentOnes() {
		Scene scene = TestScene.New();
		scene.control.PlayGame();
		Init.sumControlHelpsMan = 2;
		string[][] keys = new string[2][];
		foreach(string name in new string[] { "Ann", "Bob" }) {
			Player.Name = name;
			ControlLevel.SaveFileObjectScene();
			Player.SaveLastLocation();
			Player.SaveLocationFinishResources(1, true);
			// The keys are read after each name change because their names follow Player.Name.
			// Setting the helpers first makes every per-profile key exist.
			keys[name == "Ann" ? 0 : 1] = new string[] { SaveLoad.InfoLocation, SaveLoad.IDCurrentSave, SaveLoad.HelpsMan,
				SaveLoad.InfoResourcesFinishLoc, SaveLoad.AdditionalDataPlayer };
		}
		Init.sumControlHelpsMan = 0;
		Assert.True(SaveLoad.hasSaved("Ann"));
		Assert.All(keys[0], key => Assert.True(Prefs.HasKey(key)));

		// Removing the first profile while the second is current keeps the second profile's keys,
		// .loc file and saved data. It also clears FirstRunGame to empty.
		SaveLoad.RemoveProfieles("Ann");
		Assert.Equal("Bob", Player.Name);
		Assert.False(SaveLoad.hasSaved("Ann"));
		Assert.True(Player.LoadSavedData);
		Assert.All(keys[1], key => Assert.True(Prefs.HasKey(key)));
		Assert.Equal(string.Empty, Prefs.GetString(SaveLoad.FirstRunGame, null));
		// Flush writes the prefs to PlayerPrefs.txt, so the file can be searched for the removed
		// name.
		Prefs.Flush();
		Assert.DoesNotContain("Ann", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
		Assert.Equal(new string[] { "Bob" }, System.Array.ConvertAll(Directory.GetFiles(Application.persistentDataPath, "*.loc"),
			f => Path.GetFileNameWithoutExtension(f)));
		Assert.NotEqual(string.Empty, FileDataTools.ReadFile(false));
	}

	[Fact]
	public void ClearingWipesTheFilesAtStartAndAllDataOnRequest() {
		Scene scene = TestScene.New();
		scene.control.PlayGame();
		ControlLevel.SaveFileObjectScene();
		Player.SaveLastLocation();
		Player.Name = "Ann";
		ControlLevel.SaveFileObjectScene();

		// ClearData is set only for the rebuild. The start wipes every .loc file, but the
		// saved-data flag stays set.
		LoadScene.ClearData = true;
		TestScene.Again();
		LoadScene.ClearData = false;
		Assert.Empty(Directory.GetFiles(Application.persistentDataPath, "*.loc"));
		Assert.True(Player.LoadSavedData);

		ControlLevel.SaveFileObjectScene();
		// With _ClearStartAllInfo set, StartInit wipes everything: the flag, the FirstRunGame key
		// and the object file.
		SaveLoad.use._ClearStartAllInfo = true;
		SaveLoad.use.StartInit();
		Assert.False(Player.LoadSavedData);
		Assert.False(Prefs.HasKey(SaveLoad.FirstRunGame));
		Assert.Equal(string.Empty, FileDataTools.ReadFile(false));
	}

	[Fact]
	public void InfoLocationHoldsFinishInputSavedAndHasSavedReadsTheThirdDigit() {
		TestScene.New();
		Assert.False(Player.LoadSavedData);
		Player.lastLocationGameFinish = 3;
		Player.lastLocationInputGame = 2;
		Player.lastSaveLocation = 0;
		Player.SaveInfoLocation();
		// InfoLocation holds three digits: the finished island, the input island and the last
		// saved island. The values 3, 2 and 0 give 320.
		Assert.Equal("320", Prefs.GetString(SaveLoad.InfoLocation, null));
		Assert.False(Player.LoadSavedData);
		// SaveLastLocation copies the input island into the third digit, giving 322, and hasSaved
		// then reports a save.
		Player.SaveLastLocation();
		Assert.Equal("322", Prefs.GetString(SaveLoad.InfoLocation, null));
		Assert.True(SaveLoad.hasSaved("Player"));

		Player.lastLocationGameFinish = Player.lastLocationInputGame = 1;
		Player.lastSaveLocation = 0;
		// The reload reads all three digits back from the key, undoing the values set just before
		// it.
		TestScene.Again();
		Assert.Equal(new int[] { 3, 2, 2 }, new int[] { Player.lastLocationGameFinish, Player.lastLocationInputGame, Player.lastSaveLocation });
	}

	[Fact]
	public void AFinishedIslandKeepsItsOwnCountsWhileVisitedAndAcrossRuns() {
		Scene scene = TestScene.New();
		scene.control.PlayGame();
		Player.AddCount(GameResources.Fish, 10);
		// The 10 fish gathered on island 1 are not counted as transit resources.
		Assert.False(Player.SaveTransitResources());
		Player.lastLocationGameFinish = 2;
		Travel(2);
		Assert.Equal(2, Player.currentLocation);
		Player.AddCount(GameResources.Fish, 5);
		Travel(1);
		// Island 2 keeps its own counts. After adding 5 there, island 1 shows 10 again; after
		// taking 4 on island 1, island 2 still shows 15. A restart keeps 15 on island 2 and 10 - 4
		// = 6 on island 1.
		Assert.Equal(1, Player.lastFinishLocRes);
		Assert.Equal(10, Player.GetCount(GameResources.Fish));
		Player.AddCount(GameResources.Fish, -4);
		Travel(2);
		Assert.Equal(15, Player.GetCount(GameResources.Fish));
		Host.Quit();

		scene = TestScene.Again();
		scene.control.PlayGame();
		Assert.Equal(15, Player.GetCount(GameResources.Fish));
		Travel(1);
		Assert.Equal(6, Player.GetCount(GameResources.Fish));
	}
}
