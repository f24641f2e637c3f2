// The host's part that a Unity scene file plays: it builds the scene's GameObjects with the game's
// components, fills their serialized fields as Unity's loader would, and gives blank placeholders for
// what a scene holds and this project can't ship (prefabs, clips, meshes, layouts, the quest table).
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the components a caller inspects or drives after Build, such as the Control whose PlayGame
/// presses play, the EditorJobs whose quest table is checked, and the panels and windows.
/// </summary>
public class Scene {
	public Control control;
	public ControlLevel controlLevel;
	public EditorJobs jobs;
	public SoundManager sound;
	public SaleEffectsControl sales;
	public SubInformation subInformation;
	public SliderIcon questIcons, saleIcons;
	public ControlWindow windows;
	public GameObject[] panels;
	public InitQuts questWindow, rewardWindow;
	public UILabel message;

	/// <summary>
	/// The size of the placeholder quest table, and the least size of the identifier table, even
	/// when a caller passes fewer quests.
	/// </summary>
	public const int countQuests = 123;

	/// <summary>
	/// Prefabs made during one Build collect here. They go to Host.Asset only after every scene
	/// object exists, and the list is cleared, so the next Build starts empty.
	/// </summary>
	static System.Collections.Generic.List<GameObject> assets = new System.Collections.Generic.List<GameObject>();

	/// <summary>
	/// A new scene whose saves live in dataPath, with the given quest table and the seven layout
	/// texts (four start, three finish), or blank placeholders; its first frame has run, so every
	/// Start has been called.
	/// </summary>
	public static Scene Build(string dataPath, EditorJobs.myTasksGame[] quests = null, string[] layouts = null) {
		Host.Reset();
		System.IO.Directory.CreateDirectory(dataPath);
		// Set before the first frame runs, so SaveLoad and the PlayerPrefs file read and write
		// under dataPath; Program looks for PlayerPrefs.txt there.
		Application.persistentDataPath = dataPath;
		Scene s = new Scene();

		// The MainCamera tag lets Camera.main find this camera, which DragCamera.ToTarget moves.
		Add<Camera>("MainCamera").tag = "MainCamera";
		GameObject guiCamera = Go("GUICamera");
		guiCamera.AddComponent<Camera>();
		Set(guiCamera.AddComponent<msCamera>(), "gameGUI", Go("GameGUI"));
		Set(Add<msMap>("Map"), "panelMap", Go("PanelMap"));
		Add<MovedObject>("MovedObject");

		Init init = Add<Init>("Init");
		// Twenty-eight effect prefabs. Index 26 is the one named Helicopter_Evil, and index 27
		// gets the Baloon child on the next line.
		Transform[] effects = new Transform[28];
		for(int i = 0; i < effects.Length; i++)
			effects[i] = Prefab((i == 26) ? "Helicopter_Evil" : "Effect_" + i, "Untagged").transform;
		Go("Baloon", effects[27].gameObject);
		Mesh[] meshes = new Mesh[8];
		for(int i = 0; i < meshes.Length; i++)
			meshes[i] = new Mesh { name = "Mesh_" + i };
		Set(init, "Effects", effects);
		Set(init, "Meshes", meshes);
		init.prefabMan = Prefab("Man", "Untagged").AddComponent<ScrMan>();
		init.prefabEnemy = Prefab("Enemy", "Untagged").AddComponent<ScrEnemy>();

		InfoPrefabs prefabs = Add<InfoPrefabs>("InfoPrefabs");
		// One entry per tag in ControlLevel.tagsBuilds. Each entry's prefab list is as long as
		// ControlLevel.mySaveString for the same index, so those two arrays must match in length.
		prefabs.ListInstant = new InfoPrefabs.myInstantingPrefabs[ControlLevel.tagsBuilds.Length];
		string[] envNames = { "Gates", "Prison", "MineLoc3", "Hovel" };
		for(int t = 0; t < prefabs.ListInstant.Length; t++) {
			string tag = ControlLevel.tagsBuilds[t];
			InfoPrefabs.myPrefab[] list = new InfoPrefabs.myPrefab[ControlLevel.mySaveString[t].Length];
			for(int i = 0; i < list.Length; i++) {
				// Only tag group 2 uses the fixed names, for its first four prefabs; every other
				// prefab is named tag_index, for example the second prefab of a group tagged X
				// becomes X_1.
				string name = (t == 2 && i < envNames.Length) ? envNames[i] : tag + "_" + i;
				GameObject prefab = Prefab(name, tag);
				Go("Model", prefab).AddComponent<MeshFilter>();
				// Group 0 builds get myTent, the others plain Fabric. PodType is the prefab's
				// index within its group.
				Fabric fabric = (t == 0) ? prefab.AddComponent<myTent>() : prefab.AddComponent<Fabric>();
				fabric.PodType = i;
				list[i] = new InfoPrefabs.myPrefab { prefab = prefab };
			}
			prefabs.ListInstant[t] = new InfoPrefabs.myInstantingPrefabs { ListPrefabs = list };
		}

		ControlStorage storage = Add<ControlStorage>("Storage");
		// Twenty-two slots, each turned into a UILabel on the slot's own object. ControlStorage
		// shows the count of (GameResources)i in label i and takes the slot position from that
		// label's transform.
		Set(storage, "countSlots", Array.ConvertAll(Slots(storage.gameObject, 22), slot => slot.gameObject.AddComponent<UILabel>()));
		Set(storage, "extendedPanel", Go("Extended", storage.gameObject));

		ControlShop shop = Add<ControlShop>("Shop");
		// Sixteen limits and, on the next line, sixteen slots, so item i's limit and window slot
		// share an index; ControlShop sizes its bought and correction counts from this array.
		Set(shop, "limitObjects", new int[] { 1, 1, 1, 1, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 });
		Set(shop, "slotObjects", Slots(shop.gameObject, 16));
		// Recipe 0 starts open and the other two closed.
		Set(Add<ControlKitchen>("Kitchen"), "stateRecipes", new int[] { 1, 0, 0 });
		CommandCar car = Add<CommandCar>("CommandCar");
		// Four car slots. CommandCar.LocalGUIPosition returns Vector3.zero for any slot at or past
		// the number of listed offers.
		Set(car, "slots", Slots(car.gameObject, 4));

		GameObject gui = Go("GUI");
		// Thirteen panels, so the indexes ControlWindow uses (2 story, 4 quest, 5 reward, 8 shop
		// and the rest) each have a panel.
		s.panels = new GameObject[13];
		for(int i = 0; i < s.panels.Length; i++)
			s.panels[i] = Go("Panel_" + i, gui);
		s.windows = Add<ControlWindow>("ControlWindow");
		Set(s.windows, "panels", s.panels);
		Set(s.windows, "textStory", Add<UILabel>("TextStory", s.panels[2]));
		Set(s.windows, "iconVehicle", Add<UISprite>("IconVehicle", s.panels[1]));
		// Closing story 0, 9, 18 or 25 starts quest 0, 70, 71 or 99; any other story starts no
		// quest.
		Set(s.windows, "tableStoryQuest", new ControlWindow.StoryToQuest[] { Story(0, 0), Story(9, 70), Story(18, 71), Story(25, 99) });
		// The quest window lives on panel 4 with indexPanel 4, with three condition lines and
		// three done marks; the reward window on panel 5 mirrors it with three award icons and
		// counts.
		s.questWindow = QuestWindow(s.panels[4], 4);
		Set(s.questWindow, "conditionLines", Labels(s.panels[4], "Condition", 3));
		GameObject[] done = new GameObject[3];
		for(int i = 0; i < done.Length; i++)
			done[i] = Go("Done_" + i, s.panels[4]);
		Set(s.questWindow, "conditionDone", done);
		Set(s.questWindow, "buttonAccept", Go("ButtonAccept", s.panels[4]));
		s.rewardWindow = QuestWindow(s.panels[5], 5);
		UISprite[] awardIcons = new UISprite[3];
		for(int i = 0; i < awardIcons.Length; i++)
			awardIcons[i] = Add<UISprite>("AwardIcon_" + i, s.panels[5]);
		Set(s.rewardWindow, "awardIcons", awardIcons);
		Set(s.rewardWindow, "awardCounts", Labels(s.panels[5], "AwardCount", 3));
		Set(s.rewardWindow, "markRepeat", Go("Repeat", s.panels[5]));

		ControlTouch touch = Add<ControlTouch>("ControlTouch");
		// Both shop tabs sit under panel 8, so showing that panel shows both until SetTabShop
		// keeps one.
		Set(touch, "tabsShop", new GameObject[] { Go("Tab_0", s.panels[8]), Go("Tab_1", s.panels[8]) });
		GameObject messagePanel = Go("Message");
		s.message = Add<UILabel>("MessageLabel", messagePanel);
		Set(messagePanel.AddComponent<MessageControl>(), "labelMessage", s.message);
		Set(Add<TrainingGamePlay>("Training"), "textTraining", Add<UILabel>("TextTraining", s.panels[3]));
		PanelResourcGUI resources = Add<PanelResourcGUI>("PanelResources");
		Set(resources, "labelInfoman", Add<UILabel>("Infoman", resources.gameObject));
		Set(resources, "effectTaskFinish", Go("EffectTaskFinish", resources.gameObject));
		GUIProductionMini production = Add<GUIProductionMini>("ProductionMini");
		Set(production, "panel", Go("PanelProduction", gui));
		Set(production, "iconProduct", Add<UISprite>("IconProduct", production.gameObject));
		Set(production, "titleProduct", Add<UILabel>("TitleProduct", production.gameObject));
		s.questIcons = IconStrip("QuestIcons");
		s.saleIcons = IconStrip("SaleIcons");

		// A task prefab with children named 1 to 4, registered under its resource path so a load
		// by that path finds it.
		GameObject taskPrefab = Prefab("Task_0_Prefab", "Quest_0");
		for(int i = 1; i < 5; i++)
			Go(i.ToString(), taskPrefab);
		Host.AddResource("Active/TaskPrefabs/Task_0_Prefab", taskPrefab);
		Host.AddResource(myGameIDs.pathSystemBaloon, Prefab("SystemBaloon", "Untagged").AddComponent<GUIControlBaloon>().gameObject);

		s.jobs = Add<EditorJobs>("EditorJobs");
		// A caller's table replaces the placeholders as given.
		s.jobs.Task_loc1 = quests ?? PlaceholderQuests();
		// Maps identifier i to quest i with name Quest_i; for example five quests still give 123
		// entries, while 200 quests give 200.
		Set(s.jobs, "tableIdentifier", IdentityTable(Math.Max(countQuests, s.jobs.Task_loc1.Length)));
		Set(s.jobs, "linkControlTouch", touch);
		Transform[] arrowParents = new Transform[5];
		for(int i = 0; i < arrowParents.Length; i++)
			arrowParents[i] = Go("ArrowParent_" + i, gui).transform;
		Set(s.jobs, "linkParentForArrowHelps", arrowParents);
		Set(s.jobs, "linkArrowHelps", Prefab("ArrowGUI", "Untagged").AddComponent<ArrowHelpsQuest>());
		Set(s.jobs, "arrowWorldHelps", Prefab("ArrowWorld", "Untagged").AddComponent<ArrowHelpsQuest>());
		Set(s.jobs, "linkTreilFinding", Prefab("Treil", "Untagged").transform);
		Set(s.jobs, "myInvidualActive", new EditorJobs.StructActiveComponent[0]);
		Set(s.jobs, "LinkWindow", s.questWindow);
		Set(s.jobs, "LinkFinish", s.rewardWindow);
		Set(s.jobs, "myIconSystem", s.questIcons);

		s.sound = Add<SoundManager>("SoundManager");
		Set(s.sound, "transAudioListener", Add<AudioListener>("AudioListener").transform);
		Set(s.sound, "sourceAmbient", Add<AudioSource>("Ambient", s.sound.gameObject));
		Set(s.sound, "sourceMusik", Add<AudioSource>("Musik", s.sound.gameObject));
		Set(s.sound, "sourceGUI", Add<AudioSource>("GUISound", s.sound.gameObject));
		Set(s.sound, "gameListTrack", Clips("Game", 10));
		Set(s.sound, "ambientLocation", Clips("Ambient", 4));
		// One clip fewer than msTrack has values; for example, six values give five clips.
		Set(s.sound, "enumListTrack", Clips("Track", Enum.GetValues(typeof(msTrack)).Length - 1));
		Set(s.sound, "soundManager", s.sound.gameObject);

		s.sales = Add<SaleEffectsControl>("SaleEffects");
		Set(s.sales, "myIconSystem", s.saleIcons);
		// The seven resources that are available when a game starts.
		Set(s.sales, "StartAvailableResources", new GameResources[] { GameResources.Broat, GameResources.Meat,
			GameResources.Powder, GameResources.Potato, GameResources.Spices, GameResources.Fish, GameResources.Mushrooms });
		GameObject salePanel = Go("PanelSale", gui);
		Set(s.sales, "PanelSale", salePanel);
		Set(s.sales, "iconPanelSale", Add<UISprite>("Icon", salePanel));
		Set(s.sales, "Title", Add<UILabel>("Title", salePanel));
		Set(s.sales, "Description", Add<UILabel>("Description", salePanel));

		s.subInformation = Add<SubInformation>("SubInformation");
		GameObject infoPanel = Go("InfoPanel", s.subInformation.gameObject), mainPanel = Go("Main", infoPanel);
		// mySubInformPanel is a non-public nested type, so it is created by reflection and its
		// fields are filled through Set before it is stored in PanelInfo.
		object panelInfo = Activator.CreateInstance(typeof(SubInformation).GetNestedType("mySubInformPanel", BindingFlags.NonPublic), true);
		Set(panelInfo, "TitleProcess", Add<UILabel>("Title", mainPanel));
		Set(panelInfo, "MainPanel", mainPanel);
		Set(panelInfo, "Costs", Products(mainPanel, "Cost", 3));
		GameObject awardsPanel = Go("Awards", infoPanel);
		Set(panelInfo, "AwardsPanel", awardsPanel);
		Set(panelInfo, "Awards", Products(awardsPanel, "Award", 2));
		Set(s.subInformation, "PanelInfo", panelInfo);
		Set(s.subInformation, "_Panel", infoPanel);

		SaveLoad saveLoad = Add<SaveLoad>("SaveLoad");
		saveLoad._SaveMode = saveLoad._LoadMode = saveLoad._LoadXML = true;

		s.controlLevel = Add<ControlLevel>("ControlLevel");
		_MatrixCell coverage = Add<_MatrixCell>("Coverage");
		InfoDataLocation dataLocation = Add<InfoDataLocation>("DataLocation");
		// Seven null layouts by default; Texts turns each null into an empty text. A passed array
		// needs at least seven entries, or Texts throws.
		layouts = layouts ?? new string[7];
		Set(dataLocation, "StartLocation", Texts(layouts, 0, 4));
		Set(dataLocation, "FinishLocation", Texts(layouts, 4, 3));
		Set(s.controlLevel, "Coverage", coverage);
		Set(s.controlLevel, "dataLocation", dataLocation);
		Set(s.controlLevel, "IconHelp", Go("IconHelp", gui));
		UISlicedSprite[] buttons = new UISlicedSprite[4];
		for(int i = 0; i < buttons.Length; i++)
			buttons[i] = Add<UISlicedSprite>("Button_" + i, gui);
		Set(s.controlLevel, "disableButtons", buttons);
		// Only the first two of the four buttons get colliders.
		Set(s.controlLevel, "disableButtonsCol", new Collider[] { buttons[0].gameObject.AddComponent<Collider>(), buttons[1].gameObject.AddComponent<Collider>() });

		// Control is made last. Its Start uses the SaveLoad, ControlLevel and SubInformation set
		// below, so those references must be filled here before the first frame.
		s.control = Add<Control>("Control");
		Set(s.control, "saveLoad", saveLoad);
		Set(s.control, "controlLevel", s.controlLevel);
		Set(s.control, "subInformation", s.subInformation);
		Set(s.control, "_menuAwardsPanel", Awards("MenuAwards"));
		Set(s.control, "_gameAwardPanel", Awards("GameAwards"));
		Set(s.control, "fullScreen", Add<UISlicedSprite>("FullScreen", gui));
		Set(s.control, "panelMainMenu", Go("MainMenu", gui));
		// Two labels, matching the n values 0 and 1 that Control.UpdateOptions refreshes.
		Set(s.control, "labelSoundValue", Labels(gui, "SoundValue", 2));

		// The array, with its GameObject.Find lookups, is built before any panel is switched off,
		// since Unity's Find only returns active objects.
		foreach(GameObject panel in new GameObject[] { salePanel, infoPanel, GameObject.Find("PanelProduction"), GameObject.Find("PanelMap"), GameObject.Find("FullScreen"),
			s.message.gameObject, GameObject.Find("EffectTaskFinish") })
			panel.SetActiveRecursively(false);
		foreach(GameObject panel in s.panels)
			panel.SetActiveRecursively(false);
		foreach(GameObject prefab in assets)
			Host.Asset(prefab);
		assets.Clear();
		// One frame of a thirtieth of a second calls every Start, so the returned scene is already
		// initialized.
		Host.Frame(1 / 30f);
		return s;
	}

	/// <summary>
	/// The placeholder quest table: each quest has one button condition named after it; the quests
	/// from myGameIDs.startIndexRepeatTask on are repeat quests.
	/// </summary>
	public static EditorJobs.myTasksGame[] PlaceholderQuests() {
		EditorJobs.myTasksGame[] quests = new EditorJobs.myTasksGame[countQuests];
		for(int i = 0; i < quests.Length; i++) {
			quests[i] = Quest(i, "Quest_" + i);
			// Every quest from myGameIDs.startIndexRepeatTask onward becomes a repeat quest; those
			// before it keep their default run type.
			if(i >= myGameIDs.startIndexRepeatTask)
				quests[i].myRunTask = EditorJobs.typeRunCurrentTask.Repeat;
		}
		return quests;
	}

	/// <summary>
	/// One quest with the given identifier and one InputButton condition per name.
	/// </summary>
	public static EditorJobs.myTasksGame Quest(int identifier, params string[] conditions) {
		// For example, Quest(3, "A", "B") gives Quest_3 with two InputButton conditions, each
		// needing one action, and no finish awards.
		EditorJobs.myTasksGame quest = new EditorJobs.myTasksGame { nameTask = "Quest_" + identifier, indexTask = identifier };
		// nameIconTask is not public, so it is set by field name.
		Set(quest, "nameIconTask", "QuestIcon");
		quest.countCondition = conditions.Length;
		quest.ListCondition = new EditorJobs.myTaskCondition[conditions.Length];
		for(int i = 0; i < conditions.Length; i++)
			quest.ListCondition[i] = new EditorJobs.myTaskCondition { nameFormal = conditions[i], myType = EditorJobs.typeCondition.InputButton, countFormalAction = 1 };
		quest.ListFinishAwards = new RequiredDescription[0];
		return quest;
	}

	static Array IdentityTable(int count) {
		// MappingIdentifierQuest is a non-public nested type; each entry is built from its
		// constructor taking two ints and a name.
		Type mapping = typeof(EditorJobs).GetNestedType("MappingIdentifierQuest", BindingFlags.NonPublic);
		Array table = Array.CreateInstance(mapping, count);
		for(int i = 0; i < count; i++)
			table.SetValue(Activator.CreateInstance(mapping, i, i, "Quest_" + i), i);
		return table;
	}

	static GameObject Go(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Go(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Writes a field by name, as a scene loader fills serialized fields, so private ones can be
	/// set too.
	/// </summary>
	static void Set(object target, string field, object value) {
		Host.Set(target, field, value);
	}

	/// <summary>
	/// Prefabs get no parent and are only collected here, to be handed to Host.Asset at the end of
	/// Build.
	/// </summary>
	static GameObject Prefab(string name, string tag) {
		GameObject prefab = new GameObject(name);
		prefab.tag = tag;
		assets.Add(prefab);
		return prefab;
	}

	static UILabel[] Labels(GameObject parent, string name, int count) {
		UILabel[] labels = new UILabel[count];
		for(int i = 0; i < count; i++)
			labels[i] = Add<UILabel>(name + "_" + i, parent);
		return labels;
	}

	static Transform[] Slots(GameObject parent, int count) {
		Transform[] slots = new Transform[count];
		for(int i = 0; i < count; i++) {
			slots[i] = Go("Slot_" + i, parent).transform;
			// Each slot has its own position, for example slot 3 is at (160, 20, 0), so two slots
			// never report the same LocalGUIPosition.
			slots[i].localPosition = new Vector3(10 + 50 * i, 20, 0);
		}
		return slots;
	}

	static AudioClip[] Clips(string name, int count) {
		AudioClip[] clips = new AudioClip[count];
		for(int i = 0; i < count; i++)
			clips[i] = new AudioClip(name + "_" + i, 60);
		return clips;
	}

	static TextAsset[] Texts(string[] layouts, int first, int count) {
		TextAsset[] texts = new TextAsset[count];
		for(int i = 0; i < count; i++)
			texts[i] = new TextAsset(layouts[first + i] ?? string.Empty);
		return texts;
	}

	static ControlWindow.StoryToQuest Story(int story, int identifierQuest) {
		return new ControlWindow.StoryToQuest { story = story, identifierQuest = identifierQuest };
	}

	static InitQuts QuestWindow(GameObject panel, int index) {
		InitQuts window = panel.AddComponent<InitQuts>();
		Set(window, "indexPanel", index);
		Set(window, "Title", Add<UILabel>("Title", panel));
		Set(window, "Description", Add<UILabel>("Description", panel));
		return window;
	}

	static SliderIcon IconStrip(string name) {
		SliderIcon strip = Add<SliderIcon>(name);
		strip.transform.position = new Vector3(-400, 300, 0);
		// Each strip gets its own template, with Anim and Done children and a Collider, and the
		// template's UISprite is the strip's iconTemplate.
		GameObject template = Prefab("Icon", "Untagged");
		Go("Anim", template);
		Go("Done", template);
		template.AddComponent<Collider>();
		Set(strip, "iconTemplate", template.AddComponent<UISprite>());
		return strip;
	}

	static SubInformation.StructShowInfoProduct[] Products(GameObject parent, string name, int count) {
		SubInformation.StructShowInfoProduct[] products = new SubInformation.StructShowInfoProduct[count];
		for(int i = 0; i < count; i++) {
			GameObject slot = Go(name + "_" + i, parent);
			// Each slot object holds an icon sprite and a count label and serves as the product's
			// linkParent.
			products[i] = new SubInformation.StructShowInfoProduct { iconProduct = Add<UISprite>("Icon", slot), texProduct = Add<UILabel>("Count", slot), linkParent = slot };
		}
		return products;
	}

	static AwardsPanel Awards(string name) {
		AwardsPanel panel = Add<AwardsPanel>(name);
		// The names match AwardsPanel's five private sprite fields, and each sprite's GameObject
		// gets the same name.
		foreach(string award in new string[] { "iconPioneer", "iconRescuer", "iconHealer", "iconWinner", "iconTraveler" })
			Set(panel, award, Add<UISprite>(award, panel.gameObject));
		return panel;
	}
}
