// The start: builds the scene, presses the main menu's play button once, runs a few seconds of game
// time, quits as the engine does and prints one line of what it saw.
using System;
using System.IO;
using UnityEngine;

public static class Program {
	public static void Main() {
		Scene scene = Scene.Build(Path.Combine(AppContext.BaseDirectory, "data"));
		bool continued = Player.LoadSavedData;
		scene.control.PlayGame();
		Host.Run(5);
		Host.Quit();

		int running = 0;
		foreach(EditorJobs.myTasksGame quest in scene.jobs.Task_loc1)
			if(quest.GetStart && !quest.AcceptFinish)
				running++;
		bool saved = PreviewLabs.PlayerPrefs.HasKey(SaveLoad.IDCurrentSave) && File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
		Console.WriteLine((continued ? "saved game continued" : "new game") + ": island " + Player.currentLocation + ", quests running " + running + ", money " + Player.Money +
			", food " + Player.Food + ", workers " + StaticValues.lstScrMans.Count + ", save written " + (saved ? "yes" : "no"));
	}
}
