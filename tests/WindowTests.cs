using UnityEngine;
using Xunit;

public class WindowTests {
	static EditorJobs.myTasksGame[] Quests() {
		EditorJobs.myTasksGame[] quests = Scene.PlaceholderQuests();
		quests[0] = Texts(Scene.Quest(0, "Quest_0", "Other"), 515, 516, 533);
		quests[0].KeyTask = true;
		quests[0].ListFinishAwards = new RequiredDescription[] { new RequiredDescription { typeAward = EditorJobs.typeFinishAwards.Resources, resource = GameResources.Fish, count = 30 } };
		quests[1] = Texts(Scene.Quest(1, "Quest_1"), 467, 164, 541);
		return quests;
	}

	static EditorJobs.myTasksGame Texts(EditorJobs.myTasksGame quest, int title, int description, int condition) {
		quest.indXMLTitle = title;
		quest.indXMLDescp = description;
		quest.ListCondition[0].indXMLstrCondition = condition;
		return quest;
	}

	static Transform Child(Component parent, string name) {
		return parent.transform.FindChild(name);
	}

	static string Text(GameObject panel, string name) {
		return Child(panel.transform, name).GetComponent<UILabel>().text;
	}

	/// <summary>A new game, its first story closed: quest 0 runs and its window is open.</summary>
	static Scene Started() {
		Scene scene = TestScene.New(Quests());
		scene.control.PlayGame();
		ControlWindow.use.CloseStory();
		Host.Run(1.5f);
		return scene;
	}

	[Fact]
	public void ClosingTheFirstStoryStartsQuestZeroWhoseKeyWindowShowsItsTexts() {
		Scene scene = TestScene.New(Quests());
		Assert.False(scene.panels[4].active);
		scene.control.PlayGame();
		Assert.True(scene.panels[2].active);
		Assert.False(EditorJobs.idStartingQuest(0));

		ControlWindow.use.CloseStory();
		Host.Run(0.5f);
		Assert.False(scene.panels[2].active);
		Assert.True(EditorJobs.idStartingQuest(0));
		GameObject window = scene.panels[4];
		Assert.True(window.active);
		Assert.Equal("Распродажа", Text(window, "Title"));
		Assert.Equal("Этот товар сейчас продается со скидкой.", Text(window, "Description"));
		Assert.Equal("Микроскоп 0/1", Text(window, "Condition_0"));
		Assert.False(Child(window.transform, "Condition_2").gameObject.active);
		Assert.True(Child(window.transform, "ButtonAccept").gameObject.active);
		Assert.True(Child(scene.questIcons, "Ts_0").gameObject.active);
	}

	[Fact]
	public void AStoryStartsOnlyTheQuestItLeadsTo() {
		Scene scene = Started();
		ControlWindow.StartingShowStore(17);
		ControlWindow.use.CloseStory();
		Host.Run(1);
		Assert.False(EditorJobs.idStartingQuest(17));
		ControlWindow.StartingShowStore(9);
		Assert.True(scene.panels[2].active);
		ControlWindow.use.CloseStory();
		Host.Run(1);
		Assert.True(EditorJobs.idStartingQuest(70));
		Assert.False(EditorJobs.idStartingQuest(71));
		Assert.False(EditorJobs.idStartingQuest(99));
	}

	[Fact]
	public void AQuestIconOpensItsWindowOnceTheOpenOneIsClosed() {
		Scene scene = Started();
		scene.jobs.AddTaskToGame(1);
		GameObject window = scene.panels[4];
		Assert.Equal("Распродажа", Text(window, "Title"));

		scene.questIcons.OnClick(Child(scene.questIcons, "Ts_1").gameObject);
		Assert.Equal("Распродажа", Text(window, "Title"));

		EditorJobs.AcceptTrue();
		Assert.False(window.active);
		scene.questIcons.OnClick(Child(scene.questIcons, "Ts_1").gameObject);
		Assert.True(window.active);
		Assert.Equal("Эффект", Text(window, "Title"));
		Assert.Equal("Книги 0/1", Text(window, "Condition_0"));
		Assert.False(Child(window.transform, "Condition_1").gameObject.active);
	}

	[Fact]
	public void AWaitingTrainingHintFollowsTheClosedOne() {
		Scene scene = Started();
		Assert.True(scene.panels[3].active);
		Host.Set(TrainingGamePlay.use, "indXMLFirstTraining", 335);
		EditorJobs.AcceptTrue();
		Host.Run(1.1f);
		Assert.Equal("Вы уже на этом острове.", Text(scene.panels[3], "TextTraining"));
		TrainingGamePlay.use.CloseTraining();
		Assert.True(scene.panels[3].active);
		Assert.Equal("Этот остров еще не открыт.", Text(scene.panels[3], "TextTraining"));
		TrainingGamePlay.use.CloseTraining();
		Assert.False(scene.panels[3].active);
	}

	[Fact]
	public void AFinishedQuestShowsItsMessageMarkAndRewardWindow() {
		Scene scene = Started();
		EditorJobs.AcceptTrue();
		scene.questIcons.OnClick(Child(scene.questIcons, "Ts_0").gameObject);
		Assert.False(Child(scene.panels[4].transform, "ButtonAccept").gameObject.active);
		EditorJobs.RegisterInputButton("Quest_0");
		Assert.Equal("Микроскоп 1/1", Text(scene.panels[4], "Condition_0"));
		Assert.True(Child(scene.panels[4].transform, "Done_0").gameObject.active);
		Assert.False(Child(scene.panels[4].transform, "Done_1").gameObject.active);
		Host.Run(2.1f);
		scene.jobs.AcceptFinishQuest();
		Assert.False(scene.panels[4].active);

		EditorJobs.RegisterInputButton("Other");
		Assert.Equal("Задание выполнено!", scene.message.text);
		Assert.True(Child(Child(scene.questIcons, "Ts_0"), "Done").gameObject.active);
		scene.questIcons.OnClick(Child(scene.questIcons, "Ts_0").gameObject);
		GameObject reward = scene.panels[5];
		Assert.True(reward.active);
		Assert.Equal("Распродажа", Text(reward, "Title"));
		Assert.Equal("Fish", Child(reward.transform, "AwardIcon_0").GetComponent<UISprite>().spriteName);
		Assert.Equal("30", Text(reward, "AwardCount_0"));
		Assert.False(Child(reward.transform, "AwardIcon_1").gameObject.active);
		Assert.False(Child(reward.transform, "Repeat").gameObject.active);

		Host.Run(2.1f);
		scene.jobs.AcceptFinishQuest();
		Assert.False(reward.active);
		Assert.Null(Child(scene.questIcons, "Ts_0"));
		GameObject effect = GameObject.Find("EffectTaskFinish");
		Assert.True(effect.active);
		Host.Run(2.1f);
		Assert.False(effect.active);
		Assert.True(EditorJobs.idStartingQuest(1));
	}

	[Fact]
	public void TravelToALockedOrTheCurrentIslandShowsAMessageThatHidesAfterItsTime() {
		Scene scene = TestScene.New();
		scene.control.PlayGame();
		ControlLevel.InputLocationFromMap = 1;
		Host.Run(2.1f);
		Assert.False(scene.message.gameObject.active);
		ControlLevel.InputLocationFromMap = 2;
		Assert.True(scene.message.gameObject.active);
		Assert.Equal("Этот остров еще не открыт.", scene.message.text);
		Host.Run(1.5f);
		ControlLevel.InputLocationFromMap = 1;
		Assert.Equal("Вы уже на этом острове.", scene.message.text);
		Host.Run(1.5f);
		Assert.True(scene.message.gameObject.active);
		Host.Run(0.6f);
		Assert.False(scene.message.gameObject.active);
		Assert.Equal(1, Player.currentLocation);
	}

	[Fact]
	public void TheIconStripScrollsToAnIconAndItsClickShowsTheEffect() {
		Scene scene = TestScene.New();
		foreach(string effect in new string[] { "Tea", "FishSoup", "CookedMeat", "E3", "E4", "E5" })
			scene.sales.AddEffectsToGame(effect);
		Vector3 top = scene.saleIcons.GetPosFirstIcon;
		Assert.Equal(top, Child(scene.saleIcons, "Tea").position);
		for(int i = 0; i < 3; i++)
			scene.sales.DownIconSystem();
		Assert.Equal(top, Child(scene.saleIcons, "CookedMeat").position);
		Assert.Equal(top, scene.saleIcons.GetPosFirstIcon);

		scene.sales.AddEffectsToGame("Tea");
		Assert.Equal(top, Child(scene.saleIcons, "Tea").position);
		scene.saleIcons.OnClick(Child(scene.saleIcons, "Tea").gameObject);
		GameObject panel = GameObject.Find("PanelSale");
		Assert.Equal("Эффект", Text(panel, "Title"));
		Assert.Equal("Чай: рабочие работают быстрее.", Text(panel, "Description"));
	}

	[Fact]
	public void AClickArrowWaitsForItsClickAndATimedOneGoesAfterItsDelay() {
		Scene scene = TestScene.New();
		scene.jobs.InstArrowGUI(0, new Vector3(5, 7, 0), true, 0, false);
		scene.jobs.InstArrowGUI(2, Vector3.zero, false, 5, false);
		Transform click = GameObject.Find("ArrowParent_0").transform.FindChild("Arrow");
		Transform timed = GameObject.Find("ArrowParent_2").transform.FindChild("Arrow");
		Assert.Equal(new Vector3(5, 7, 0), click.localPosition);
		timed.SendMessage("OnClick");
		Host.Run(4.9f);
		Assert.True(click && timed);
		Host.Run(0.2f);
		Assert.False(timed);
		click.SendMessage("OnClick");
		Host.Frame(0);
		Assert.False(click);
	}
}
