using System.IO;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void NewGameEntersIslandOneAndASecondRunContinuesIt() {
		Scene scene = TestScene.New();
		Assert.True(Control.MainMenu);
		Assert.True(Control.isLoadedGame);
		Assert.Equal("Player", Player.Name);

		scene.control.PlayGame();
		Host.Run(1);
		Assert.False(Control.MainMenu);
		Assert.Equal(1, Player.currentLocation);
		Assert.Equal(50, Player.Food);
		Assert.Single(StaticValues.lstScrMans);
		Host.Quit();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));

		scene = TestScene.Again();
		Assert.Equal(0, Player.Food);
		scene.control.PlayGame();
		Assert.Equal(50, Player.Food);
		Assert.Equal(1, Player.CountManGame);
		Assert.Single(StaticValues.lstScrMans);
	}
}
