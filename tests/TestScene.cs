using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene per test, built by the example's own Scene, with its saves in a new folder and the
/// game's static state as a new process has it.
/// </summary>
public static class TestScene {
	public static Scene New(EditorJobs.myTasksGame[] quests = null, string[] layouts = null) {
		ControlLevel.isPause = false;
		ControlLevel.countMyTent = 0;
		StaticValues.lstScrMans.Clear();
		StaticValues.lstEnemies.Clear();
		EditorJobs.showCurrentWindow = false;
		EditorJobs.SoundAddQuest = true;
		SubInformation.Show = false;
		GUIControlBaloon.SetBaloon = false;
		CopterEvil.stateMyShooting = CopterEvil.startAttacsBaloon = false;
		Player.currentPlayer.SetData = string.Empty;
		Player.lastFinishLocRes = -1;
		Player.currentLocation = 1;
		Init.currentMeshCar = Init.sumControlHelpsMan = 0;
		Car.enableVehicle = TrainingGamePlay.showBlocked = false;
		ControlTouch.startShowTraining = -1;
		ControlTouch.myWindow = TypeWindowCurrent.None;
		Player.optionsSoundValue = 1;
		Player.EfFood = Player.isChangeQuest = Player.isChangeRes = false;
		string folder = Path.Combine(Path.GetTempPath(), "island-tests", Guid.NewGuid().ToString("N"));
		return Scene.Build(folder, quests, layouts);
	}

	/// <summary>
	/// A new scene over the same save folder, as a second run of the game.
	/// </summary>
	public static Scene Again(EditorJobs.myTasksGame[] quests = null, string[] layouts = null) {
		Player.currentPlayer.SetData = string.Empty;
		StaticValues.lstScrMans.Clear();
		return Scene.Build(Application.persistentDataPath, quests, layouts);
	}
}
