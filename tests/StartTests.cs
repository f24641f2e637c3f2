/*
 * A new scene opens in the main menu with a loaded game and the default name. PlayGame then enters
 * island 1 with 50 food, one man, a Game_ music clip and Ambient_0. Host.Quit writes
 * PlayerPrefs.txt, and TestScene.Again rebuilds from it: food reads 0 until PlayGame restores 50,
 * and no second man is added.
 */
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
		AudioSource musik = GameObject.Find("Musik").GetComponent<AudioSource>(), ambient = GameObject.Find("Ambient").GetComponent<AudioSource>();
		Assert.True(musik.isPlaying);
		Assert.StartsWith("Game_", musik.clip.name);
		Assert.True(ambient.isPlaying);
		Assert.Equal("Ambient_0", ambient.clip.name);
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
