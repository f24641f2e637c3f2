/*
 * Builds a quest list from placeholders: quest 0 is a key quest with a 30 fish award, and both
 * quests take their title, description and first condition from label indices. The tests then
 * follow the story, the quest window, the quest icons, the training hints and a click arrow. By
 * use, panels[2] is the story, panels[3] the training hint and panels[4] the quest window.
 */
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

	/// <summary>
	/// Overwrites the label indices in place and returns the same quest so it can be assigned in
	/// one line.
	/// </summary>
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
		// The first test shows that 0.5 s after closing the story is already enough for the window
		// to be open.
		Host.Run(1.5f);
		return scene;
	}

	/// <summary>
	/// Quest 0 is not started while the story panel is up; CloseStory starts it, opens its window
	/// with the texts and progress "0/1", hides unused conditions, shows the accept button and its
	/// Ts_0 icon.
	/// </summary>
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
	public void AQuestIconOpensItsWindowOnceTheOpenOneIsClosed() {
		Scene scene = Started();
		scene.jobs.AddTaskToGame(1);
		GameObject window = scene.panels[4];
		Assert.Equal("Распродажа", Text(window, "Title"));

		// While a window is open, clicking another quest's icon leaves the open window unchanged;
		// after AcceptTrue closes it, the same click opens quest 1.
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
		// The private field is set before accepting, so the hint shown 1.1 s later comes from
		// label 335. Closing it brings up one more waiting hint, and only the second close hides
		// the panel.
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
	public void AClickArrowWaitsForItsClick() {
		Scene scene = TestScene.New();
		// The arrow is placed at local (5, 7, 0) under ArrowParent_0 and is still alive after 6 s
		// without a click.
		scene.jobs.InstArrowGUI(0, new Vector3(5, 7, 0), true, 0, false);
		Transform click = GameObject.Find("ArrowParent_0").transform.FindChild("Arrow");
		Assert.True(new Vector3(5, 7, 0) == click.localPosition);
		Host.Run(6);
		Assert.True(click);
		click.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		// Unity destroys objects at the end of a frame, so a frame must run before the destroyed
		// arrow tests false.
		Host.Frame(0);
		Assert.False(click);
	}
}
