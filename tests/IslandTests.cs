/*
 * Exercises island layouts, travel between islands and saving through the static game state. Each
 * test builds a scene from Layouts, calls PlayGame, and then moves time only through Host.Run,
 * Host.Quit or Host.Pause. It then inspects the static Player, ControlLevel and _MatrixCell values
 * and the saved object file. The spawned layout is read back as ControlLevel's save string and
 * checked by substring, so whether a cell index such as 6060 appears tells which island's objects
 * are live.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class IslandTests {
	// Four start and three finish layouts: island 1 has two tents, a Hovel with sub info and a decor;
	// island 2 a product; island 1 finished a decor.
	static readonly string[] Layouts = {
		"№0:0,5050,5051,№1№2:0,:1,:2,:3,5252<3-4>,№3№4:0,5353,", "№0№1№2№3:0,:1,:2,6060,", "", "",
		"№0№1№2№3№4:0,:1,4040,", "", ""
	};

	/// <summary>
	/// Returns the save string of the live scene, so the Contains and DoesNotContain checks show
	/// which layout is currently spawned.
	/// </summary>
	static string Objects() {
		return ControlLevel.retSaveInfoObject();
	}

	/// <summary>
	/// Requests an island through InputLocationFromMap and then runs three seconds of simulated
	/// time. Every assertion after a Travel call reads the state that this run leaves behind.
	/// </summary>
	static void Travel(int island) {
		ControlLevel.InputLocationFromMap = island;
		Host.Run(3);
	}

	[Fact]
	public void NewGameOnIslandTwoPutsWorkersOnFixedCellsWithFirstSettings() {
		Scene scene = TestScene.New(null, Layouts);
		// Setting both the last input island and the last finished island to 2 makes the new game
		// start on island 2. The two workers must land on the posMan points of cells 6930 and
		// 7426, in that order.
		Player.lastLocationInputGame = Player.lastLocationGameFinish = 2;
		scene.control.PlayGame();

		Assert.Equal(2, Player.currentLocation);
		Assert.Contains(":2,6060,", Objects());
		Assert.Equal(new[] { _MatrixCell.mC[6930].posMan, _MatrixCell.mC[7426].posMan },
			StaticValues.lstScrMans.Select(m => m.transform.position));
		Assert.Equal(2, Player.CountManGame);
		Assert.Equal(new[] { 500, 150, 20, 2, 8100, 2 },
			new[] { Player.Money, Player.Food, Player.Gold, Player.Level, Player.Practice, Player.HousingSpace });
	}

	[Fact]
	public void SavedObjectsComeBackOnTheirCellsAndAreWrittenTheSame() {
		Scene scene = TestScene.New(null, Layouts);
		scene.control.PlayGame();
		Host.Quit();
		// ReadFile(false) returns the object file that Host.Quit just wrote, so both island 1
		// lines of the layout must appear in it.
		string saved = FileDataTools.ReadFile(false);
		Assert.Contains(":0,5050,5051,", saved);
		Assert.Contains(":3,5252<3-4>,", saved);

		// Blank layouts: the objects can come back only from the saved file.
		scene = TestScene.Again();
		scene.control.PlayGame();
		Fabric hovel = GameObject.Find("Hovel").GetComponent<Fabric>();
		Assert.Equal(5252, hovel.indexCell);
		// The Hovel must sit on its saved cell, mark that cell as taken, and write its sub info
		// back in the same <3-4> form it was read with.
		Assert.Equal(_MatrixCell.mC[5252].posCell, hovel.transform.position);
		Assert.False(_MatrixCell.mC[5252].Free);
		Assert.Equal("5252<3-4>", hovel.RetSaveInfo());
		ControlLevel.SaveFileObjectScene();
		// Saving again with no changes must give exactly the same file, so load followed by save
		// changes nothing.
		Assert.Equal(saved, FileDataTools.ReadFile(false));
	}

	[Fact]
	public void TravelForwardToAFinishedIslandAndBackSpawnsTheirLayouts() {
		Scene scene = TestScene.New(null, Layouts);
		scene.control.PlayGame();
		Player.lastLocationGameFinish = 2; // island 2 opened, as finishing island 1 does

		// Island 2 is open, so the trip succeeds: the island 1 objects such as 5050 are gone and
		// the worker count stays at 2.
		Travel(2);
		Assert.Equal(2, Player.currentLocation);
		Assert.Equal(2, Player.lastLocationInputGame);
		Assert.Contains(":2,6060,", Objects());
		Assert.DoesNotContain("5050", Objects());
		Assert.Equal(2, StaticValues.lstScrMans.Count);
		Assert.Equal(2, Player.CountManGame);

		Travel(1);
		Assert.Equal(1, Player.currentLocation);
		Assert.Contains(":1,4040,", Objects());
		Assert.DoesNotContain("6060", Objects());
		// Leaving island 2 keeps its layout in the saved file, which is where the return trip
		// reads it from.
		Assert.Contains(":2,6060,", FileDataTools.ReadFile(false));

		Travel(2);
		Assert.Equal(2, Player.currentLocation);
		Assert.Contains(":2,6060,", Objects());
		Assert.DoesNotContain("4040", Objects());
		// Coming back must not duplicate the workers, so the list still holds two.
		Assert.Equal(2, StaticValues.lstScrMans.Count);

		Host.Quit();
		scene = TestScene.Again(null, Layouts);
		scene.control.PlayGame();
		Assert.Equal(2, StaticValues.lstScrMans.Count);

		// From a finished island to a new one the buttons come back.
		Player.lastLocationGameFinish = 3;
		Travel(1);
		// On the finished island 1, Button_0 is dimmed to 0.4. Travelling on to the new island 3
		// brings all four buttons back to full alpha and re-enables the first two colliders.
		Assert.Equal(0.4f, GameObject.Find("Button_0").GetComponent<UISlicedSprite>().alpha);
		Travel(3);
		Assert.Equal(3, Player.currentLocation);
		Assert.All(new[] { "Button_0", "Button_1", "Button_2", "Button_3" }, b => Assert.Equal(1, GameObject.Find(b).GetComponent<UISlicedSprite>().alpha));
		Assert.True(GameObject.Find("Button_0").GetComponent<Collider>().enabled && GameObject.Find("Button_1").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void LockedOrCurrentIslandIsRefused() {
		Scene scene = TestScene.New(null, Layouts);
		scene.control.PlayGame();

		// Island 2 is not open yet, so the trip is refused with label 349. A trip to the current
		// island 1 is refused with label 348. Neither refusal changes the location or the spawned
		// layout, and NotEmpty makes sure the labels are real text.
		Travel(2);
		Assert.Equal(LangXML.Label(349), scene.message.text);
		Assert.NotEmpty(scene.message.text);
		Travel(1);
		Assert.Equal(LangXML.Label(348), scene.message.text);
		Assert.NotEmpty(scene.message.text);
		Assert.Equal(1, Player.currentLocation);
		Assert.Equal(1, Player.lastLocationInputGame);
		Assert.Contains(":0,5050,5051,", Objects());
	}

	[Fact]
	public void AllClickCollectsReadyTents() {
		Scene scene = TestScene.New(null, Layouts);
		// A two-second bonusTime on the tent prefab makes both tents ready after 2.5 s. The
		// AllClick before that pays nothing, the next pays 20 in total, and a third one right
		// after pays nothing more.
		InfoPrefabs.use.ListInstant[0].ListPrefabs[0].prefab.GetComponent<myTent>().bonusTime = 2;
		scene.control.PlayGame();
		Assert.Equal(2, ControlLevel.countMyTent);
		int money = Player.Money;

		ControlLevel.AllClick();
		Assert.Equal(money, Player.Money);
		Host.Run(2.5f);
		ControlLevel.AllClick();
		Assert.Equal(money + 20, Player.Money);
		ControlLevel.AllClick();
		Assert.Equal(money + 20, Player.Money);
	}

	[Fact]
	public void LoadInfoReadsBlocksAndGroups() {
		HashSet<myLoadingPrefabs> set = null;
		// The head before the first № adds no block. Blocks 1 and 3 are empty and are absent from
		// the set, which leaves the indices 0, 2 and 4.
		ControlLevel.LoadInfo("head№0:0,5050,,5051,:1,№1№2:0,7<1-2>,№3№4:0,12<3-4>,", ref set);
		Assert.Equal(new[] { 0, 2, 4 }, set.Select(b => b.IndexType).OrderBy(i => i));

		InfoInstanceObject[] tents = set.First(b => b.IndexType == 0).infoSubType;
		Assert.Equal(0, tents[0].subType);
		// An empty entry between two commas gives a null index marked NoCorrectInfo, and the
		// trailing ':1,' leaves the second entry with a null subType.
		Assert.Equal(new int?[] { 5050, null, 5051 }, tents[0].info.Select(l => l.indexToPos));
		Assert.Equal(new[] { false, true, false }, tents[0].info.Select(l => l.NoCorrectInfo));
		Assert.Null(tents[1].subType);

		InfoLine env = set.First(b => b.IndexType == 2).infoSubType[0].info[0];
		Assert.True(env.SubInfo);
		// In block 2 the form 7<1-2> is split into the number and its two sub values, so info
		// holds 7, 1 and 2.
		Assert.Equal(new int?[] { 7, 1, 2 }, env.info);

		// Block 5 is plain: the sub info marks are skipped and the digits read as one number.
		InfoLine decor = set.First(b => b.IndexType == 4).infoSubType[0].info[0];
		Assert.Equal(1234, decor.indexToPos);
		Assert.False(decor.SubInfo);
		Assert.Null(decor.info);
	}

	/// <summary>
	/// Adds one Broat so there is a change to save, deletes the file, then pauses and resumes. The
	/// result tells whether that pause wrote a new file.
	/// </summary>
	static bool SavedOnPause() {
		ControlStorage.AddResources(GameResources.Broat, 1);
		FileDataTools.Delete();
		Host.Pause(true);
		Host.Pause(false);
		return FileDataTools.ReadFile(false) != string.Empty;
	}

	[Fact]
	public void PauseSavesAtMostOnceInFiveSeconds() {
		Scene scene = TestScene.New();
		scene.control.PlayGame();
		Host.Run(1);

		// The first pause save at 1 s also clears isChangeRes. The pause at 2 s is held back
		// because it falls within five seconds of that save. The one at 6.5 s, 5.5 s after the
		// save, writes again.
		Assert.True(SavedOnPause());
		Assert.False(Player.isChangeRes);
		Host.Run(1);
		Assert.False(SavedOnPause());
		Host.Run(4.5f);
		Assert.True(SavedOnPause());
	}

	[Fact]
	public void QuitRightAfterAPauseSaveIsSkippedUnlessSomethingChanged() {
		Scene scene = TestScene.New();
		scene.control.PlayGame();
		Host.Run(1);
		Assert.True(SavedOnPause());

		FileDataTools.Delete();
		// Right after the pause save, a quit with nothing new writes nothing. Adding a resource
		// makes the next quit save, and after 4.5 more seconds a quit saves even with nothing
		// added.
		Host.Quit();
		Assert.Equal(string.Empty, FileDataTools.ReadFile(false));
		ControlStorage.AddResources(GameResources.Broat, 1);
		Host.Quit();
		Assert.NotEqual(string.Empty, FileDataTools.ReadFile(false));

		FileDataTools.Delete();
		Host.Run(4.5f);
		Host.Quit();
		Assert.NotEqual(string.Empty, FileDataTools.ReadFile(false));
	}
}
