/*
 * Drives EditorJobs quests through their states using a placeholder quest table, which each test
 * may edit before the scene is built. The static EditorJobs members are imported, so calls such as
 * StartingQuest or FixFinishCondition act on the single static quest state, while use is the live
 * instance that owns the windows. Accept and Confirm replay the player's clicks in the order the
 * code needs: add the quest, show its window, then accept or confirm. Time moves only through
 * Host.Run and Host.Frame, so delays in quest chains are checked by running to just below and just
 * above them.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using static EditorJobs;
using Award = EditorJobs.typeFinishAwards;
using Cond = EditorJobs.typeCondition;

public class QuestTests {
	/// <summary>
	/// The edit runs on the table before TestScene.New, so the scene loads the changed quests.
	/// </summary>
	static Scene New(Action<myTasksGame[]> edit = null) {
		myTasksGame[] quests = Scene.PlaceholderQuests();
		if(edit != null) {edit(quests);}
		return TestScene.New(quests);
	}

	static RequiredDescription Pay(Award type, int count, GameResources res = 0) {
		return new RequiredDescription { typeAward = type, count = count, resource = res };
	}

	/// <summary>
	/// Tells whether the child named mark, such as Anim or Done, under quest n's list entry Ts_n is
	/// active.
	/// </summary>
	static bool Mark(int n, string mark) { return GameObject.Find("Ts_" + n).transform.FindChild(mark).gameObject.active; }

	static bool Started(int n) { return StartingQuest(n); }

	/// <summary>
	/// AcceptTrue takes no quest number, so the window for n must be shown before it is called.
	/// </summary>
	static void Accept(int n) {
		use.AddTaskToGame(n);
		use.ShowWindowTask(n);
		AcceptTrue();
	}

	// Finishes quest n, confirms its reward as the player does and lets the next quest start.
	static void Confirm(int n) {
		use.AddTaskToGame(n);
		FixFinishCondition(n, 0);
		use.ShowWindowTask(n);
		// Waiting 2.1 s passes the tap delay; a confirm made earlier pays nothing.
		Host.Run(2.1f);
		use.AcceptFinishQuest();
		Host.Run(0.1f);
	}

	[Fact]
	public void StartNowOrLaterWithTheGroup() {
		// Quest 2 is a key task, so it starts at once with its Anim mark.
		New(q => { q[2].KeyTask = true; q[44].maxTaskForDominant = 1; });
		use.AddTaskToGame(2);
		Assert.Equal(StateTask.Start, ActiveState(2));
		Assert.True(Mark(2, "Anim"));
		Assert.Equal(2, LastShowQuest);
		use.AddTaskToGame(30, 1, 2);
		// Traced by elapsed time: 30 starts between 0.9 and 1.1 s, 31 by 1.6 s, and 32 by 2.1 s,
		// one every half second.
		Host.Run(0.9f);
		Assert.False(Started(30));
		Host.Run(0.2f);
		Assert.True(Started(30) && !Started(31));
		Host.Run(0.5f);
		Assert.True(Started(31) && !Started(32));
		Host.Run(0.5f);
		Assert.True(Started(32) && !Started(33));
		// Setting RunQuest to 44 starts its group. Quest 44's maxTaskForDominant of 1 lets 45 join
		// but not 46.
		RunQuest = 44;
		Host.Run(0.6f);
		Assert.True(Started(44) && Started(45) && !Started(46));
	}

	[Fact]
	public void AcceptEnablesCollidersAndRunsEffects() {
		New();
		Collider gate = new GameObject("Gate").AddComponent<Collider>();
		gate.enabled = false;
		// StructActiveComponent is made without running a constructor and filled by reflection, so
		// that quest 22 holds the gate collider in myInvidualActive.
		StructActiveComponent entry = (StructActiveComponent)RuntimeHelpers.GetUninitializedObject(typeof(StructActiveComponent));
		Host.Set(entry, "myActive", new[] { gate });
		Host.Set(entry, "IndexTask", 22);
		Host.Set(use, "myInvidualActive", new[] { entry });
		Collider lever = new GameObject("Lever").AddComponent<Collider>();
		lever.enabled = false;
		// The lever is registered under openGoldMine. Accepting quest 22 must enable both
		// colliders, mark that identifier accepted and leave one car offer of PickHummer.
		AddToControlEnable(IdentifierQuest.openGoldMine, lever);
		Accept(22);
		Assert.True(lever.enabled && gate.enabled);
		Assert.Equal(StateTask.Accept, idActiveState(IdentifierQuest.openGoldMine));
		Assert.Equal(GameResources.PickHummer, CommandCar.use.questOffers.Single().resource);
		// With island 2 as the input island, accepting productPineTea sets the product icon to
		// PineTea.
		Player.lastLocationInputGame = 2;
		Accept((int)IdentifierQuest.productPineTea);
		Assert.Equal("PineTea", GameObject.Find("IconProduct").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void EventsAdvanceAcceptedQuestsUntilDone() {
		Scene s = New(q => {
			q[30] = Scene.Quest(30, "A", "B", "C");
			for(int c = 0; c < 3; c++) {
				// Quest 30 gets one condition of each event type, with targets of 1, 2 and 3.
				q[30].ListCondition[c].myType = new[] { Cond.InstanceObject, Cond.PerformAction, Cond.CounterObject }[c];
				q[30].ListCondition[c].countFormalAction = c + 1;
			}
		});
		use.AddTaskToGame(30);
		// An event sent before accepting does not count, so condition 0 keeps its full balance of
		// 1.
		RegisterInstanceObject("A");
		Assert.Equal(1, BalanceCondition(30, 0));
		use.ShowWindowTask(30);
		AcceptTrue();
		// After accepting, only events whose type and name match a condition lower its balance. A
		// PerformAction of 5 clears a target of 2 and leaves the balance at 0, not below.
		RegisterCounterObject("A");
		RegisterInstanceObject("A");
		RegisterPerformAction("B", 5);
		RegisterCounterObject("C");
		RegisterInstanceObject("C", 1);
		Assert.Equal(new[] { 0, 0, 1 }, new[] { 0, 1, 2 }.Select(c => BalanceCondition(30, c)));
		Assert.False(Mark(30, "Done"));
		use.ShowWindowTask(30);
		// Completing the last condition while the window is open makes its label read 3/3. The
		// quest then finishes, gets its Done mark and shows the message, which hides again within
		// 1.6 s.
		use.CorrectInstantiateObject("C", Cond.CounterObject, 1);
		Assert.EndsWith("3/3", GameObject.Find("Condition_2").GetComponent<UILabel>().text);
		Assert.Equal(StateTask.Finish, ActiveState(30));
		Assert.True(Mark(30, "Done"));
		Assert.Equal("Задание выполнено!", s.message.text);
		Host.Run(1.6f);
		Assert.False(s.message.gameObject.active);
	}

	[Fact]
	public void ConfirmAfterTheTapDelayPaysAndStartsTheNext() {
		Scene s = New(q => q[30].ListFinishAwards = new[] { Pay(Award.Money, 100), Pay(Award.Resources, 3, GameResources.Fish) });
		int money = Player.Money, fish = Player.GetCount(GameResources.Fish);
		use.AddTaskToGame(30);
		FixFinishCondition(30, 0);
		use.ShowWindowTask(30);
		// Award slot 1 shows the fish icon and its count. With only two awards there is no slot 2
		// and no Repeat button.
		Assert.Equal(("Fish", "3"), (GameObject.Find("AwardIcon_1").GetComponent<UISprite>().spriteName, GameObject.Find("AwardCount_1").GetComponent<UILabel>().text));
		Assert.False(GameObject.Find("AwardIcon_2") || GameObject.Find("Repeat"));
		// Confirming right after showing the window pays nothing. After 2.1 s the same call pays
		// both awards, closes panel 5, removes Ts_30 and plays the finish effect.
		use.AcceptFinishQuest();
		Assert.Equal(money, Player.Money);
		Host.Run(2.1f);
		use.AcceptFinishQuest();
		Assert.Equal(money + 100, Player.Money);
		Assert.Equal(fish + 3, Player.GetCount(GameResources.Fish));
		Assert.True(use.Task_loc1[30].AcceptFinish && !s.panels[5].active);
		Assert.Null(GameObject.Find("Ts_30"));
		Assert.True(GameObject.Find("EffectTaskFinish"));
		// One more frame is enough for quest 31 to start.
		Host.Frame(0.1f);
		Assert.True(Started(31));
	}

	[Fact]
	public void LastQuestOfAnIslandOpensTheNext() {
		New();
		// Only the last quest of an island's range raises lastLocationGameFinish: 33 does not and
		// 34 does. From island 3, quest 85 takes it to 4, and quest 110 on island 4 leaves it at
		// 4.
		Confirm(33);
		Assert.Equal(1, Player.lastLocationGameFinish);
		Confirm(34);
		Assert.Equal(2, Player.lastLocationGameFinish);
		Assert.True(Started(35));
		Player.lastLocationInputGame = 3;
		Confirm(85);
		Assert.Equal(4, Player.lastLocationGameFinish);
		Player.lastLocationInputGame = 4;
		Confirm(110);
		Assert.Equal(4, Player.lastLocationGameFinish);
	}

	[Fact]
	public void GroupChainsOnceAllConfirmedAndStoryStartsItsQuest() {
		Scene s = New(q => {
			// Quest 30 leads a group with 31 and 32 as its followers.
			q[30].myRunTask = typeRunCurrentTask.Dominanta;
			q[30].maxTaskForDominant = 2;
			for(int i = 31; i < 33; i++) {q[i].myRunTask = typeRunCurrentTask.Recessiv; q[i].indexDominant = 30;}
			q[33].NextIndexStore = 9;
		});
		Confirm(29);
		Host.Run(1);
		Assert.True(Started(30) && Started(31) && Started(32));
		Confirm(32);
		Confirm(30);
		// The chain to 33 waits until all three group quests are confirmed, in any order; 32 and
		// 30 alone are not enough.
		Assert.False(Started(33));
		Confirm(31);
		Assert.True(Started(33));
		Confirm(33);
		// Closing the story that quest 33 opens starts quest 70 instead of 34.
		s.windows.CloseStory();
		Host.Frame(0.1f);
		Assert.True(Started(70) && !Started(34));
	}

	[Fact]
	public void ThreeRepeatQuestsAtMostAndConfirmedOnesReset() {
		New(q => q[114].ListFinishAwards = new[] { Pay(Award.Money, 10) });
		// AddRepeatQuest refuses a quest that is already running, such as the second 111, and
		// refuses 115 once three are running.
		Assert.Equal(new[] { true, false, true, true, false }, new[] { 111, 111, 112, 114, 115 }.Select(AddRepeatQuest));
		Assert.Equal(3, CountRepeatRunQuest);
		int money = Player.Money;
		// A confirmed repeat quest pays, counts one finish and returns to None with its condition
		// reset to 1. This frees a slot, so 115 can be added.
		Confirm(114);
		Assert.Equal(money + 10, Player.Money);
		Assert.Equal(1, RepeatQuest.countFinishQuest);
		Assert.Equal(StateTask.None, ActiveState(114));
		Assert.Equal(1, BalanceCondition(114, 0));
		Assert.False(Started(115));
		Assert.True(AddRepeatQuest(115));
	}

	[Fact]
	public void StateQueriesFollowAQuest() {
		New(q => { q[40] = Scene.Quest(40, "Gold", "Wood"); q[40].ListCondition[0].countFormalAction = 500; q[40].InfoMine = true; });
		use.AddTaskToGame(40);
		// The range runs from the first argument up to the first plus the second, both ends
		// included. So 37 to 40 holds quest 40, and 36 to 39 does not.
		Assert.True(AtLeastOneStartingQuest(37, 3));
		Assert.False(AtLeastOneStartingQuest(36, 3));
		Assert.Equal(40, GetInfoMineTask);
		Accept(40);
		RegisterInputButton("Gold", 120);
		Assert.Single(ReturnInfoMinePanel(40));
		// A Gold input of 120 lowers the target of 500 to 380, and the mine panel lists one entry.
		Assert.Equal(380, BalanceCondition(40, 0));
		FixFinishCondition(40, 0);
		// The quest finishes only when every condition is fixed. Only then does GetInfoMineTask
		// drop back to -1.
		Assert.False(idFinishQuest(40));
		FixFinishCondition(40, 1);
		Assert.True(idFinishQuest(40));
		Assert.Equal(-1, GetInfoMineTask);
	}

	[Fact]
	public void SavePacksRunsAndSetInfoReadsThemBack() {
		Action<myTasksGame[]> table = q => q[6].ListCondition[0].countFormalAction = 3;
		New(table);
		// SetInfo restores quest states from a packed string. The asserts read it as quest 2
		// confirmed, 3 finished, 4 started, 5 and 6 accepted and 7 none, with 1 left of the 3
		// needed by 6.
		use.SetInfo = "-3f,r,s,0#,2#,-28n,";
		Assert.True(use.Task_loc1[2].AcceptFinish);
		Assert.Equal(new[] { StateTask.Finish, StateTask.Start, StateTask.Accept, StateTask.Accept, StateTask.None },
			new[] { 3, 4, 5, 6, 7 }.Select(ActiveState));
		Assert.True(Mark(3, "Done") && Mark(4, "Anim") && !Mark(5, "Anim"));
		Assert.Equal(1, BalanceCondition(6, 0));
		use.ShowWindowTask(4);
		AcceptTrue();
		RegisterInputButton("Quest_6");
		// GetSave writes the states back in the same packed form. After 4 is accepted and 6's
		// input is clicked, only those quests' entries differ from the loaded string.
		Assert.Equal("-3f,r,0#,0#,r,-28n,", use.GetSave);
		New(table);
		use.SetInfo = "-4f,-31n,";
		// A quest restored as started starts its successor only after a delay: 0.3 s in, 4 has
		// started and 5 has not.
		Host.Run(0.3f);
		Assert.True(Started(4) && !Started(5));
		New(q => q[2] = Scene.Quest(2));
		use.SetInfo = "-2f,,-32n,";
		// An empty entry keeps quest 2 accepted and is written back unchanged.
		Assert.Equal(StateTask.Accept, ActiveState(2));
		Assert.Equal("-2f,,-32n,", use.GetSave);
		New();
		Player.lastLocationInputGame = 3;
		// On island 3 the same format restores quest 59 as confirmed and 60 as started.
		use.SetInfo = "s,-25n,";
		Assert.True(use.Task_loc1[59].AcceptFinish && Started(60) && !Started(61));
	}

	[Fact]
	public void RepeatSaveRoundTrip() {
		New();
		Assert.Equal("", use.GetSaveRepeatQuest);
		AddRepeatQuest(112);
		Accept(114);
		AddRepeatQuest(116);
		FixFinishCondition(116, 0);
		string save = use.GetSaveRepeatQuest;
		// Loading this string into a new scene must give back the same string, the accepted 114
		// and the Done mark of 116.
		Assert.Equal(",s,,0#,,r,,,,,,,", save);
		New();
		use.SetSaveRepeatQuest = save;
		Assert.Equal(save, use.GetSaveRepeatQuest);
		Assert.Equal(StateTask.Accept, ActiveState(114));
		Assert.True(Mark(116, "Done"));
	}

	[Fact]
	public void HintArrowsPointAtGuiSceneCarAndStorage() {
		New(q => {
			q[22] = Scene.Quest(22, "A", "B", "C", "D");
			// Each condition gets its own help object id. Showing the window and setting
			// ShowHelpsArrow for each index in turn places the four arrows checked below.
			for(int c = 0; c < 4; c++) {q[22].ListCondition[c].FindInfoHelpObject = new[] { 230, 307, 130, 5 }[c];}
		});
		Transform gates = new GameObject("Gates").transform;
		gates.position = new Vector3(5, 0, 5);
		Accept(22);
		Car.enableVehicle = true;
		for(int c = 0; c < 4; c++) {
			use.ShowWindowTask(22);
			ShowHelpsArrow = c;
		}
		Car.enableVehicle = false;
		Transform gui = GameObject.Find("ArrowParent_2").transform;
		Assert.Equal(new Vector3(-245, 48, -107), gui.FindChild("Arrow").localPosition);
		Assert.Equal(new Vector3(-1.95f, 0.67f, 1.95f), gates.FindChild("Arrow").localPosition);
		Assert.Equal(new Vector3(320, 131, 0), GameObject.Find("ArrowParent_1").transform.FindChild("Arrow").localPosition);
		Assert.True(GameObject.Find("Panel_0").active);
		Assert.Equal(new Vector3(372, 57, 0), GameObject.Find("ArrowParent_0").transform.FindChild("Arrow").localPosition);
		// After 0.6 s a trail appears at the Gates position, and after five more seconds the GUI
		// arrow is gone.
		Host.Run(0.6f);
		Assert.Equal(gates.position, GameObject.Find("Treil(Clone)").transform.position);
		Host.Run(5);
		Assert.Null(gui.FindChild("Arrow"));
	}

	[Fact]
	public void Quests93To96LightTheirObelisk() {
		New();
		GameObject[] lit = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			GameObject obelisk = new GameObject("Obelisk");
			lit[i] = new GameObject("Lit");
			lit[i].transform.parent = obelisk.transform;
			lit[i].active = false;
			// The Lit child is handed to each IdQuestControl by reflection, and the frame that
			// follows lets the components start before any quest finishes.
			Host.Set(obelisk.AddComponent<IdQuestControl>(), "activeObject", lit[i]);
		}
		Host.Frame(0.1f);
		// The location changes between the FixFinishCondition calls, and the lights are checked
		// only after the location is reset to 1.
		Player.lastLocationInputGame = Player.currentLocation = 3;
		FixFinishCondition(93, 0);
		FixFinishCondition(96, 0);
		Player.currentLocation = 2;
		FixFinishCondition(95, 0);
		Player.currentLocation = 1;
		Assert.Equal(new[] { true, false, true }, lit.Select(l => l.active));
	}

	[Fact]
	public void TimedSequences() {
		New(q => { q[21] = Scene.Quest(21, myGameIDs.indBuyBaloon); q[21].ListCondition[0].myType = Cond.PerformAction; q[22] = Scene.Quest(22, "Use_PickOld"); });
		Accept(21);
		Accept(22);
		GameObject mine = new GameObject("Mine");
		new GameObject("Tent3").transform.parent = mine.transform;
		Collider door = mine.AddComponent<Collider>();
		door.enabled = false;
		// The mine door stays closed at 10.1 s and opens by 13.1 s, and quest 22 finishes with it.
		QuestAdditional(IdentifierQuest.openGoldMine, mine.transform);
		Host.Run(10.1f);
		Assert.False(door.enabled);
		Host.Run(3);
		Assert.True(door.enabled && FinishQuest(22));
		// QuestProccessingSet for buyBaloon sets the balloon within one frame and finishes quest
		// 21.
		QuestProccessingSet((int)IdentifierQuest.buyBaloon);
		Host.Frame(0.1f);
		Assert.True(GUIControlBaloon.SetBaloon && FinishQuest(21));
		// With location data 1, InitCrit spawns seven enemies named Enemy within six seconds.
		_MatrixCell.SetLocationData = 1;
		use.InitCrit();
		Host.Run(6);
		Assert.Equal(7, StaticValues.lstEnemies.Count(e => e.name == "Enemy"));
		Player.lastLocationInputGame = Player.currentLocation = 4;
		// Run on island 4, lastSimultaeMiniGame confirms quest 121 and moves the balloon to a
		// fixed point.
		use.lastSimultaeMiniGame();
		Player.currentLocation = 1;
		Assert.True(use.Task_loc1[121].AcceptFinish);
		Assert.Equal(new Vector3(992.96f, 2.5f, 684.33f), GameObject.Find("Baloon").transform.position);
	}
}
