/*
 * Drives the sound manager, the sale and effect icons, the hover information panel and the matrix
 * cell through a fresh test scene per test. Each test sets static values directly (Player.Level,
 * Player.currentLocation, SoundManager properties), advances simulated time with Host.Run, and
 * reads the result back from scene children, AudioSource fields, AudioListener and Player
 * counters. The helpers at the top find a named audio source under the scene's sound object, build
 * a resource requirement, and check one icon slot of the information panel.
 */
using System;
using UnityEngine;
using Xunit;

public class SoundSaleTests {
	/// <summary>
	/// FindChild yields null for an unknown name, so a wrong name fails here with an exception
	/// rather than an assertion.
	/// </summary>
	static AudioSource Source(Scene scene, string name) {
		return scene.sound.transform.FindChild(name).GetComponent<AudioSource>();
	}

	/// <summary>
	/// Only the Resources award type is built here; the resource value and amount are copied in
	/// unchanged.
	/// </summary>
	static RequiredDescription Res(GameResources resource, int count) {
		return new RequiredDescription { typeAward = EditorJobs.typeFinishAwards.Resources, resource = resource, count = count };
	}

	/// <summary>
	/// A slot passes only if it is active and both texts match exactly; the count is compared as
	/// label text, so an amount of 2 must read "2".
	/// </summary>
	static void Slot(Transform slot, string icon, string count) {
		Assert.True(slot.gameObject.active);
		Assert.Equal(icon, slot.FindChild("Icon").GetComponent<UISprite>().spriteName);
		Assert.Equal(count, slot.FindChild("Count").GetComponent<UILabel>().text);
	}

	/// <summary>
	/// QuestAccept picks Track_2 on a loop, while GameAmbient picks an unlooped Game_ clip and is
	/// still playing after a minute. Stop fades the listener over roughly 1.2 s and only pauses it
	/// once the volume reaches 0.
	/// </summary>
	[Fact]
	public void MusicLoopsATrackOrPlaysThePlaylistUntilStopFadesAllOutAndBack() {
		Scene scene = TestScene.New();
		AudioSource musik = Source(scene, "Musik");
		SoundManager.PlayMusik = msTrack.QuestAccept;
		Assert.Equal("Track_2", musik.clip.name);
		Assert.True(musik.loop && musik.isPlaying);

		SoundManager.PlayMusik = msTrack.GameAmbient;
		Assert.StartsWith("Game_", musik.clip.name);
		Assert.False(musik.loop);
		// The clip is not looped, so still playing after 61 s means playback went on rather than
		// ending with the first clip.
		Host.Run(61);
		Assert.True(musik.isPlaying);

		SoundManager.Stop = true;
		Host.Run(0.5f);
		// Halfway through the fade the volume is between the two ends and the listener is not yet
		// paused.
		Assert.InRange(AudioListener.volume, 0.3f, 0.7f);
		Assert.False(AudioListener.pause);
		Host.Run(0.7f);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(AudioListener.pause);
		Assert.Null(musik.clip);
		// Stopping also clears the music clip and deactivates the whole sound object, so another
		// minute must not start a new clip.
		Assert.False(scene.sound.gameObject.active);
		Host.Run(61);
		Assert.Null(musik.clip);

		// Resuming reactivates and unpauses at once; only the volume ramps, reaching 1 after about
		// 1.2 s.
		SoundManager.Stop = false;
		Assert.True(scene.sound.gameObject.active);
		Assert.False(AudioListener.pause);
		Host.Run(0.5f);
		Assert.InRange(AudioListener.volume, 0.3f, 0.7f);
		Host.Run(0.7f);
		Assert.Equal(1, AudioListener.volume);
	}

	/// <summary>
	/// At 0.6 s the old clip is still there at mid volume, so it fades out before switching. By 2.6
	/// s location 3 gives Ambient_2, and location 1 gives Ambient_0 in StartTests. By 5.1 s the new
	/// clip is back at 1.
	/// </summary>
	[Fact]
	public void AmbientFadesOutThenInToTheIslandsOwnAmbient() {
		Scene scene = TestScene.New();
		AudioSource ambient = Source(scene, "Ambient");
		SoundManager.PlayAmbient = msTrack.QuestAdd;
		Assert.Equal("Track_1", ambient.clip.name);
		Host.Run(3.2f);
		Assert.Equal(1, ambient.volume, 3);
		// Player.currentLocation is static and shared by every test, so it is put back to 1 even
		// when an assertion fails.
		try {
			Player.currentLocation = 3;
			SoundManager.PlayAmbient = msTrack.GameAmbient;
			Host.Run(0.6f);
			Assert.Equal("Track_1", ambient.clip.name);
			Assert.InRange(ambient.volume, 0.2f, 0.8f);
			Host.Run(2);
			Assert.Equal("Ambient_2", ambient.clip.name);
			Assert.True(ambient.isPlaying);
			Assert.InRange(ambient.volume, 0.05f, 0.9f);
			Host.Run(2.5f);
			Assert.Equal(1, ambient.volume, 3);
		} finally {
			Player.currentLocation = 1;
		}
	}

	/// <summary>
	/// ToList registers a source and gives it the sound volume 0.5 unchanged, unlike music, where
	/// 0.5 becomes 0.3162. Only registered sources follow later VolumeSound changes.
	/// </summary>
	[Fact]
	public void SceneSoundsPlayStopAndFollowTheSoundVolume() {
		Scene scene = TestScene.New();
		AudioSource source = new GameObject("Source").AddComponent<AudioSource>();
		SoundManager.ClearSoundSource();
		Player.optionsSoundValue = 0.5f;
		SoundManager.ToList = source;
		Assert.Equal(0.5f, source.volume);

		// With the default arguments QuestAdd sets no clip here, while the call with 2 plays
		// Track_2 unlooped.
		SoundManager.PlayGameScene(source, msTrack.QuestAdd);
		Assert.Null(source.clip);
		SoundManager.PlayGameScene(source, msTrack.QuestAccept, 2);
		Assert.Equal("Track_2", source.clip.name);
		Assert.True(source.isPlaying && !source.loop);
		// Still playing at 61.5 s and stopped one second later.
		Host.Run(61.5f);
		Assert.True(source.isPlaying);
		Host.Run(1);
		Assert.False(source.isPlaying);
		// These arguments set a loop on Track_3, and Stopped both halts the source and clears the
		// loop.
		SoundManager.PlayGameScene(source, msTrack.QuestFinish, 0, true, false);
		Assert.Equal("Track_3", source.clip.name);
		Assert.True(source.loop);
		SoundManager.Stopped(source);
		Assert.False(source.isPlaying || source.loop);

		SoundManager.VolumeSound = 0.25f;
		Assert.Equal(0.25f, source.volume);
		// The GUI source takes the new sound volume as well; GetVolume turns the stored value back
		// into 0.25.
		Assert.Equal(0.25f, Source(scene, "GUISound").GetVolume(), 3);
		// Once the list is cleared, the old source keeps 0.25 when the volume is set to 1.
		SoundManager.ClearSoundSource();
		SoundManager.VolumeSound = 1;
		Assert.Equal(0.25f, source.volume);

		// The offset raises the AudioListener object to a local height of 100.
		SoundManager.offsetListener = true;
		Assert.Equal(100, GameObject.Find("AudioListener").transform.localPosition.y);
	}

	/// <summary>
	/// Music volume passes through a curve: 0.5 is stored as 0.3162. GetVolume reverses it to three
	/// decimals at both ends and in between, and values above 1 are clamped to 1. The listener
	/// setter and getter use the same mapping.
	/// </summary>
	[Fact]
	public void VolumeCurveAndItsInverse() {
		Scene scene = TestScene.New();
		AudioSource musik = Source(scene, "Musik");
		SoundManager.VolumeMusik = 0.5f;
		Assert.Equal(0.3162f, musik.volume, 3);
		foreach(float v in new float[] { 0, 0.1f, 0.9f, 1 }) {
			SoundManager.VolumeMusik = v;
			Assert.Equal(v, musik.GetVolume(), 3);
		}
		SoundManager.VolumeMusik = 2;
		Assert.Equal(1, musik.volume);
		smoothSound.Listener = 0.5f;
		Assert.Equal(0.3162f, AudioListener.volume, 3);
		Assert.Equal(0.5f, smoothSound.Listener, 3);
	}

	[Fact]
	public void SaleAppearsOverTimeFromLevelTwoAfterQuest74AndIsFoundByIndexAndName() {
		Scene scene = TestScene.New();
		scene.control.PlayGame();
		// Equal minimum and maximum delays make sales fall due exactly every 20 s.
		scene.sales.minDelayTime = scene.sales.maxDelayTime = 20;
		Player.Level = 2;
		// More than five minutes at level 2 give nothing while quest 74 is unfinished. After it is
		// finished, level 1 still gives nothing, and only level 2 gets a first batch of 1 to 3
		// sales within 20 s.
		Host.Run(315);
		Assert.Equal(0, Player.CountAllAction);
		scene.jobs.Task_loc1[74].GetFinish = true;
		Player.Level = 1;
		Host.Run(20);
		Assert.Equal(0, Player.CountAllAction);
		Player.Level = 2;
		Host.Run(20);
		Assert.InRange(Player.CountAllAction, 1, 3);

		string name = scene.saleIcons.transform.FindChild("Sale_0").GetComponent<UISprite>().spriteName;
		// The icon's sprite name is a GameResources name; at level 2 its index lies in 0..3,
		// matching the reach tested below.
		int index = (int)Enum.Parse(typeof(GameResources), name);
		Assert.InRange(index, 0, 3);
		// A sale is found by resource name or index alike, and a resource not on sale gives false.
		Assert.True(SaleEffectsControl.SaleAction(name));
		Assert.True(SaleEffectsControl.SaleAction(index));
		Assert.False(SaleEffectsControl.SaleAction((int)GameResources.Mushrooms));
	}

	[Fact]
	public void RemovingASaleOrAnEffectClosesItsPanelAndSwitchesTheEffectOff() {
		Scene scene = TestScene.New();
		scene.control.PlayGame();
		Host.Run(1);
		GameObject panel = GameObject.Find("GUI").transform.FindChild("PanelSale").gameObject;
		UILabel title = panel.transform.FindChild("Title").GetComponent<UILabel>();
		Player.Level = 2;
		scene.sales.StartSaleProduct();
		string sale = scene.saleIcons.transform.FindChild("Sale_0").GetComponent<UISprite>().spriteName;
		// Opening a sale's icon shows the panel with the title from label 515; removing the sale
		// clears its flag, closes the panel and destroys the icon.
		scene.sales.EnableSalePanel(sale, "Sale_0", TypeIcon.Sale);
		Assert.True(panel.active);
		Assert.Equal(LangXML.Label(515), title.text);
		scene.sales.DestroySaleAction(sale, "Sale_0");
		Assert.False(SaleEffectsControl.SaleAction(sale));
		Assert.False(panel.active);
		Assert.Null(scene.saleIcons.transform.FindChild("Sale_0"));

		ScrMan worker = StaticValues.lstScrMans[0];
		Player.EfFood = true;
		worker.efSpeed = true;
		// CookedMeat is linked to Player.EfFood and Tea to the worker's efSpeed. Adding Tea twice
		// still needs only one removal, and removing Tea leaves the food effect on.
		scene.sales.AddEffectsToGame("CookedMeat");
		scene.sales.AddEffectsToGame("Tea");
		scene.sales.AddEffectsToGame("Tea");
		scene.sales.EnableSalePanel("Tea", "Tea", TypeIcon.Effects);
		Assert.Equal(LangXML.Label(77), panel.transform.FindChild("Description").GetComponent<UILabel>().text);
		scene.sales.DestroyEffectsAction("Tea");
		Assert.False(worker.efSpeed);
		Assert.False(panel.active);
		Assert.True(Player.EfFood);
		scene.sales.DestroyEffectsAction("CookedMeat");
		Assert.False(Player.EfFood);
		Assert.Null(scene.saleIcons.transform.FindChild("Tea") ?? scene.saleIcons.transform.FindChild("CookedMeat"));
	}

	[Fact]
	public void ClearingDropsEverySaleAndEffect() {
		Scene scene = TestScene.New();
		scene.sales.AddEffectsToGame("Tea");
		Player.Level = 2;
		scene.sales.StartSaleProduct();
		// ClearPanelIcon removes every icon and every sale flag at once, yet StartSaleProduct can
		// still place a new Sale_0 afterwards.
		SaleEffectsControl.ClearPanelIcon();
		Assert.Null(scene.saleIcons.transform.FindChild("Tea") ?? scene.saleIcons.transform.FindChild("Sale_0"));
		for(int r = 0; r < 7; r++)
			Assert.False(SaleEffectsControl.SaleAction(r));
		scene.sales.StartSaleProduct();
		Assert.NotNull(scene.saleIcons.transform.FindChild("Sale_0"));
	}

	[Fact]
	public void SaleCountIsOneToThree() {
		Scene scene = TestScene.New();
		Player.Level = 10;
		bool[] seen = new bool[4];
		// 300 draws make each count from 1 to 3 show up; seen[0] stays false because every count
		// is also range-checked.
		for(int i = 0; i < 300; i++) {
			int before = Player.CountAllAction;
			scene.sales.AddSaleToGame();
			int count = Player.CountAllAction - before;
			Assert.InRange(count, 1, 3);
			seen[count] = true;
			SaleEffectsControl.ClearPanelIcon();
		}
		Assert.Equal(new bool[] { false, true, true, true }, seen);
	}

	[Fact]
	public void SalesReachFurtherIntoTheResourcesWithLevel() {
		Scene scene = TestScene.New();
		// reach is the highest resource index on sale at each level: level 1 gives none (-1),
		// level 2 gives 0..3, level 3 gives 0..4 and level 9 gives 0..6. Within 100 draws every
		// index up to the reach must appear and none above it, out of 22.
		int[] levels = { 1, 2, 3, 9 }, reach = { -1, 3, 4, 6 };
		for(int l = 0; l < levels.Length; l++) {
			Player.Level = levels[l];
			bool[] seen = new bool[22];
			for(int i = 0; i < 100; i++) {
				scene.sales.AddSaleToGame();
				for(int r = 0; r < seen.Length; r++)
					seen[r] |= SaleEffectsControl.SaleAction(r);
				SaleEffectsControl.ClearPanelIcon();
			}
			for(int r = 0; r < seen.Length; r++)
				Assert.Equal(r <= reach[l], seen[r]);
		}
	}

	[Fact]
	public void InfoPanelShowsTitleTwoCostsAndOneAwardAndRefusesARequestWithoutCosts() {
		Scene scene = TestScene.New();
		SubInformation info = scene.subInformation;
		Transform panel = info.transform.FindChild("InfoPanel").FindChild("Main"), awards = info.transform.FindChild("InfoPanel").FindChild("Awards");
		info.DisablePanel();
		// A request with an empty cost array, and one that has awards but no costs, are both
		// refused: nothing is shown.
		info.StartEnablePanel(new InitializeSubInformation { strName = "Рубка", CostsInfo = new RequiredDescription[0] });
		info.StartEnablePanel(new InitializeSubInformation { strName = "Другое", AwardsInfo = new RequiredDescription[] { Res(GameResources.Fish, 1) } });
		Assert.False(SubInformation.Show || panel.gameObject.active || awards.gameObject.active);

		info.StartEnablePanel(new InitializeSubInformation { strName = "Рубка",
			CostsInfo = new RequiredDescription[] { Res(GameResources.Meat, 2), Res(GameResources.Fish, 3) },
			AwardsInfo = new RequiredDescription[] { Res(GameResources.Books, 1) } });
		Assert.True(SubInformation.Show);
		Assert.Equal("Рубка", panel.FindChild("Title").GetComponent<UILabel>().text);
		Slot(panel.FindChild("Cost_0"), "Meat", "2");
		Slot(panel.FindChild("Cost_1"), "Fish", "3");
		// Two costs fill Cost_0 and Cost_1 and hide Cost_2; one award fills Award_0 and hides
		// Award_1.
		Assert.False(panel.FindChild("Cost_2").gameObject.active);
		Assert.True(awards.gameObject.active);
		Slot(awards.FindChild("Award_0"), "Books", "1");
		Assert.False(awards.FindChild("Award_1").gameObject.active);

		// While the panel is shown, a new request is ignored and the first title stays until
		// DisablePanel.
		info.StartEnablePanel(new InitializeSubInformation { strName = "Другое", CostsInfo = new RequiredDescription[] { Res(GameResources.Fish, 1) } });
		Assert.Equal("Рубка", panel.FindChild("Title").GetComponent<UILabel>().text);
		info.DisablePanel();
		Assert.False(SubInformation.Show || panel.gameObject.active || awards.gameObject.active);

		// A request with costs and no awards shows the main part and leaves the awards part
		// hidden.
		info.StartEnablePanel(new InitializeSubInformation { strName = "Другое", CostsInfo = new RequiredDescription[] { Res(GameResources.Fish, 1) } });
		Assert.True(SubInformation.Show && panel.gameObject.active);
		Slot(panel.FindChild("Cost_0"), "Fish", "1");
		Assert.False(awards.gameObject.active);
	}

	[Fact]
	public void InfoPanelKeeps35PixelsAboveTheMouse() {
		Scene scene = TestScene.New();
		Input.mousePosition = new Vector3(100, 200, 0);
		// The mouse at (100, 200) places the panel at the world point of (100, 235), 35 pixels
		// higher.
		scene.subInformation.CorrectPosition();
		Assert.Equal(msCamera.WorldPoint(new Vector3(100, 235, 0)), scene.subInformation.transform.position);
	}

	[Fact]
	public void CellGivesTheMansPlaceAndTheCellsPlaceOnTheGround() {
		TestScene.New();
		// posMan drops the fractions of x and z (2.7 to 2, 1.2 to 1) and sets y to 0, while
		// posCell keeps x and z and takes Init.Height for y.
		StructureMatrix cell = new StructureMatrix(new Vector3(2.7f, 5, 1.2f), true);
		Assert.Equal(new Vector3(2, 0, 1), cell.posMan);
		Assert.Equal(new Vector3(2.7f, Init.Height, 1.2f), cell.posCell);
	}
}
