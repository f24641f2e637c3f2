/// <summary>
/// Keeps every quest of the game in Task_loc1 and moves each one through four flags: started,
/// accepted, finished and finish confirmed. Gameplay code reports progress through the static
/// Register* methods, which pass through CorrectInstantiateObject and ChangeCurrentConditionTask to
/// raise matching counters of accepted quests, after which FinishCorrectCurrentTask marks a quest
/// finished once every condition has reached its target. Quest windows drive acceptance
/// (ShowWindowTask, AcceptTrue) and confirmation (AcceptFinishQuest), and confirming a quest starts
/// its successors through RunNextTask. Progress is saved per location as a comma-separated token
/// string by GetSave and read back by SetInfo, with a separate string for repeatable quests. Start
/// must run first, because every static accessor goes through the use instance.
/// </summary>
public class EditorJobs : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Ordered list of all quests; a "number" elsewhere in this class is a position in this array.
	/// Each location's quests are a consecutive slice ending at the index in indexLastQuest, and
	/// the repeatable quests run from myGameIDs.startIndexRepeatTask to the end of the array.
	/// </summary>
	public EditorJobs.myTasksGame[] Task_loc1;
	
	/// <summary>
	/// Singleton assigned in Start; every static wrapper dereferences it, so calling one before
	/// Start has run throws a NullReferenceException.
	/// </summary>
	public static EditorJobs use;
	/// <summary>
	/// Maps an identifier (an IdentifierQuest value cast to int) to a position in Task_loc1 through
	/// numberQuest. Identifiers index the array directly, so an identifier past its end throws
	/// rather than returning a "not found" value.
	/// </summary>
	[UnityEngine.SerializeField]
	private EditorJobs.MappingIdentifierQuest[] tableIdentifier;
	/// <summary>
	/// Set by the openGoldMine coroutine and read only by AdditionalFixSaveQuest, so once that
	/// coroutine has begun the quest for identifier 22 is saved as finished.
	/// </summary>
	private bool IdOpenGoldMine = false;
	/// <summary>
	/// One counted condition of a quest: progress is countCurrent, the target is countFormalAction,
	/// and incoming events are matched to it by myType and nameFormal.
	/// </summary>
	[System.Serializable]
	public class myTaskCondition
	{
		public string ShortNameCondition;
		public int indXMLstrCondition;
		public string nameFormal;
		public EditorJobs.typeCondition myType;
		public bool CounterNum;
		/// <summary>
		/// Target count; the condition is met when the counter equals this value.
		/// </summary>
		public int countFormalAction = 0;
		/// <summary>
		/// Private so that every write goes through countCurrentAction, which caps the value at the
		/// target.
		/// </summary>
		private int countCurrent = 0;
		public bool HelpsShow = false;
		/// <summary>
		/// -1 means no hint; otherwise the band this value falls in picks the kind of arrow hint
		/// ShowArrowhelpsQuestCondition shows, and the offset inside the band picks the slot or
		/// object.
		/// </summary>
		public int FindInfoHelpObject = -1;
	
		public string strConditionTitle
		{
			get
			{
				return LangXML.Label(this.indXMLstrCondition);
			}
		}
	
		/// <summary>
		/// Equality is enough because the setter never stores more than the target.
		/// </summary>
		public bool GetCorrect
		{
			get
			{
				return this.countCurrent == this.countFormalAction;
			}
		}
	
		/// <summary>
		/// Remaining count, for example target 5 with 3 done gives 2; _FixFinishCondition adds
		/// exactly this to complete a condition.
		/// </summary>
		public int balanceAction
		{
			get
			{
				return this.countFormalAction - this.countCurrent;
			}
		}
	
		public int countCurrentAction
		{
			get
			{
				return this.countCurrent;
			}
			set
			{
				// Caps from above only: with target 4, assigning 7 stores 4, while a negative
				// value is stored as is.
				this.countCurrent = ((value >= this.countFormalAction) ? this.countFormalAction : value);
			}
		}
	}
	
	/// <summary>
	/// Used only to switch the shop to tab 1 when a shop hint is shown.
	/// </summary>
	[UnityEngine.SerializeField]
	[UnityEngine.HideInInspector]
	private ControlTouch linkControlTouch;
	/// <summary>
	/// Parents for GUI arrow hints, indexed by the window id chosen in
	/// ShowArrowhelpsQuestCondition; ids 0, 1, 2 and 4 are used.
	/// </summary>
	[UnityEngine.SerializeField]
	private UnityEngine.Transform[] linkParentForArrowHelps;
	/// <summary>
	/// GUI arrow prefab; arrowWorldHelps below is the prefab for arrows attached to world objects.
	/// </summary>
	[UnityEngine.SerializeField]
	private ArrowHelpsQuest linkArrowHelps;
	[UnityEngine.SerializeField]
	private ArrowHelpsQuest arrowWorldHelps;
	/// <summary>
	/// Set by ShowWindowTask while a task window is open; while it is true ShowWindowTask and the
	/// key-task auto-open in AddTaskToGame do nothing, and ChangeCurrentConditionTask uses it to
	/// refresh the open window.
	/// </summary>
	public static bool showCurrentWindow = false;
	/// <summary>
	/// Position in Task_loc1 of the last quest of locations 1 to 4, read with
	/// Player.lastLocationInputGame - 1; for example location 2 ends at quest 59 and location 3
	/// starts at 60.
	/// </summary>
	private int[] indexLastQuest = new int[]
	{
		34,
		59,
		85,
		110
	};
	/// <summary>
	/// Trail prefab flown from the first quest icon to the world object a hint points at.
	/// </summary>
	[UnityEngine.SerializeField]
	private UnityEngine.Transform linkTreilFinding;
	/// <summary>
	/// Cached Task_loc1.Length, set in Start; CorrectIndex bounds against it, so before Start every
	/// index is rejected.
	/// </summary>
	private int CountAllTask = 0;
	private bool CorrectDataTaskInfo;
	public int CurrentIndexTask;
	public static bool SoundAddQuest = true;
	private static string saveSplit = ",";
	/// <summary>
	/// Steps through the tutorials of quest 0: it goes from 0 to 1 the first time that quest's
	/// window opens, and from 1 to 2 the first time it is accepted.
	/// </summary>
	private int countInputQuest_0 = 0;
	/// <summary>
	/// One-letter save tokens: idCF for finish confirmed, idS for not started, idF for finished but
	/// not confirmed, idAc for started but not accepted; an accepted quest saves its counters
	/// joined by splitCond instead.
	/// </summary>
	private static string idCF = "f";
	private static string idS = "n";
	private static string idF = "r";
	private static string idAc = "s";
	private static string splitCond = "#";
	/// <summary>
	/// Collider groups enabled when their quest is accepted; AddComponentStruct adds to it at
	/// runtime and IndividualCharacteristic consumes it.
	/// </summary>
	[UnityEngine.SerializeField]
	private EditorJobs.StructActiveComponent[] myInvidualActive;
	/// <summary>
	/// Set by SetInfo when any loaded token starts a quest; when it stays false SetInfo itself
	/// starts the quest after the last confirmed one.
	/// </summary>
	private bool startOneQuestFromSave = false;
	/// <summary>
	/// Window for quests not yet finished; LinkFinish below shows the awards of a finished quest.
	/// </summary>
	[UnityEngine.SerializeField]
	private InitQuts LinkWindow;
	[UnityEngine.SerializeField]
	private InitQuts LinkFinish;
	/// <summary>
	/// Quest icons, keyed by idQuest plus the position, for example "Ts_12".
	/// </summary>
	[UnityEngine.SerializeField]
	private SliderIcon myIconSystem;
	/// <summary>
	/// AcceptFinishQuest ignores taps until this time, which ShowWindowTask sets to the opening
	/// time plus DelayShowTaskWindow.
	/// </summary>
	private float lastTap;
	[UnityEngine.SerializeField]
	private float DelayShowTaskWindow = 2f;
	/// <summary>
	/// Position of the quest whose window is open, or -1 for none; AcceptFinishQuest resets it to
	/// -1 and ClearPanelIcon sets it to 0.
	/// </summary>
	private int LastShowWindowTask = -1;
	private static string idQuest = "Ts_";
	/// <summary>
	/// Highest position loaded as confirmed ('f') by SetInfo, or -1 when none was.
	/// </summary>
	private int lastFinishQuestFromSave = -1;
	/// <summary>
	/// Next free slot in arInfoObel, which is also the number of obelisks registered in the current
	/// array.
	/// </summary>
	private static int curIndexObl = 0;
	
	/// <summary>
	/// Called by GetSave before tokens are built; since only GetFinish is set, the quest saves as
	/// "r" unless it is already confirmed or was never started.
	/// </summary>
	private void AdditionalFixSaveQuest()
	{
		
		if (this.IdOpenGoldMine)
		{
			this.Task_loc1[ this.tableIdentifier[ 22 ].numberQuest ].GetFinish = true;
		}
	}
	
	/// <summary>
	/// Runs after every counter change and does nothing until CorrectFinish holds, which is at once
	/// for a quest with no conditions. It then sets the finished flag, shows the Done icon, a
	/// message, hides training and applies the identifier-specific effects. It does not test
	/// GetFinish first, so each call on a complete quest repeats these steps.
	/// </summary>
	private void FinishCorrectCurrentTask(int numberQuest)
	{
		if (!this.Task_loc1[numberQuest].CorrectFinish)
		{
			return;
		}
		this.SetState(StateTask.Finish, numberQuest, true);
		this.myIconSystem.StateIconShow(EditorJobs.idQuest + numberQuest, "Done", true);
		MessageControl.Show(LangXML.Label(164), 1.5f);
		ControlWindow.HideCurrentTraining();
		// Passes the quest's identifier (indexTask), not its position, because
		// SetSettingsFinisQuest switches on identifiers.
		this.SetSettingsFinisQuest(this.Task_loc1[numberQuest].indexTask);
		SoundManager.PlayGUI = msTrack.QuestFinish;
	}
	/// <summary>
	/// Handler for the button on a window opened by ShowWindowTask. It ignores taps during the
	/// delay after opening and when no window index is recorded; a finished quest is confirmed and
	/// panel 5 closed, otherwise panel 4 is closed. Clearing the index afterwards makes a second
	/// tap a no-op.
	/// </summary>
	public void AcceptFinishQuest()
	{
		if (UnityEngine.Time.realtimeSinceStartup <= this.lastTap)
		{
			return;
		}
		if (!this.CorrectIndex(this.LastShowWindowTask))
		{
			return;
		}
		if (this.GetState(StateTask.Finish, this.LastShowWindowTask))
		{
			this.FixingFinishQuest(this.LastShowWindowTask);
			ControlWindow.DisablePanel(5);
		}
		else
		{
			ControlWindow.DisablePanel(4);
		}
		this.LastShowWindowTask = -1;
	}
	/// <summary>
	/// Grants the awards, sets the confirmed flag, unlocks the next location if this was the last
	/// quest of the current one, resets a Repeat quest and removes its icon. A successor is
	/// considered only when this is not the last array entry, and a NextIndexStore of 0 or more
	/// opens a story window instead of starting the next quest.
	/// </summary>
	private void FixingFinishQuest(int numberQuest)
	{
		SoundManager.PlayGUI = msTrack.QuestConfirm;
		Player.CorrectRequiredQuest(this.Task_loc1[numberQuest].ListFinishAwards, this.Task_loc1[numberQuest].QuestRepeat);
		this.SetState(StateTask.confirmFinish, numberQuest, true);
		this.LastQuestCurrentLocation(numberQuest);
		// Clears a Repeat quest's flags and counters right after confirmation so it can be started
		// again; other quests are left unchanged.
		this.Task_loc1[numberQuest].FixRepeatQuest();
		this.DestroyIconTask(numberQuest);
		if (numberQuest + 1 < this.CountAllTask)
		{
			if (this.Task_loc1[numberQuest].NextIndexStore >= 0)
			{
				ControlWindow.StartingShowStore(this.Task_loc1[numberQuest].NextIndexStore);
			}
			else
			{
				this.RunNextTask(numberQuest, numberQuest + 1);
			}
		}
		PanelResourcGUI.StartEffectTaskFinish();
	}
	/// <summary>
	/// Effects applied when a quest finishes, keyed by its identifier; none of them run while the
	/// player is in location 1. Most world changes also need Player.LocationCurrent, while cases 71
	/// and 113 start another quest through tableIdentifier.
	/// </summary>
	private void SetSettingsFinisQuest(int idQuest)
	{
		if (Player.lastLocationInputGame == 1)
		{
			return;
		}
		switch (idQuest)
		{
		case 52:
			Player.awPioneer = 1;
			break;
		case 63:
			Player.awRescuer = 1;
			if (Player.LocationCurrent)
			{
				UnityEngine.GameObject rescueMan = UnityEngine.GameObject.Find(myGameIDs.FindObjectGame[6]);
				if (rescueMan)
				{
					rescueMan.SendMessage("StateIconQuest", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
			break;
		case 71:
			this.AddTaskToGame(this.tableIdentifier[85].numberQuest);
			break;
		case 74:
			if (Player.LocationCurrent)
			{
				SaleEffectsControl.use.StartSaleProduct();
			}
			break;
		case 81:
			if (Player.LocationCurrent)
			{
				base.StartCoroutine(this.StartQuestCoroutine(IdentifierQuest.dinamiteLoc3, null));
			}
			break;
		case 86:
			Player.awHealer = 1;
			break;
		// Cases 93, 95 and 96 activate obelisk slots 0, 1 and 2 in the order infoObelisk
		// registered them.
		case 93:
			if (Player.LocationCurrent)
			{
				this.activeObelisk = 0;
			}
			break;
		case 95:
			if (Player.LocationCurrent)
			{
				this.activeObelisk = 1;
			}
			break;
		case 96:
			if (Player.LocationCurrent)
			{
				this.activeObelisk = 2;
			}
			break;
		case 104:
			if (Player.LocationCurrent)
			{
				UnityEngine.GameObject gates = UnityEngine.GameObject.Find("Gates");
				if (gates)
				{
					gates.SendMessage("SendChangeMesh", 6, UnityEngine.SendMessageOptions.DontRequireReceiver);
					MyMatrix.OpenDoorLoc4();
				}
			}
			break;
		case 112:
			if (Player.LocationCurrent)
			{
				UnityEngine.Transform effect = UnityEngine.Object.Instantiate(Init.GetEffects(26)) as UnityEngine.Transform;
				base.StartCoroutine(MovedObject.use.TranslationSafe(effect, new UnityEngine.Vector3(1002.6f, 0f, 708.7f), 8f, MoveType.Time));
			}
			break;
		case 113:
			this.AddTaskToGame(this.tableIdentifier[119].numberQuest);
			break;
		case 122:
			Player.awWinner = 1;
			break;
		case 123:
			if (Player.LocationCurrent)
			{
				UnityEngine.GameObject prison = UnityEngine.GameObject.Find("Prison");
				if (prison)
				{
					prison.SendMessage("SendChangeMesh", 7, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
			break;
		}
	}
	/// <summary>
	/// When the confirmed quest is the last one of the current location, for example 59 in location
	/// 2, the next location is unlocked and saved (up to location 4). In location 1 it also spawns
	/// an effect under the main camera and resets the saved helper count.
	/// </summary>
	private void LastQuestCurrentLocation(int taskNumer)
	{
		if (taskNumer != this.indexLastQuest[Player.lastLocationInputGame - 1])
		{
			return;
		}
		if (Player.lastLocationInputGame < 4)
		{
			Player.lastLocationGameFinish = Player.lastLocationInputGame + 1;
			Player.SaveInfoLocation();
		}
		if (Player.lastLocationInputGame == 1)
		{
			UnityEngine.Transform effect = UnityEngine.Object.Instantiate(Init.GetEffects(20)) as UnityEngine.Transform;
			effect.parent = UnityEngine.Camera.main.transform;
			effect.SendMessage("StartInit", UnityEngine.SendMessageOptions.DontRequireReceiver);
			Init.sumControlHelpsMan = 0;
			PreviewLabs.PlayerPrefs.SetInt(SaveLoad.HelpsMan, 0);
		}
	}
	/// <summary>
	/// Single write point for the four flags; it raises Player.isChangeQuest on every call, even
	/// when the value does not change, whereas direct field writes elsewhere do not. There is no
	/// bounds check, so callers validate the index first.
	/// </summary>
	private void SetState(StateTask typeState, int indexTask, bool newState)
	{
		Player.isChangeQuest = true;
		switch (typeState)
		{
		case StateTask.Start:
			this.Task_loc1[indexTask].GetStart = newState;
			break;
		case StateTask.Accept:
			this.Task_loc1[indexTask].AcceptQuest = newState;
			break;
		case StateTask.Finish:
			this.Task_loc1[indexTask].GetFinish = newState;
			break;
		case StateTask.confirmFinish:
			this.Task_loc1[indexTask].AcceptFinish = newState;
			break;
		}
	}
	/// <summary>
	/// Reads one flag with no bounds check; StateTask.None and any other value return false.
	/// </summary>
	private bool GetState(StateTask typeState, int indexTask)
	{
		bool result;
		switch (typeState)
		{
		case StateTask.Start:
			result = this.Task_loc1[indexTask].GetStart;
			break;
		case StateTask.Accept:
			result = this.Task_loc1[indexTask].AcceptQuest;
			break;
		case StateTask.Finish:
			result = this.Task_loc1[indexTask].GetFinish;
			break;
		case StateTask.confirmFinish:
			result = this.Task_loc1[indexTask].AcceptFinish;
			break;
		default:
			result = false;
			break;
		}
		return result;
	}
	
	/// <summary>
	/// Run by StartDelayTask before a quest appears, so progress already made in the world is
	/// counted. The usual pattern sets the counter to target minus balance when the balance is
	/// below the target; for example target 3 with a balance of 1 stores 2. Identifiers outside the
	/// enum reach only the final check for 68.
	/// </summary>
	private void PreStartSetting(int _identifierQuest)
	{
		if (System.Enum.IsDefined(typeof(IdentifierQuest), _identifierQuest))
		{
			IdentifierQuest idType = (IdentifierQuest)_identifierQuest;
			if (Player.lastLocationInputGame == 1)
			{
				switch (idType)
				{
				case IdentifierQuest.inspectMansWounded:
					base.StartCoroutine(this.DelayStartTraining(2f, 0));
					break;
				case IdentifierQuest.instalKitchen:
				{
					// Here the threshold is a fixed 2 and the counter written is condition 1's,
					// not condition 0's.
					int balance = ControlShop.use.BalanceObject(14);
					int numberQuest = this.tableIdentifier[_identifierQuest].numberQuest;
					if (balance < 2 && numberQuest > -1)
					{
						this.Task_loc1[numberQuest].ListCondition[1].countCurrentAction = this.Task_loc1[numberQuest].ListCondition[1].countFormalAction - balance;
					}
					// 117, 111, 120 and 119 below are positions in Task_loc1, not identifiers; the
					// extra quest is started at once unless it already runs.
					if (!this._StartingQuest(117))
					{
						this.AddTaskToGame(117);
					}
					break;
				}
				case IdentifierQuest.instalMangalLoc1:
				{
					int balance = ControlShop.use.BalanceObject(8);
					int numberQuest = this.tableIdentifier[_identifierQuest].numberQuest;
					int countFormalAction = this.Task_loc1[numberQuest].ListCondition[0].countFormalAction;
					if (balance < countFormalAction)
					{
						this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction = countFormalAction - balance;
					}
					if (!this._StartingQuest(111))
					{
						this.AddTaskToGame(111);
					}
					break;
				}
				case IdentifierQuest.replenishmentFood:
					if (!this._StartingQuest(120))
					{
						this.AddTaskToGame(120);
					}
					break;
				case IdentifierQuest.getFoodLoc3:
				{
					int balance = ControlShop.use.BalanceObject(8);
					int numberQuest = this.tableIdentifier[_identifierQuest].numberQuest;
					int countFormalAction = this.Task_loc1[numberQuest].ListCondition[0].countFormalAction;
					if (balance < countFormalAction)
					{
						this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction = countFormalAction - balance;
					}
					break;
				}
				case IdentifierQuest.repairGoldPlant:
					if (!this._StartingQuest(119))
					{
						this.AddTaskToGame(119);
					}
					break;
				case IdentifierQuest.crashHeliCopter:
					UnityEngine.Object.Instantiate(Init.GetEffects(5), new UnityEngine.Vector3(970f, 10f, 720f), UnityEngine.Quaternion.identity);
					break;
				// Always reads identifier 41 rather than the one passed. For example target 4 with
				// no dynamite left stores 4, which completes the condition, so the quest is marked
				// accepted and finished at once.
				case IdentifierQuest.lastQuestBoomDinamite:
				{
					int countDinamite = Player.GetCount(GameResources.Dinamite);
					int numberQuest = this.tableIdentifier[41].numberQuest;
					if (numberQuest > -1)
					{
						int countFormalAction = this.Task_loc1[numberQuest].ListCondition[0].countFormalAction;
						if (countDinamite < countFormalAction)
						{
							this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction = countFormalAction - countDinamite;
							if (countFormalAction == this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction)
							{
								this.Task_loc1[numberQuest].AcceptQuest = true;
								this.FinishCorrectCurrentTask(numberQuest);
							}
						}
					}
					break;
				}
				}
			}
			else if (Player.lastLocationInputGame == 2)
			{
				switch (idType)
				{
				case IdentifierQuest.clearIceRock:
				{
					int balance = ControlShop.use.BalanceObject(13) + ControlShop.use.BalanceObject(14);
					int numberQuest = this.tableIdentifier[_identifierQuest].numberQuest;
					int countFormalAction = this.Task_loc1[numberQuest].ListCondition[0].countFormalAction;
					if (balance < countFormalAction)
					{
						this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction = countFormalAction - balance;
					}
					break;
				}
				case IdentifierQuest.buyJeep:
				{
					int balance = ControlShop.use.BalanceObject(3);
					int numberQuest = this.tableIdentifier[_identifierQuest].numberQuest;
					int countFormalAction = this.Task_loc1[numberQuest].ListCondition[0].countFormalAction;
					if (balance < countFormalAction)
					{
						this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction = countFormalAction - balance;
					}
					break;
				}
				}
			}
			else if (Player.lastLocationInputGame == 3)
			{
				switch (idType)
				{
				case IdentifierQuest.firstQuestLoc3:
					if (ControlShop.use.BalanceObject(0) == 0)
					{
						// When the shop balance of item 0 is zero, condition 0 of identifier 71 is
						// marked done; the quest for identifier 72 is started either way.
						this.Task_loc1[this.tableIdentifier[71].numberQuest].ListCondition[0].countCurrentAction = 1;
					}
					this.AddTaskToGame(this.tableIdentifier[72].numberQuest);
					break;
				case IdentifierQuest.buildTentLoc3:
				{
					int balance = ControlShop.use.BalanceObject(13) + ControlShop.use.BalanceObject(14);
					int numberQuest = this.tableIdentifier[77].numberQuest;
					int countFormalAction = this.Task_loc1[numberQuest].ListCondition[0].countFormalAction;
					if (balance < countFormalAction)
					{
						this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction = countFormalAction - balance;
					}
					break;
				}
				case IdentifierQuest.instalMangalLoc3:
				{
					int balance = ControlShop.use.BalanceObject(8);
					int numberQuest = this.tableIdentifier[_identifierQuest].numberQuest;
					int countFormalAction = this.Task_loc1[numberQuest].ListCondition[0].countFormalAction;
					if (balance < countFormalAction)
					{
						this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction = countFormalAction - balance;
					}
					balance = ControlShop.use.BalanceObject(15);
					countFormalAction = this.Task_loc1[numberQuest].ListCondition[1].countFormalAction;
					if (balance < countFormalAction)
					{
						this.Task_loc1[numberQuest].ListCondition[1].countCurrentAction = countFormalAction - balance;
					}
					break;
				}
				case IdentifierQuest.killEnemyLoc3:
				{
					// Counts live ScrEnemy objects; for example target 10 with 4 enemies left
					// stores 6 on condition 2.
					UnityEngine.Object[] enemies = UnityEngine.Object.FindObjectsOfType(typeof(ScrEnemy));
					if (enemies != null)
					{
						int numberQuest = this.tableIdentifier[_identifierQuest].numberQuest;
						int countFormalAction = this.Task_loc1[numberQuest].ListCondition[2].countFormalAction;
						int countEnemies = enemies.Length;
						if (countEnemies < countFormalAction)
						{
							this.Task_loc1[numberQuest].ListCondition[2].countCurrentAction = countFormalAction - countEnemies;
						}
					}
					break;
				}
				}
			}
			else if (Player.lastLocationInputGame == 4)
			{
				switch (idType)
				{
				case IdentifierQuest.buyAirplane:
					// Marks condition 0 of identifier 113 done when the balance of item 1 is below
					// 1.
					if (ControlShop.use.BalanceObject(1) < 1)
					{
						this.Task_loc1[this.tableIdentifier[113].numberQuest].ListCondition[0].countCurrentAction = 1;
					}
					break;
				case IdentifierQuest.evilAttacs:
					CopterEvil.stateMyShooting = true;
					break;
				case IdentifierQuest.buildMicro:
				{
					// Starts the quest for identifier 113 at once, then fills this quest's own
					// condition 0 from the balance of item 10.
					this.AddTaskToGame(this.tableIdentifier[113].numberQuest);
					int balance = ControlShop.use.BalanceObject(10);
					int numberQuest = this.tableIdentifier[_identifierQuest].numberQuest;
					int countFormalAction = this.Task_loc1[numberQuest].ListCondition[0].countFormalAction;
					if (balance < countFormalAction)
					{
						this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction = countFormalAction - balance;
					}
					break;
				}
				}
			}
			return;
		}
		// Identifiers outside the enum only reach this check.
		if (_identifierQuest == 68 && ControlLevel.countAllUpgrade == 75)
		{
			this.Task_loc1[this.tableIdentifier[_identifierQuest].numberQuest].ListCondition[0].countCurrentAction = 1;
		}
	}
	
	/// <summary>
	/// Called once when a quest is accepted. StateChange(true) enables each collider group
	/// registered for the quest and then detaches the group, so it fires only once;
	/// identifier-specific actions follow, and any tutorial starts 3 seconds later.
	/// </summary>
	private void IndividualCharacteristic(int indexQuest)
	{
		int countStruct = this.myInvidualActive.Length;
		for (int i = 0; i < countStruct; i++)
		{
			if (indexQuest == this.myInvidualActive[i].QuestControl)
			{
				this.myInvidualActive[i].StateChange(true);
			}
		}
		this.IndividualControlQuest(this.Task_loc1[indexQuest].indexTask);
		if (this.Task_loc1[indexQuest].ShowTraining > -1)
		{
			base.StartCoroutine(this.DelayStartTraining(3f, this.Task_loc1[indexQuest].ShowTraining));
		}
	}
	
	/// <summary>
	/// One-shot acceptance actions, grouped by the current location: giving items, ordering items
	/// through CommandCar, or switching on a panel or minigame. LoadDataControlQuest repeats many
	/// of these on load for quests still in progress, because their results are not part of the
	/// quest save.
	/// </summary>
	private void IndividualControlQuest(int identifierQuest)
	{
		if (System.Enum.IsDefined(typeof(IdentifierQuest), identifierQuest))
		{
			IdentifierQuest idType = (IdentifierQuest)identifierQuest;
			if (Player.lastLocationInputGame == 1)
			{
				switch (idType)
				{
				case IdentifierQuest.inspectMansWounded:
				{
					UnityEngine.GameObject taskPrefab = UnityEngine.GameObject.Find("Task_0_Prefab(Clone)");
					if (taskPrefab)
					{
						taskPrefab.BroadcastMessage("ActiveStructure", UnityEngine.SendMessageOptions.DontRequireReceiver);
					}
					break;
				}
				case IdentifierQuest.inspectOneManWounded:
				{
					UnityEngine.GameObject helpsMan = UnityEngine.GameObject.Find("HelpsMan(Clone)");
					if (helpsMan)
					{
						helpsMan.BroadcastMessage("ActiveStructure", UnityEngine.SendMessageOptions.DontRequireReceiver);
					}
					break;
				}
				case IdentifierQuest.instalWaveDetectorCrash:
					ControlStorage.AddResources(GameResources.WaveDetector, 1);
					break;
				case IdentifierQuest.instalSignalLight:
					ControlStorage.AddResources(GameResources.SignalLights, 3);
					break;
				case IdentifierQuest.crashHeliCopter:
					ControlWindow.StateGunPanel = true;
					break;
				case IdentifierQuest.openGoldMine:
					CommandCar.use.AddQuestResources(GameResources.PickHummer, 1, LangXML.Label(535), 500, 1);
					break;
				case IdentifierQuest.findArtefact:
					ControlWindow.StateBaloonPanel = true;
					break;
				case IdentifierQuest.attacsCritEnemy:
					base.StartCoroutine(this.InstanceEnemyToShowPlace(3));
					break;
				case IdentifierQuest.trainingBoomDinamite:
					CommandCar.use.AddQuestResources(GameResources.Dinamite, 1, LangXML.Label(536), 500, 4);
					break;
				// Same fill as in PreStartSetting, but AcceptQuest is not set because this runs at
				// acceptance.
				case IdentifierQuest.lastQuestBoomDinamite:
				{
					int countDinamite = Player.GetCount(GameResources.Dinamite);
					int numberQuest = this.tableIdentifier[41].numberQuest;
					if (numberQuest > -1)
					{
						int countFormalAction = this.Task_loc1[numberQuest].ListCondition[0].countFormalAction;
						if (countDinamite < countFormalAction)
						{
							this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction = countFormalAction - countDinamite;
							if (countFormalAction == this.Task_loc1[numberQuest].ListCondition[0].countCurrentAction)
							{
								this.FinishCorrectCurrentTask(numberQuest);
							}
						}
					}
					break;
				}
				}
			}
			else if (Player.lastLocationInputGame == 2)
			{
				switch (idType)
				{
				// Always works on identifier 43. Condition 0 is completed when a kitchen exists,
				// condition 1 when storage is built, and condition 2 counts tents beyond the first
				// two, capped at the target; for example 5 tents with target 2 gives 3, capped to
				// 2.
				case IdentifierQuest.instalBuild2Location:
				{
					int identifier = 43;
					bool isBuilt = false;
					if (ControlKitchen.KitchenObject != null)
					{
						this._idFixFinishCondition(identifier, 0);
						isBuilt = true;
					}
					if (Init.BuildStorage)
					{
						this._idFixFinishCondition(identifier, 1);
						isBuilt = true;
					}
					int countTents = ControlLevel.countMyTent - 2;
					if (countTents > 0)
					{
						int numberQuest = this.tableIdentifier[identifier].numberQuest;
						int countFormalAction = this.Task_loc1[numberQuest].ListCondition[2].countFormalAction;
						if (countTents > countFormalAction)
						{
							countTents = countFormalAction;
						}
						// Writes through the setter rather than ChangeCurrentConditionTask, so an
						// open window is not refreshed for this condition.
						this.Task_loc1[numberQuest].ListCondition[2].countCurrentAction = countTents;
						if (isBuilt)
						{
							this.FinishCorrectCurrentTask(numberQuest);
						}
					}
					break;
				}
				case IdentifierQuest.instalLightFire:
					ControlStorage.AddResources(GameResources.CampFire, 5);
					break;
				case IdentifierQuest.productPineTea:
					GUIProductionMini.Starting = 0;
					break;
				case IdentifierQuest.productRepairKey:
					GUIProductionMini.Starting = 1;
					break;
				case IdentifierQuest.CarBuyClimbingGear:
					CommandCar.use.AddQuestResources(GameResources.ClimbingGear, 1, LangXML.Label(539), 500, 1);
					break;
				case IdentifierQuest.CarBuyBooks:
					CommandCar.use.AddQuestResources(GameResources.Books, 1, LangXML.Label(541), 250, 4);
					break;
				// Raises the unlocked location to 3 and opens story window 17.
				case IdentifierQuest.preFinishTwoLocation:
					Player.lastLocationGameFinish = 3;
					ControlWindow.StartingShowStore(17);
					break;
				case IdentifierQuest.minigameRepairRadio:
					ControlWindow.StateRadioGame = true;
					break;
				}
			}
			else if (Player.lastLocationInputGame == 3)
			{
				switch (idType)
				{
				case IdentifierQuest.runFireWork:
					CommandCar.use.AddQuestResources(GameResources.SignalFireWork, 1, LangXML.Label(548), 300, 8);
					break;
				case IdentifierQuest.dinamiteLoc3:
					CommandCar.use.AddQuestResources(GameResources.Dinamite, 1, LangXML.Label(536), 500, 4);
					break;
				case IdentifierQuest.buyscientificEquipment:
					CommandCar.use.AddQuestResources(GameResources.Microscope, 1, LangXML.Label(533), 2200, 3);
					break;
				case IdentifierQuest.CarBuyVideoEquipment:
					CommandCar.use.AddQuestResources(GameResources.VideoEquipment, 1, LangXML.Label(549), 5000, 1);
					break;
				case IdentifierQuest.therapyShaman:
				{
					UnityEngine.GameObject hovel = UnityEngine.GameObject.Find("Hovel");
					if (hovel)
					{
						hovel.SendMessage("stateIconFace", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
					}
					break;
				}
				case IdentifierQuest.CarBuySeif:
					CommandCar.use.AddQuestResources(GameResources.Seif, 1, LangXML.Label(550), 9000, 1);
					break;
				case IdentifierQuest.productAnalizeBird:
					GUIProductionMini.Starting = 2;
					break;
				case IdentifierQuest.minigamePuzzleGame:
					ControlWindow.StatePuzzleGame = true;
					break;
				case IdentifierQuest.minigameObelisk:
					ControlWindow.StateObeliskGame = true;
					break;
				}
			}
			else if (Player.lastLocationInputGame == 4)
			{
				switch (idType)
				{
				case IdentifierQuest.productOpenGates:
					GUIProductionMini.Starting = 3;
					break;
				case IdentifierQuest.buyCraneEngine:
					CommandCar.use.AddQuestResources(GameResources.CraneEngine, 1, LangXML.Label(551), 55000, 1);
					break;
				case IdentifierQuest.buyGasGuns:
					CommandCar.use.AddQuestResources(GameResources.GasGuns, 1, LangXML.Label(552), 1100, 12);
					break;
				case IdentifierQuest.evilAttacs:
					CopterEvil.startAttacsBaloon = true;
					break;
				}
			}
			return;
		}
		// Outside location 1, identifier 69 gives one storage box on acceptance.
		if (Player.lastLocationInputGame > 1 && identifierQuest == 69)
		{
			ControlStorage.AddResources(GameResources.BoxStorage, 1);
		}
	}
	
	/// <summary>
	/// Only the two balloon purchase identifiers act: the balloon system is loaded from Resources
	/// and instantiated, then a PerformAction event is counted under myGameIDs.indBuyBaloon. If the
	/// resource fails to load, nothing is counted.
	/// </summary>
	public static void QuestProccessingSet(int identifierQuest)
	{
		EditorJobs.use._QuestProccessingSet(identifierQuest);
	}
	
	private void _QuestProccessingSet(int identifierQuest)
	{
		if (!System.Enum.IsDefined(typeof(IdentifierQuest), identifierQuest))
		{
			return;
		}
		IdentifierQuest idType = (IdentifierQuest)identifierQuest;
		if (idType == IdentifierQuest.buyBaloon || idType == IdentifierQuest.buyBaloonLoc4)
		{
			UnityEngine.Object baloonSystem = UnityEngine.Resources.Load(myGameIDs.pathSystemBaloon);
			if (baloonSystem != null)
			{
				UnityEngine.Object.Instantiate(baloonSystem);
				this.CorrectInstantiateObject(myGameIDs.indBuyBaloon, EditorJobs.typeCondition.PerformAction, 1);
			}
		}
	}
	
	/// <summary>
	/// The public wrappers come in two kinds: the plain ones take a position in Task_loc1, and the
	/// id variants resolve an identifier through tableIdentifier. A bad position only returns
	/// false, while an identifier past the table's end throws.
	/// </summary>
	public static bool StartingQuest(int numberQuest)
	{
		return EditorJobs.use._StartingQuest(numberQuest);
	}
	
	public static bool idStartingQuest(IdentifierQuest id)
	{
		return EditorJobs.use._idStartingQuest((int)id);
	}
	
	public static bool idStartingQuest(int id)
	{
		return EditorJobs.use._idStartingQuest(id);
	}
	
	private bool _idStartingQuest(int id)
	{
		return this._StartingQuest(this.tableIdentifier[id].numberQuest);
	}
	
	public static bool FinishCondition(int numberQuest, int numberCondition)
	{
		return EditorJobs.use._finishCondition(numberQuest, numberCondition);
	}
	
	public static bool idFinishCondition(IdentifierQuest id, int numberCondition)
	{
		return EditorJobs.use._idfinishCondition((int)id, numberCondition);
	}
	
	public static bool idFinishCondition(int id, int numberCondition)
	{
		return EditorJobs.use._idfinishCondition(id, numberCondition);
	}
	
	private bool _idfinishCondition(int id, int numberCondition)
	{
		return this._finishCondition(this.tableIdentifier[id].numberQuest, numberCondition);
	}
	
	/// <summary>
	/// A finished quest reports every condition as met whatever its counters; a bad position or
	/// condition number logs an error and returns false.
	/// </summary>
	private bool _finishCondition(int numberQuest, int numberCondition)
	{
		if (this.CorrectIndex(numberQuest))
		{
			if (this.Task_loc1[numberQuest].GetFinish)
			{
				return true;
			}
			if (numberCondition < this.Task_loc1[numberQuest].countCondition)
			{
				return this.Task_loc1[numberQuest].ListCondition[numberCondition].GetCorrect;
			}
		}
		UnityEngine.Debug.LogError("Проблема с запросом на оконченность условия квеста");
		return false;
	}
	
	public static void FixFinishCondition(int numberQuest, int numberCondition)
	{
		EditorJobs.use._FixFinishCondition(numberQuest, numberCondition);
	}
	
	public static void idFixFinishCondition(IdentifierQuest id, int numberCondition)
	{
		EditorJobs.use._idFixFinishCondition((int)id, numberCondition);
	}
	
	public static void idFixFinishCondition(int id, int numberCondition)
	{
		EditorJobs.use._idFixFinishCondition(id, numberCondition);
	}
	
	private void _idFixFinishCondition(int id, int numberCondition)
	{
		this._FixFinishCondition(this.tableIdentifier[id].numberQuest, numberCondition);
	}
	
	/// <summary>
	/// Completes one condition by adding its remaining balance through ChangeCurrentConditionTask,
	/// so the open window is refreshed and finishing is checked. Unlike event counting, this does
	/// not require the quest to be accepted; finished quests and bad positions are ignored
	/// silently.
	/// </summary>
	private void _FixFinishCondition(int numberQuest, int numberCondition)
	{
		if (this.CorrectIndex(numberQuest) && !this.Task_loc1[numberQuest].GetFinish)
		{
			if (numberCondition < this.Task_loc1[numberQuest].countCondition)
			{
				this.ChangeCurrentConditionTask(numberQuest, numberCondition, this.Task_loc1[numberQuest].ListCondition[numberCondition].balanceAction);
			}
		}
	}
	
	public static int BalanceCondition(int numberQuest, int numberCondition)
	{
		return EditorJobs.use._balanceCondition(numberQuest, numberCondition);
	}
	
	public static int idBalanceCondition(IdentifierQuest id, int numberCondition)
	{
		return EditorJobs.use._idbalanceCondition((int)id, numberCondition);
	}
	
	public static int idBalanceCondition(int id, int numberCondition)
	{
		return EditorJobs.use._idbalanceCondition(id, numberCondition);
	}
	
	private int _idbalanceCondition(int id, int numberCondition)
	{
		return this._balanceCondition(this.tableIdentifier[id].numberQuest, numberCondition);
	}
	
	/// <summary>
	/// Returns 0 for a bad position or condition, the same value as a completed condition; it
	/// bounds against ListCondition.Length rather than countCondition.
	/// </summary>
	private int _balanceCondition(int numberQuest, int numberCondition)
	{
		if (this.CorrectIndex(numberQuest) && numberCondition < this.Task_loc1[numberQuest].ListCondition.Length)
		{
			return this.Task_loc1[numberQuest].ListCondition[numberCondition].balanceAction;
		}
		return 0;
	}
	
	public static int NumberQuest(int id)
	{
		return EditorJobs.use._NumberQuest(id);
	}
	
	public static int NumberQuest(IdentifierQuest id)
	{
		return EditorJobs.use._NumberQuest((int)id);
	}
	
	/// <summary>
	/// Returns the raw table value with no range checks.
	/// </summary>
	private int _NumberQuest(int id)
	{
		return this.tableIdentifier[id].numberQuest;
	}
	
	public static bool AcceptingQuest(int numberQuest)
	{
		return EditorJobs.use._AcceptingQuest(numberQuest);
	}
	
	public static bool idAcceptingQuest(IdentifierQuest id)
	{
		return EditorJobs.use._idAcceptingQuest((int)id);
	}
	
	public static bool idAcceptingQuest(int id)
	{
		return EditorJobs.use._idAcceptingQuest(id);
	}
	
	private bool _idAcceptingQuest(int id)
	{
		return this._AcceptingQuest(this.tableIdentifier[id].numberQuest);
	}
	
	public static bool FinishQuest(int numberQuest)
	{
		return EditorJobs.use._FinishQuest(numberQuest);
	}
	
	public static bool idFinishQuest(IdentifierQuest id)
	{
		return EditorJobs.use._idFinishQuest((int)id);
	}
	
	public static bool idFinishQuest(int id)
	{
		return EditorJobs.use._idFinishQuest(id);
	}
	
	private bool _idFinishQuest(int id)
	{
		return EditorJobs.use._FinishQuest(this.tableIdentifier[id].numberQuest);
	}
	
	public static bool Processing(int numberQuest)
	{
		return EditorJobs.use._Processing(numberQuest);
	}
	
	public static bool idProcessing(IdentifierQuest id)
	{
		return EditorJobs.use._idProcessing((int)id);
	}
	
	public static bool idProcessing(int id)
	{
		return EditorJobs.use._idProcessing(id);
	}
	
	private bool _idProcessing(int id)
	{
		return this._Processing(this.tableIdentifier[id].numberQuest);
	}
	
	public static StateTask ActiveState(int numberQuest)
	{
		return EditorJobs.use._ActiveState(numberQuest);
	}
	
	public static StateTask idActiveState(IdentifierQuest id)
	{
		return EditorJobs.use._ActiveState(EditorJobs.use.tableIdentifier[(int)id].numberQuest);
	}
	
	public static StateTask idActiveState(int id)
	{
		return EditorJobs.use._ActiveState(EditorJobs.use.tableIdentifier[id].numberQuest);
	}
	
	/// <summary>
	/// Collapses the flags in this order: not started gives None, accepted and unfinished gives
	/// Accept, finished (confirmed or not) gives Finish, otherwise Start. confirmFinish is never
	/// returned, and there is no bounds check.
	/// </summary>
	private StateTask _ActiveState(int indexTask)
	{
		if (!this.Task_loc1[indexTask].GetStart)
		{
			return StateTask.None;
		}
		if (this.Task_loc1[indexTask].AcceptQuest && !this.Task_loc1[indexTask].GetFinish)
		{
			return StateTask.Accept;
		}
		if (this.Task_loc1[indexTask].GetFinish)
		{
			return StateTask.Finish;
		}
		return StateTask.Start;
	}
	
	public static int LastShowQuest
	{
		get
		{
			return EditorJobs.use.LastShowWindowTask;
		}
	}
	
	public static void AcceptTrue()
	{
		EditorJobs.use._AcceptTrue();
	}
	
	public static bool AtLeastOneStartingQuest(int leftIndex, int count)
	{
		return EditorJobs.use._atLeastOneStartingQuest(leftIndex, count);
	}
	
	/// <summary>
	/// Number of started quests in the repeatable range; _AddRepeatQuest compares it with
	/// RepeatQuest.MaxCountRunQuest.
	/// </summary>
	public static int CountRepeatRunQuest
	{
		get
		{
			return EditorJobs.use._countRunQuestInterval(myGameIDs.startIndexRepeatTask, myGameIDs.countRepeatQuest, StateTask.Start);
		}
	}
	
	private bool _StartingQuest(int numberQuest)
	{
		return this.CorrectIndex(numberQuest) && this.GetState(StateTask.Start, numberQuest);
	}
	
	private bool _AcceptingQuest(int numberQuest)
	{
		return this.CorrectIndex(numberQuest) && this.GetState(StateTask.Accept, numberQuest);
	}
	
	private bool _FinishQuest(int numberQuest)
	{
		return this.CorrectIndex(numberQuest) && this.GetState(StateTask.Finish, numberQuest);
	}
	
	/// <summary>
	/// True only for a valid position that is accepted and not yet finished.
	/// </summary>
	private bool _Processing(int numberQuest)
	{
		return this.CorrectIndex(numberQuest) && this.GetState(StateTask.Accept, numberQuest) && !this.GetState(StateTask.Finish, numberQuest);
	}
	
	/// <summary>
	/// True when every listed flag equals controlState; with no flags listed, any valid position
	/// returns true.
	/// </summary>
	private bool CombinationStateQuest(int numberQuest, bool controlState, params StateTask[] stateQuest)
	{
		if (!this.CorrectIndex(numberQuest))
		{
			return false;
		}
		for (int i = 0; i < stateQuest.Length; i++)
		{
			if (controlState != this.GetState(stateQuest[i], numberQuest))
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Writes the same value to each listed flag through SetState; an invalid position does
	/// nothing.
	/// </summary>
	private void SetParamsStateQuest(int numberQuest, bool controlState, params StateTask[] stateQuest)
	{
		if (this.CorrectIndex(numberQuest))
		{
			for (int i = 0; i < stateQuest.Length; i++)
			{
				this.SetState(stateQuest[i], numberQuest, controlState);
			}
		}
	}
	
	/// <summary>
	/// Accepts the quest in the open window. Checking the Accept flag first keeps a repeated tap
	/// from running IndividualCharacteristic again, which would hand out items twice. It uses
	/// LastShowWindowTask without a range check, so a window must be open.
	/// </summary>
	private void _AcceptTrue()
	{
		int lastShowWindowTask = this.LastShowWindowTask;
		if (!this.GetState(StateTask.Accept, lastShowWindowTask))
		{
			SoundManager.PlayGUI = msTrack.QuestAccept;
			this.SetState(StateTask.Accept, lastShowWindowTask, true);
			this.LinkWindow.AcceptInput();
			this.IndividualCharacteristic(lastShowWindowTask);
			this.myIconSystem.DeleteAnim(EditorJobs.idQuest + lastShowWindowTask);
			// On the first acceptance of quest 0 the counter moves from 1 to 2 and tutorial 13
			// follows after one second.
			if (this.countInputQuest_0 == 1 && lastShowWindowTask == 0)
			{
				this.countInputQuest_0++;
				ControlTouch.startShowTraining = 14;
				this.StartTraining(1f, 13);
			}
			ControlWindow.DisablePanel(4);
		}
	}
	
	/// <summary>
	/// Counts indices from leftIndex up to but not including leftIndex + count, for example 120 and
	/// 5 give 120 to 124; there is no bounds check.
	/// </summary>
	private int _countRunQuestInterval(int leftIndex, int count, StateTask state)
	{
		int endIndex = leftIndex + count;
		int countState = 0;
		for (int i = leftIndex; i < endIndex; i++)
		{
			if (this.GetState(state, i))
			{
				countState++;
			}
		}
		return countState;
	}
	
	/// <summary>
	/// Scans count + 1 entries, leftIndex to leftIndex + count inclusive, and returns false without
	/// scanning if that range runs past the last quest. GetSaveRepeatQuest passes countRepeatQuest
	/// - 1, so the scan covers exactly the repeatable quests.
	/// </summary>
	private bool _atLeastOneStartingQuest(int leftIndex, int count)
	{
		int endIndex = leftIndex + count + 1;
		if (endIndex <= this.CountAllTask)
		{
			for (int i = leftIndex; i < endIndex; i++)
			{
				if (this.GetState(StateTask.Start, i))
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Maps an identifier to the first matching position by linear search, or -1; _ReturnIndexTask
	/// limits the search to the first countAll quests, and ReturnIndexTask matches only accepted,
	/// unfinished quests.
	/// </summary>
	private int GetIndexTask(int identifierQuest)
	{
		for (int i = 0; i < this.CountAllTask; i++)
		{
			if (this.Task_loc1[i].indexTask == identifierQuest)
			{
				return i;
			}
		}
		return -1;
	}
	
	private int _ReturnIndexTask(int identifierQuest, int countAll)
	{
		for (int i = 0; i < countAll; i++)
		{
			if (this.Task_loc1[i].indexTask == identifierQuest)
			{
				return i;
			}
		}
		return -1;
	}
	
	private int ReturnIndexTask(int identifierQuest)
	{
		for (int i = 0; i < this.CountAllTask; i++)
		{
			if (this.Task_loc1[i].CorrectAccept && this.Task_loc1[i].indexTask == identifierQuest)
			{
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// For openGoldMine it sets the save flag, shows an effect at the Tent3 child at height 1.2 for
	/// 10 seconds, swaps the mesh, and 3 seconds later counts the "Use_PickOld" button event and
	/// enables the collider; without a Tent3 child only the flag is set. Only the dinamiteLoc3
	/// branch runs without a transform.
	/// </summary>
	private System.Collections.IEnumerator StartQuestCoroutine(IdentifierQuest idType, UnityEngine.Transform myTransObject)
	{
		switch (idType)
		{
		case IdentifierQuest.openGoldMine:
		{
			this.IdOpenGoldMine = true;
			UnityEngine.Transform findRenderMine = myTransObject.FindChild("Tent3");
			if (findRenderMine)
			{
				UnityEngine.Vector3 posInst = findRenderMine.position;
				posInst.y = 1.2f;
				UnityEngine.Transform instOld = UnityEngine.Object.Instantiate(Init.GetEffects(15)) as UnityEngine.Transform;
				instOld.position = posInst;
				yield return new UnityEngine.WaitForSeconds(10f);
				UnityEngine.Object.Destroy(instOld.gameObject);
				myTransObject.SendMessage("SendExtendedChangeMesh", 0, UnityEngine.SendMessageOptions.DontRequireReceiver);
				yield return new UnityEngine.WaitForSeconds(3f);
				this.CorrectInstantiateObject("Use_PickOld", EditorJobs.typeCondition.InputButton, 1);
				myTransObject.collider.enabled = true;
			}
			break;
		}
		case IdentifierQuest.dinamiteLoc3:
		{
			// Swaps the MineLoc3 mesh after one second, then 3 seconds later spawns an effect
			// destroyed after 60 seconds.
			yield return new UnityEngine.WaitForSeconds(1f);
			UnityEngine.GameObject find = UnityEngine.GameObject.Find("MineLoc3");
			if (find)
			{
				find.GetComponent<Fabric>().getRend.GetComponent<UnityEngine.MeshFilter>().mesh = Init.GetMesh(5);
			}
			yield return new UnityEngine.WaitForSeconds(3f);
			UnityEngine.Transform instEffect = UnityEngine.Object.Instantiate(Init.GetEffects(25)) as UnityEngine.Transform;
			UnityEngine.Object.Destroy(instEffect.gameObject, 60f);
			break;
		}
		}
		yield break;
	}
	
	/// <summary>
	/// First quest from position 21 on that has InfoMine and is started but unfinished, or -1;
	/// positions 0 to 20 are never returned.
	/// </summary>
	private int _GetInfoMineTask
	{
		get
		{
			for (int i = 21; i < this.CountAllTask; i++)
			{
				if (this.Task_loc1[i].CurrentInfoMine)
				{
					return i;
				}
			}
			return -1;
		}
	}
	
	/// <summary>
	/// A null transform is ignored, so the coroutine never receives one from this entry point.
	/// </summary>
	public static void QuestAdditional(IdentifierQuest idType, UnityEngine.Transform myTransObject)
	{
		if (myTransObject != null)
		{
			EditorJobs.use.StartTimerAdditional(idType, myTransObject);
		}
	}
	
	private void StartTimerAdditional(IdentifierQuest idType, UnityEngine.Transform myTransObject)
	{
		base.StartCoroutine(this.StartQuestCoroutine(idType, myTransObject));
	}
	
	/// <summary>
	/// Each wrapper fixes the condition type and count; note that the two-argument
	/// RegisterInstanceObject counts as CounterObject, not InstanceObject.
	/// </summary>
	public static void RegisterInstanceObject(string idConditionName, int count)
	{
		EditorJobs.use.CorrectInstantiateObject(idConditionName, EditorJobs.typeCondition.CounterObject, count);
	}
	
	public static void RegisterInstanceObject(string idConditionName)
	{
		EditorJobs.use.CorrectInstantiateObject(idConditionName, EditorJobs.typeCondition.InstanceObject, 1);
	}
	
	public static void RegisterPerformAction(string idConditionName)
	{
		EditorJobs.use.CorrectInstantiateObject(idConditionName, EditorJobs.typeCondition.PerformAction, 1);
	}
	
	public static void RegisterPerformAction(string idConditionName, int count)
	{
		EditorJobs.use.CorrectInstantiateObject(idConditionName, EditorJobs.typeCondition.PerformAction, count);
	}
	
	public static void RegisterCounterObject(string idConditionName, int count)
	{
		EditorJobs.use.CorrectInstantiateObject(idConditionName, EditorJobs.typeCondition.CounterObject, count);
	}
	
	public static void RegisterCounterObject(string idConditionName)
	{
		EditorJobs.use.CorrectInstantiateObject(idConditionName, EditorJobs.typeCondition.CounterObject, 1);
	}
	
	public static void RegisterInputButton(string idConditionName, int count)
	{
		EditorJobs.use.CorrectInstantiateObject(idConditionName, EditorJobs.typeCondition.InputButton, count);
	}
	
	public static void RegisterInputButton(string idConditionName)
	{
		EditorJobs.use.CorrectInstantiateObject(idConditionName, EditorJobs.typeCondition.InputButton, 1);
	}
	
	/// <summary>
	/// Core event dispatch: every accepted, unfinished quest gets countAdd on each condition whose
	/// type and name both match, so one event can advance several quests and several conditions.
	/// Quests that are started but not accepted ignore events, and names are compared
	/// case-sensitively.
	/// </summary>
	public void CorrectInstantiateObject(string nameInst, EditorJobs.typeCondition myType, int countAdd)
	{
		for (int i = 0; i < this.CountAllTask; i++)
		{
			if (this.Task_loc1[i].CorrectAccept)
			{
				for (int j = 0; j < this.Task_loc1[i].countCondition; j++)
				{
					if (this.Task_loc1[i].ListCondition[j].myType == myType && this.Task_loc1[i].ListCondition[j].nameFormal == nameInst)
					{
						this.ChangeCurrentConditionTask(i, j, countAdd);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Adds through the capped setter, for example 4 of 5 plus 3 stores 5; then it marks the
	/// change, refreshes the open window if it shows this quest and checks whether the quest is
	/// finished. A negative countAdd lowers the counter.
	/// </summary>
	private void ChangeCurrentConditionTask(int indexTask, int indexCondition, int countAdd)
	{
		this.Task_loc1[indexTask].ListCondition[indexCondition].countCurrentAction += countAdd;
		Player.isChangeQuest = true;
		if (EditorJobs.showCurrentWindow && indexTask == this.LastShowWindowTask)
		{
			this.LinkWindow.ChangeCurrentCounterCondition(indexCondition, this.Task_loc1[indexTask].ListCondition[indexCondition].countCurrentAction, this.Task_loc1[indexTask].ListCondition[indexCondition].GetCorrect);
		}
		this.FinishCorrectCurrentTask(indexTask);
	}
	
	public static int GetInfoMineTask
	{
		get
		{
			return EditorJobs.use._GetInfoMineTask;
		}
	}
	
	public static InfoQuestPanel[] ReturnInfoMinePanel(int taskNumer)
	{
		return EditorJobs.use._ReturnInfoMinePanel(taskNumer);
	}
	
	/// <summary>
	/// Builds one panel per condition whose nameFormal is a defined eNamesPanel name (the IsDefined
	/// check is case-sensitive) and whose target is above 0, in condition order. It returns null,
	/// never an empty array, when the quest has no InfoMine or nothing matches.
	/// </summary>
	private InfoQuestPanel[] _ReturnInfoMinePanel(int taskNumer)
	{
		InfoQuestPanel[] panels = null;
		if (this.Task_loc1[taskNumer].InfoMine)
		{
			int countPanels = 0;
			for (int i = 0; i < this.Task_loc1[taskNumer].ListCondition.Length; i++)
			{
				string nameFormal = this.Task_loc1[taskNumer].ListCondition[i].nameFormal;
				if (System.Enum.IsDefined(typeof(InfoQuestPanel.eNamesPanel), nameFormal))
				{
					InfoQuestPanel.eNamesPanel type = (InfoQuestPanel.eNamesPanel)System.Enum.Parse(typeof(InfoQuestPanel.eNamesPanel), nameFormal, true);
					int countFormalAction = this.Task_loc1[taskNumer].ListCondition[i].countFormalAction;
					if (countFormalAction > 0)
					{
						InfoQuestPanel panel = new InfoQuestPanel(type, countFormalAction, this.Task_loc1[taskNumer].ListCondition[i].countCurrentAction);
						if (panels == null)
						{
							panels = new InfoQuestPanel[countPanels];
						}
						// The array grows by one for each accepted condition.
						System.Array.Resize(ref panels, countPanels + 1);
						panels[countPanels] = panel;
						countPanels++;
					}
				}
			}
		}
		return panels;
	}
	
	/// <summary>
	/// Takes a condition index of the quest in the open window and shows its hint.
	/// </summary>
	public static int ShowHelpsArrow
	{
		set
		{
			EditorJobs.use.ShowArrowhelpsQuestCondition(value);
		}
	}
	
	/// <summary>
	/// The bands of FindInfoHelpObject are: 0-49 storage slot, 60-90 storage slot 20, 130-150 car
	/// slot, 160-210 shop slot, 230-250 fixed GUI spot and 300-350 world object, with the band
	/// start subtracted to get the slot. For example 175 gives shop slot 15 and opens panel 8 on
	/// tab 1; gaps and the 100-120 band, which has no case below, show nothing.
	/// </summary>
	private void ShowArrowhelpsQuestCondition(int indexCondition)
	{
		int findInfoHelpObject = this.Task_loc1[this.LastShowWindowTask].ListCondition[indexCondition].FindInfoHelpObject;
		int rangeHelp = -1;
		if (findInfoHelpObject > -1 && findInfoHelpObject < 50)
		{
			rangeHelp = 0;
		}
		else if (findInfoHelpObject >= 60 && findInfoHelpObject <= 90)
		{
			rangeHelp = 1;
		}
		else if (findInfoHelpObject >= 100 && findInfoHelpObject <= 120)
		{
			rangeHelp = 2;
		}
		else if (findInfoHelpObject >= 130 && findInfoHelpObject <= 150)
		{
			rangeHelp = 3;
		}
		else if (findInfoHelpObject >= 160 && findInfoHelpObject <= 210)
		{
			rangeHelp = 4;
		}
		else if (findInfoHelpObject >= 230 && findInfoHelpObject <= 250)
		{
			rangeHelp = 5;
		}
		else if (findInfoHelpObject >= 300 && findInfoHelpObject <= 350)
		{
			rangeHelp = 6;
		}
		int idRunWindow = -1;
		UnityEngine.Vector3 localGUIPos = UnityEngine.Vector3.zero;
		switch (rangeHelp)
		{
		case 0:
		{
			UnityEngine.Vector3 slotPos = ControlStorage.LocalGUIPosition(findInfoHelpObject);
			// A zero vector from a position lookup means the slot was not found, so no arrow is
			// shown.
			if (slotPos != UnityEngine.Vector3.zero)
			{
				localGUIPos = slotPos + new UnityEngine.Vector3(112f, 37f, 0f);
				idRunWindow = 0;
			}
			break;
		}
		case 1:
		{
			UnityEngine.Vector3 slotPos = ControlStorage.LocalGUIPosition(20);
			if (slotPos != UnityEngine.Vector3.zero)
			{
				localGUIPos = slotPos + new UnityEngine.Vector3(112f, 24f, 0f);
				idRunWindow = 0;
			}
			break;
		}
		case 3:
			// Car hints need an active vehicle; the arrow is pinned at x 320 and raised by 111
			// from the slot position.
			if (Car.enableVehicle)
			{
				localGUIPos = CommandCar.LocalGUIPosition(findInfoHelpObject - 130);
				if (localGUIPos != UnityEngine.Vector3.zero)
				{
					localGUIPos.x = 320f;
					localGUIPos.y += 111f;
					idRunWindow = 1;
				}
			}
			break;
		case 4:
		{
			UnityEngine.Vector3 slotPos = ControlShop.LocalGUIPosition(findInfoHelpObject - 160);
			if (slotPos != UnityEngine.Vector3.zero)
			{
				localGUIPos = slotPos + new UnityEngine.Vector3(35f, -147.6f, 0f);
				idRunWindow = 4;
			}
			break;
		}
		case 5:
			// offsetGUIPosCorrecting has two entries, so only values 230 and 231 index it.
			localGUIPos = this.offsetGUIPosCorrecting[findInfoHelpObject - 230];
			idRunWindow = 2;
			break;
		case 6:
		{
			ControlWindow.DisablePanel(4);
			UnityEngine.GameObject findObject = null;
			// The same object index selects the name in FindObjectGame and the offsets in
			// localPosCorrecting and worldPosCorrecting.
			int indexObject = findInfoHelpObject - 300;
			if (indexObject > -1 && indexObject < myGameIDs.FindObjectGame.Length && !string.IsNullOrEmpty(myGameIDs.FindObjectGame[indexObject]))
			{
				findObject = UnityEngine.GameObject.Find(myGameIDs.FindObjectGame[indexObject]);
			}
			if (findObject != null)
			{
				UnityEngine.Transform target = findObject.transform;
				UnityEngine.Transform arrow = target.FindChild("Arrow");
				// An existing "Arrow" child is reused so repeated taps do not stack arrows; the
				// camera pans to it either way.
				if (!arrow)
				{
					ArrowHelpsQuest arrowHelpsQuest = UnityEngine.Object.Instantiate(this.arrowWorldHelps) as ArrowHelpsQuest;
					arrowHelpsQuest.transform.parent = target;
					arrowHelpsQuest.StartInit(this.localPosCorrecting[indexObject], false, 15f);
					arrowHelpsQuest.name = "Arrow";
					DragCamera.ToTarget = arrowHelpsQuest.transform.position;
				}
				else
				{
					DragCamera.ToTarget = arrow.position;
				}
				UnityEngine.Vector3 getPosFirstIcon = this.myIconSystem.GetPosFirstIcon;
				// The trail starts 45 units in front of the camera under the first icon's screen
				// position and moves to the target plus its world offset in 0.5 seconds; without
				// an icon position no trail is made.
				if (getPosFirstIcon != UnityEngine.Vector3.zero && this.linkTreilFinding != null)
				{
					UnityEngine.Vector3 screenIcon = msCamera.ScreenPoint(getPosFirstIcon);
					UnityEngine.Vector3 position = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(screenIcon.x, screenIcon.y, 45f));
					UnityEngine.Transform trail = UnityEngine.Object.Instantiate(this.linkTreilFinding, position, UnityEngine.Quaternion.Euler(270f, 0f, 0f)) as UnityEngine.Transform;
					base.StartCoroutine(MovedObject.use.ToPoint(MoveType.Time, 0.5f, trail, target.position + this.worldPosCorrecting[indexObject]));
				}
			}
			break;
		}
		}
		// Window ids: 0 opens storage, 1 the car panel, 4 the shop; 2 opens nothing and shows an
		// arrow that is destroyed after 5 seconds unless one already exists.
		if (idRunWindow > -1)
		{
			ControlWindow.DisablePanel(4);
			bool showArrow = false;
			bool typeDestroy = true;
			bool controlFind = false;
			float delayDestroy = 0f;
			switch (idRunWindow)
			{
			case 0:
				ControlWindow.StartingShowStorage();
				showArrow = true;
				break;
			case 1:
				ControlWindow.StartingShowCommnadCar(Car.iconCurrentVehicle);
				showArrow = true;
				break;
			case 2:
				typeDestroy = false;
				showArrow = true;
				delayDestroy = 5f;
				controlFind = true;
				break;
			case 4:
				ControlWindow.ActivatedPanel(8);
				this.linkControlTouch.SetTabShop(1);
				showArrow = true;
				break;
			}
			if (controlFind)
			{
				// The existing-arrow check is done here, so false is passed to InstArrowGUI to
				// avoid checking again.
				showArrow = !this.linkParentForArrowHelps[idRunWindow].FindChild("Arrow");
			}
			if (showArrow)
			{
				this.InstArrowGUI(idRunWindow, localGUIPos, typeDestroy, delayDestroy, false);
			}
		}
	}
	
	/// <summary>
	/// With controlFind true, nothing is created when the chosen parent already has an "Arrow"
	/// child.
	/// </summary>
	public void InstArrowGUI(int idRunWindow, UnityEngine.Vector3 localGUIPos, bool typeDestroy, float delayDestroy, bool controlFind)
	{
		if (controlFind && this.linkParentForArrowHelps[idRunWindow].FindChild("Arrow"))
		{
			return;
		}
		ArrowHelpsQuest arrowHelpsQuest = UnityEngine.Object.Instantiate(this.linkArrowHelps) as ArrowHelpsQuest;
		arrowHelpsQuest.transform.parent = this.linkParentForArrowHelps[idRunWindow];
		arrowHelpsQuest.StartInit(localGUIPos, typeDestroy, delayDestroy);
		arrowHelpsQuest.name = "Arrow";
	}
	
	/// <summary>
	/// Run by SetInfo for each accepted, unfinished quest of the loaded location to reapply
	/// acceptance effects that the save does not hold. Orders are sized by the remaining balance;
	/// for example trainingBoomDinamite with target 4 and 1 done orders 3. In location 1 the
	/// quest's tutorial restarts after 0.5 seconds.
	/// </summary>
	private void LoadDataControlQuest(int numberQuest, int identifierQuest)
	{
		if (!System.Enum.IsDefined(typeof(IdentifierQuest), identifierQuest))
		{
			return;
		}
		IdentifierQuest idType = (IdentifierQuest)identifierQuest;
		if (Player.lastLocationInputGame == 1)
		{
			switch (idType)
			{
			case IdentifierQuest.crashHeliCopter:
				ControlWindow.StateGunPanel = true;
				break;
			case IdentifierQuest.openGoldMine:
				if (Player.GetCount(GameResources.PickHummer) < 1)
				{
					CommandCar.use.AddQuestResources(GameResources.PickHummer, 1, LangXML.Label(535), 500, 1);
				}
				break;
			case IdentifierQuest.findArtefact:
				ControlWindow.StateBaloonPanel = true;
				break;
			case IdentifierQuest.attacsCritEnemy:
				// Spawns as many enemies as the kills still needed.
				base.StartCoroutine(this.InstanceEnemyToShowPlace(this.Task_loc1[numberQuest].ListCondition[0].balanceAction));
				break;
			case IdentifierQuest.trainingBoomDinamite:
				CommandCar.use.AddQuestResources(GameResources.Dinamite, 1, LangXML.Label(536), 500, this.Task_loc1[numberQuest].ListCondition[0].balanceAction);
				break;
			}
			if (this.Task_loc1[numberQuest].ShowTraining > -1)
			{
				this.StartTraining(0.5f, this.Task_loc1[numberQuest].ShowTraining);
			}
		}
		else if (Player.lastLocationInputGame == 2)
		{
			switch (idType)
			{
			case IdentifierQuest.CarBuyBooks:
				CommandCar.use.AddQuestResources(GameResources.Books, 1, LangXML.Label(541), 250, this.Task_loc1[numberQuest].ListCondition[1].balanceAction);
				break;
			case IdentifierQuest.CarBuyClimbingGear:
				CommandCar.use.AddQuestResources(GameResources.ClimbingGear, 1, LangXML.Label(539), 500, 1);
				break;
			case IdentifierQuest.productPineTea:
				GUIProductionMini.Starting = 0;
				break;
			case IdentifierQuest.productRepairKey:
				GUIProductionMini.Starting = 1;
				break;
			case IdentifierQuest.minigameRepairRadio:
				ControlWindow.StateRadioGame = true;
				break;
			case IdentifierQuest.preFinishTwoLocation:
				Player.lastLocationGameFinish = 3;
				ControlWindow.StartingShowStore(17);
				break;
			}
		}
		else if (Player.lastLocationInputGame == 3)
		{
			switch (idType)
			{
			case IdentifierQuest.runFireWork:
				CommandCar.use.AddQuestResources(GameResources.SignalFireWork, 1, LangXML.Label(548), 300, this.Task_loc1[numberQuest].ListCondition[0].balanceAction);
				break;
			case IdentifierQuest.dinamiteLoc3:
				CommandCar.use.AddQuestResources(GameResources.Dinamite, 1, LangXML.Label(536), 500, this.Task_loc1[numberQuest].ListCondition[1].balanceAction);
				break;
			case IdentifierQuest.buyscientificEquipment:
				CommandCar.use.AddQuestResources(GameResources.Microscope, 1, LangXML.Label(533), 2200, this.Task_loc1[numberQuest].ListCondition[0].balanceAction);
				break;
			case IdentifierQuest.CarBuyVideoEquipment:
				CommandCar.use.AddQuestResources(GameResources.VideoEquipment, 1, LangXML.Label(549), 5000, 1);
				break;
			case IdentifierQuest.CarBuySeif:
				CommandCar.use.AddQuestResources(GameResources.Seif, 1, LangXML.Label(550), 9000, 1);
				break;
			case IdentifierQuest.productAnalizeBird:
				GUIProductionMini.Starting = 2;
				break;
			case IdentifierQuest.minigamePuzzleGame:
				ControlWindow.StatePuzzleGame = true;
				break;
			case IdentifierQuest.minigameObelisk:
				ControlWindow.StateObeliskGame = true;
				break;
			}
		}
		else if (Player.lastLocationInputGame == 4)
		{
			switch (idType)
			{
			case IdentifierQuest.productOpenGates:
				GUIProductionMini.Starting = 3;
				break;
			case IdentifierQuest.buyCraneEngine:
				CommandCar.use.AddQuestResources(GameResources.CraneEngine, 1, LangXML.Label(551), 55000, 1);
				break;
			case IdentifierQuest.buyGasGuns:
				CommandCar.use.AddQuestResources(GameResources.GasGuns, 1, LangXML.Label(552), 1100, 12);
				break;
			}
		}
	}
	
	/// <summary>
	/// Local offset of a world arrow for each FindObjectGame index; only the first 14 object
	/// indices have entries here and in worldPosCorrecting.
	/// </summary>
	private UnityEngine.Vector3[] localPosCorrecting = new UnityEngine.Vector3[]
	{
		new UnityEngine.Vector3(0.5f, 0.5f, 2f),
		new UnityEngine.Vector3(-1.7f, 1.6f, 1.7f),
		new UnityEngine.Vector3(1.3f, 1.3f, 1.2f),
		new UnityEngine.Vector3(-1.9f, 2f, 3.65f),
		new UnityEngine.Vector3(0.5f, 2.25f, 0f),
		new UnityEngine.Vector3(0.07f, 1.75f, -0.07f),
		new UnityEngine.Vector3(0f, 2f, 0f),
		new UnityEngine.Vector3(-1.95f, 0.67f, 1.95f),
		new UnityEngine.Vector3(2.1f, 3.347f, -2.1f),
		new UnityEngine.Vector3(-2.4f, 0.16f, 2.4f),
		new UnityEngine.Vector3(-2.7f, 0f, 2.7f),
		new UnityEngine.Vector3(-1.69f, 0f, 1.69f),
		new UnityEngine.Vector3(1.78f, -0.15f, 4.2f),
		new UnityEngine.Vector3(-1.95f, 0.67f, 1.95f)
	};
	/// <summary>
	/// Offset added to the target position where the hint trail ends.
	/// </summary>
	private UnityEngine.Vector3[] worldPosCorrecting = new UnityEngine.Vector3[]
	{
		new UnityEngine.Vector3(-3f, 0f, 0f),
		new UnityEngine.Vector3(-4f, 0f, 0f),
		new UnityEngine.Vector3(0f, 0f, 0f),
		new UnityEngine.Vector3(-5f, 0f, 0f),
		UnityEngine.Vector3.zero,
		UnityEngine.Vector3.zero,
		UnityEngine.Vector3.zero,
		UnityEngine.Vector3.zero,
		UnityEngine.Vector3.zero,
		UnityEngine.Vector3.zero,
		UnityEngine.Vector3.zero,
		UnityEngine.Vector3.zero,
		UnityEngine.Vector3.zero,
		UnityEngine.Vector3.zero
	};
	/// <summary>
	/// GUI arrow positions for hint values 230 and 231.
	/// </summary>
	private UnityEngine.Vector3[] offsetGUIPosCorrecting = new UnityEngine.Vector3[]
	{
		new UnityEngine.Vector3(-245f, 48f, -107f),
		new UnityEngine.Vector3(-75f, 48f, -107f)
	};
	
	/// <summary>
	/// Location 1 load for quest 0. If it was never started, story window 0 opens and its prefab is
	/// spawned unless an object tagged Quest_0 exists; if started but unfinished, the prefab is
	/// respawned and children are removed by the saved helper count. The balloon system is also
	/// rebuilt when the balloon quest is finished but GUIControlBaloon.SetBaloon is false.
	/// </summary>
	private void ControlFirstQuestInspectMans()
	{
		if (!this.GetState(StateTask.Start, 0))
		{
			ControlWindow.StartingShowStore(0);
			if (UnityEngine.GameObject.FindGameObjectWithTag("Quest_0") == null)
			{
				UnityEngine.GameObject taskPrefab = UnityEngine.Resources.Load("Active/TaskPrefabs/Task_0_Prefab") as UnityEngine.GameObject;
				if (taskPrefab)
				{
					UnityEngine.Object.Instantiate(taskPrefab);
				}
			}
		}
		else if (!this.GetState(StateTask.Finish, 0))
		{
			UnityEngine.GameObject taskPrefab = UnityEngine.Resources.Load("Active/TaskPrefabs/Task_0_Prefab") as UnityEngine.GameObject;
			if (taskPrefab)
			{
				UnityEngine.Transform task = (UnityEngine.Object.Instantiate(taskPrefab) as UnityEngine.GameObject).transform;
				Init.sumControlHelpsMan = PreviewLabs.PlayerPrefs.GetInt(SaveLoad.HelpsMan, 0);
				// For example a count of 3 destroys child "3"; a count of 6 keeps child 9 - 6 = 3
				// and destroys "2" and "4"; a count of 1 or less removes nothing.
				if (Init.sumControlHelpsMan > 1)
				{
					if (Init.sumControlHelpsMan < 5)
					{
						UnityEngine.Object.Destroy(task.FindChild(Init.sumControlHelpsMan.ToString()).gameObject);
					}
					else
					{
						int keepChild = 9 - Init.sumControlHelpsMan;
						for (int i = 2; i < 5; i++)
						{
							if (i != keepChild)
							{
								UnityEngine.Object.Destroy(task.FindChild(i.ToString()).gameObject);
							}
						}
					}
				}
			}
		}
		if (EditorJobs.idFinishQuest(IdentifierQuest.buyBaloon) && !GUIControlBaloon.SetBaloon)
		{
			UnityEngine.Object baloonSystem = UnityEngine.Resources.Load(myGameIDs.pathSystemBaloon);
			if (baloonSystem)
			{
				UnityEngine.Object.Instantiate(baloonSystem);
			}
		}
	}
	
	public void StartTraining(float delay, int indexTraining)
	{
		base.StartCoroutine(this.DelayStartTraining(delay, indexTraining));
	}
	
	private System.Collections.IEnumerator DelayStartTraining(float delay, int indexTraining)
	{
		yield return new UnityEngine.WaitForSeconds(delay);
		TrainingGamePlay.StartShow(indexTraining);
		yield break;
	}
	
	public static bool AddRepeatQuest(int _idQuest)
	{
		return EditorJobs.use._AddRepeatQuest(_idQuest);
	}
	
	/// <summary>
	/// Starts a repeatable quest by identifier when it is valid, not running, and fewer than
	/// RepeatQuest.MaxCountRunQuest repeatable quests are running. Unlike AddTaskToGame it plays no
	/// sound and opens no window; the return value says whether it started.
	/// </summary>
	private bool _AddRepeatQuest(int _idQuest)
	{
		int numberQuest = this.tableIdentifier[_idQuest].numberQuest;
		if (this.CorrectIndex(numberQuest) && !this.GetState(StateTask.Start, numberQuest) && EditorJobs.CountRepeatRunQuest < RepeatQuest.MaxCountRunQuest)
		{
			this.myIconSystem.AddTaskIcon(EditorJobs.idQuest + numberQuest, this.Task_loc1[numberQuest].GetNameTask, true);
			this.SetState(StateTask.Start, numberQuest, true);
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Three-slot registry of obelisk controllers filled by infoObelisk and used by activeObelisk.
	/// </summary>
	private static IdQuestControl[] arInfoObel = new IdQuestControl[3];

	/// <summary>
	/// Starts one quest: animated icon, Start flag, its window if it is a key task and no window is
	/// open, and a sound if enabled. Invalid or already-started positions are ignored, so duplicate
	/// calls are harmless; PreStartSetting runs only in the delayed overload.
	/// </summary>
	public void AddTaskToGame(int indexTaskAdd)
	{
		if (!this.CorrectIndex(indexTaskAdd) || this.GetState(StateTask.Start, indexTaskAdd))
		{
			return;
		}
		this.myIconSystem.AddTaskIcon(EditorJobs.idQuest + indexTaskAdd, this.Task_loc1[indexTaskAdd].GetNameTask, true);
		this.SetState(StateTask.Start, indexTaskAdd, true);
		if (!EditorJobs.showCurrentWindow && this.Task_loc1[indexTaskAdd].KeyTask)
		{
			this.ShowWindowTask(indexTaskAdd);
		}
		if (EditorJobs.SoundAddQuest)
		{
			SoundManager.PlayGUI = msTrack.QuestAdd;
		}
	}
	
	/// <summary>
	/// Also starts the countRun quests that follow indexTaskAdd in the array.
	/// </summary>
	public void AddTaskToGame(int indexTaskAdd, float delayStart, int countRun)
	{
		base.StartCoroutine(this.StartDelayTask(indexTaskAdd, delayStart, countRun));
	}
	
	/// <summary>
	/// For example index 40, delay 2 and countRun 3 start quest 40 after 2 seconds, then 41, 42 and
	/// 43 at 0.5-second steps. Each quest's counters are filled by PreStartSetting before the wait,
	/// so they are correct when it appears.
	/// </summary>
	private System.Collections.IEnumerator StartDelayTask(int indexTaskAdd, float delay, int countRunTask)
	{
		this.PreStartSetting(this.Task_loc1[indexTaskAdd].indexTask);
		yield return new UnityEngine.WaitForSeconds(delay);
		this.AddTaskToGame(indexTaskAdd);
		if (countRunTask > 0)
		{
			int i = indexTaskAdd + 1;
			while (i <= countRunTask + indexTaskAdd)
			{
				this.PreStartSetting(this.Task_loc1[i].indexTask);
				yield return new UnityEngine.WaitForSeconds(0.5f);
				this.AddTaskToGame(i);
				i++;
			}
		}
		yield break;
	}
	
	/// <summary>
	/// True only when the head and all its maxTaskForDominant followers are confirmed, for example
	/// head 40 with 3 needs 40 to 43. A head with no followers, or an invalid position, returns
	/// false, so RunNextTask then starts nothing after it.
	/// </summary>
	private bool CorrectDominanta(int indexDominanta)
	{
		if (this.CorrectIndex(indexDominanta))
		{
			int countFollowers = this.Task_loc1[indexDominanta].maxTaskForDominant;
			if (countFollowers > 0)
			{
				int lastFollower = countFollowers + indexDominanta;
				for (int i = indexDominanta; i <= lastFollower; i++)
				{
					if (!this.GetState(StateTask.confirmFinish, i))
					{
						return false;
					}
				}
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same fill as PreStartSetting, against condition 0 when the window opens, followed by a
	/// finish check.
	/// </summary>
	private void ConditionShopUpdateCorrect(int indexShowQuest, int shopIndex)
	{
		int balance = ControlShop.use.BalanceObject(shopIndex);
		int countFormalAction = this.Task_loc1[indexShowQuest].ListCondition[0].countFormalAction;
		if (balance < countFormalAction)
		{
			this.Task_loc1[indexShowQuest].ListCondition[0].countCurrentAction = countFormalAction - balance;
			this.FinishCorrectCurrentTask(indexShowQuest);
		}
	}
	
	/// <summary>
	/// Closes the current window, then, if none is open, shows the quest window for an unfinished
	/// quest (after the shop refresh) or the award window for a finished one. It records the
	/// position, sets the open flag and starts the tap delay AcceptFinishQuest waits for.
	/// </summary>
	public void ShowWindowTask(int indexShowTask)
	{
		ControlWindow.CloseCurrentWindow();
		if (!EditorJobs.showCurrentWindow && this.CorrectIndex(indexShowTask))
		{
			if (!this.GetState(StateTask.Finish, indexShowTask))
			{
				if (this.Task_loc1[indexShowTask].UpdateShopIndex > -1)
				{
					this.ConditionShopUpdateCorrect(indexShowTask, this.Task_loc1[indexShowTask].UpdateShopIndex);
				}
				this.LinkWindow.InitObject(this.Task_loc1[indexShowTask]);
				// The first time quest 0's window opens, other tutorials are blocked and tutorial
				// 9 follows after one second.
				if (this.countInputQuest_0 == 0 && indexShowTask == 0)
				{
					this.countInputQuest_0++;
					TrainingGamePlay.showBlocked = true;
					this.StartTraining(1f, 9);
				}
			}
			else
			{
				this.LinkFinish.InitObject(this.Task_loc1[indexShowTask].ListFinishAwards, this.Task_loc1[indexShowTask].strTitle, this.Task_loc1[indexShowTask].strFinishDescription, this.Task_loc1[indexShowTask].QuestRepeat);
				ControlTouch.myWindow = TypeWindowCurrent.ActiveAction;
			}
			this.LastShowWindowTask = indexShowTask;
			EditorJobs.showCurrentWindow = true;
			this.lastTap = UnityEngine.Time.realtimeSinceStartup + this.DelayShowTaskWindow;
		}
	}
	
	/// <summary>
	/// Starts a quest named by identifier from a story event. Either choice of lastTask, the
	/// previous quest when it is Following or else 0, sends RunNextTask down its direct branch, so
	/// the quest and its followers start unless the chosen quest is a Repeat quest.
	/// </summary>
	public void FromStoryRunQuest(int idQuest)
	{
		int numberQuest = (idQuest < this.tableIdentifier.Length) ? this.tableIdentifier[idQuest].numberQuest : -1;
		if (numberQuest > -1)
		{
			this.RunNextTask((numberQuest > 0 && this.Task_loc1[numberQuest - 1].myRunTask == EditorJobs.typeRunCurrentTask.Following) ? (numberQuest - 1) : 0, numberQuest);
		}
	}
	
	/// <summary>
	/// Called after a confirmation. A Repeat quest starts nothing; a Following quest, or position
	/// 0, starts nextIndexTask with its followers after its delay. A Dominanta or Recessiv quest
	/// waits until its whole group is confirmed, a Recessiv one finding its head through
	/// indexDominant; a FirstTask quest at any other position starts nothing.
	/// </summary>
	public void RunNextTask(int lastTask, int nextIndexTask)
	{
		if (this.Task_loc1[lastTask].QuestRepeat)
		{
			return;
		}
		if ((lastTask > 0 && this.Task_loc1[lastTask].myRunTask == EditorJobs.typeRunCurrentTask.Following) || lastTask == 0)
		{
			this.AddTaskToGame(nextIndexTask, this.Task_loc1[nextIndexTask].timeDelayStart, this.Task_loc1[nextIndexTask].maxTaskForDominant);
		}
		else
		{
			EditorJobs.typeRunCurrentTask myRunTask = this.Task_loc1[lastTask].myRunTask;
			bool isDominanta = (myRunTask == EditorJobs.typeRunCurrentTask.Dominanta);
			bool isRecessiv = (myRunTask == EditorJobs.typeRunCurrentTask.Recessiv);
			if (isDominanta || isRecessiv)
			{
				int indexDominanta = isDominanta ? lastTask : this.Task_loc1[lastTask].indexDominant;
				if (this.CorrectDominanta(indexDominanta))
				{
					// For example, head 40 with maxTaskForDominant = 3 covers quests 40 to 43, so
					// the next quest started is 44. There is no CorrectIndex check on nextTask.
					int nextTask = indexDominanta + this.Task_loc1[indexDominanta].maxTaskForDominant + 1;
					this.AddTaskToGame(nextTask, this.Task_loc1[nextTask].timeDelayStart, this.Task_loc1[nextTask].maxTaskForDominant);
				}
			}
		}
	}

	private bool CorrectIndex(int currentIndex)
	{
		return currentIndex > -1 && currentIndex < this.CountAllTask;
	}
	
	/// <summary>
	/// A null collider is ignored.
	/// </summary>
	public static void AddToControlEnable(IdentifierQuest id, UnityEngine.Collider AddCollider)
	{
		if (AddCollider != null)
		{
			EditorJobs.use.AddComponentStruct((int)id, AddCollider);
		}
	}
	
	public static void AddToControlEnable(int id, UnityEngine.Collider AddCollider)
	{
		if (AddCollider != null)
		{
			EditorJobs.use.AddComponentStruct(id, AddCollider);
		}
	}
	
	/// <summary>
	/// Adds the collider to the first group for this quest, or creates a group when none exists.
	/// Groups already enabled carry QuestControl -1, so a later registration creates a fresh group.
	/// </summary>
	public void AddComponentStruct(int Identifier, UnityEngine.Collider AddCollider)
	{
		int numberQuest = this.tableIdentifier[Identifier].numberQuest;
		int countStruct = this.myInvidualActive.Length;
		bool found = false;
		for (int i = 0; i < countStruct; i++)
		{
			if (!found && numberQuest == this.myInvidualActive[i].QuestControl)
			{
				found = true;
				this.myInvidualActive[i].AddColToStruct = AddCollider;
			}
		}
		if (!found)
		{
			int newIndex = (this.myInvidualActive != null) ? this.myInvidualActive.Length : 0;
			System.Array.Resize(ref this.myInvidualActive, newIndex + 1);
			this.myInvidualActive[newIndex] = new EditorJobs.StructActiveComponent(numberQuest, this.Task_loc1[numberQuest].nameTask, AddCollider);
		}
	}
	
	/// <summary>
	/// Asks the matrix for up to currentInstant free positions and spawns one enemy on each at
	/// 0.75-second intervals.
	/// </summary>
	private System.Collections.IEnumerator InstanceEnemyToShowPlace(int currentInstant)
	{
		UnityEngine.Vector3[] findPos = _MatrixCell.ArrayPositionFreeCellMatrix(currentInstant);
		for (int i = 0; i < findPos.Length; i++)
		{
			yield return new UnityEngine.WaitForSeconds(0.75f);
			StaticMethods.CreateEnemy(findPos[i], myGameIDs.FindObjectGame[4]);
		}
		yield break;
	}
	
	/// <summary>
	/// Builds the save for the current location's slice, collapsing runs of identical one-letter
	/// tokens; counter tokens are never merged. For example f, f, s, "3#1#", n, n gives
	/// "-2f,s,3#1#,-2n,". The string always ends with a comma, which SetInfo relies on by dropping
	/// the last split piece.
	/// </summary>
	public string GetSave
	{
		get
		{
			string result = string.Empty;
			string lastToken = string.Empty;
			string token = string.Empty;
			string runMark = "-";
			int countRun = 1;
			if (this.Task_loc1 != null)
			{
				this.AdditionalFixSaveQuest();
				int indexLocation = Player.lastLocationInputGame - 1;
				int endIndex = this.indexLastQuest[indexLocation] + 1;
				// The slice starts after the previous location's last quest only when
				// indexLocation > 1, so locations 1 and 2 both start at index 0. SetInfo uses the
				// same formula, and the two must stay in step or the indices will shift on load.
				int startIndex = (indexLocation > 1) ? (this.indexLastQuest[indexLocation - 1] + 1) : 0;
				for (int i = startIndex; i < endIndex; i++)
				{
					token = this.Task_loc1[i].InfoSaveQuest;
					if (i > startIndex)
					{
						if (lastToken.Equals(token) && token.Length == 1)
						{
							countRun++;
						}
						else
						{
							if (countRun > 1)
							{
								// For example, countRun = 3 with lastToken = "n" emits "-3n,".
								// ToCountQuest reads the digits between the "-" and the final
								// character.
								result = result + runMark + countRun + lastToken + EditorJobs.saveSplit;
							}
							else
							{
								result = result + lastToken + EditorJobs.saveSplit;
							}
							countRun = 1;
							lastToken = token;
						}
					}
					else
					{
						lastToken = token;
					}
				}
				if (countRun > 1)
				{
					result = result + runMark + countRun + lastToken + EditorJobs.saveSplit;
				}
				else
				{
					result = result + lastToken + EditorJobs.saveSplit;
				}
			}
			return result;
		}
	}
	/// <summary>
	/// numberLocation is zero-based here: 1 clears every quest from position 60 to the end,
	/// including repeatable ones. Only flags are cleared, not counters.
	/// </summary>
	public void ResetAllStateQuest(int numberLocation)
	{
		for (int i = this.indexLastQuest[numberLocation] + 1; i < this.CountAllTask; i++)
		{
			this.Task_loc1[i].SetStateQuest = false;
		}
	}
	
	/// <summary>
	/// numberLocation is one-based here: 2 marks positions 0 to 59 fully confirmed.
	/// </summary>
	public void FixAllStateQuest(int numberLocation)
	{
		int endIndex = this.indexLastQuest[numberLocation - 1] + 1;
		for (int i = 0; i < endIndex; i++)
		{
			this.Task_loc1[i].SetStateQuest = true;
		}
	}
	
	/// <summary>
	/// ResetQuest skips quests that were never started.
	/// </summary>
	public void ResetStateQuest()
	{
		for (int i = 0; i < this.CountAllTask; i++)
		{
			this.Task_loc1[i].ResetQuest();
		}
	}
	
	/// <summary>
	/// Reads decimal digits from index 1 up to, but not including, lastSymbol. This skips the
	/// leading "-".
	/// </summary>
	private int ToCountQuest(string value, int lastSymbol)
	{
		int count = 0;
		for (int i = 1; i < lastSymbol; i++)
		{
			count = 10 * count + (value[i] - '0');
		}
		return count;
	}
	
	/// <summary>
	/// Applies a run marker to positions from startIndex up to but not including count, which is an
	/// end index. 'f' marks them confirmed and records the last one, 'r' finished with still icons,
	/// 's' started with animated icons; any other marker does nothing.
	/// </summary>
	private void SetStateIntervalQuest(char mark, int startIndex, int count)
	{
		switch (mark)
		{
		case 'f':
		{
			for (int i = startIndex; i < count; i++)
			{
				this.Task_loc1[i].SetStateQuest = true;
				this.lastFinishQuestFromSave = i;
			}
			return;
		}
		case 'r':
		{
			for (int j = startIndex; j < count; j++)
			{
				this.Task_loc1[j].SetFinish = true;
				this.myIconSystem.AddTaskIcon(EditorJobs.idQuest + j, this.Task_loc1[j].GetNameTask, false);
			}
			this.startOneQuestFromSave = true;
			return;
		}
		case 's':
		{
			for (int k = startIndex; k < count; k++)
			{
				this.Task_loc1[k].GetStart = true;
				this.myIconSystem.AddTaskIcon(EditorJobs.idQuest + k, this.Task_loc1[k].GetNameTask, true);
			}
			this.startOneQuestFromSave = true;
			return;
		}
		}
	}
	
	/// <summary>
	/// Restores quest state from a GetSave string. It walks the tokens in order and advances
	/// indexQuest by exactly one quest per token, so an expanded "-N" run must add N-1 on top of the
	/// loop's own increment.
	/// </summary>
	public string SetInfo
	{
		set
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			// Splitting keeps the empty piece after the trailing comma, which countTokens leaves
			// out.
			string[] tokens = value.Split(',');
			if (this.Task_loc1 == null || tokens == null)
			{
				return;
			}
			int indexLocation = Player.lastLocationInputGame - 1;
			int endIndex = this.indexLastQuest[indexLocation] + 1;
			int startIndex = (indexLocation > 1) ? (this.indexLastQuest[indexLocation - 1] + 1) : 0;
			int countTokens = tokens.Length - 1;
			int indexQuest = startIndex;
			// For locations 3 and 4 every earlier quest is marked confirmed without being read
			// from the save.
			if (indexLocation > 1)
			{
				for (int i = 0; i < startIndex; i++)
				{
					this.Task_loc1[i].SetStateQuest = true;
				}
			}
			for (int j = 0; j < countTokens; j++)
			{
				// A quest accepted with no conditions saves an empty token; it reads as accepted.
				char mark = (tokens[j].Length > 0) ? tokens[j][0] : char.MinValue;
				bool isAccepted = false;
				bool isStarted = false;
				bool animate = false;
				switch (mark)
				{
				case '-':
				{
					int lastSymbol = tokens[j].Length - 1;
					// For example, "-12n" gives lastSymbol = 3, ToCountQuest reads "12", and the
					// run marker is "n". Digits are taken as value[i] - '0', so any non-digit
					// character would produce a wrong count rather than an error.
					int count = this.ToCountQuest(tokens[j], lastSymbol);
					this.SetStateIntervalQuest(tokens[j][lastSymbol], indexQuest, indexQuest + count);
					// The count - 1 is added here because indexQuest++ at the bottom of the loop
					// supplies the last step of the run.
					indexQuest += count - 1;
					break;
				}
				case 'f':
					this.Task_loc1[indexQuest].SetStateQuest = true;
					this.lastFinishQuestFromSave = indexQuest;
					break;
				case 'r':
					this.Task_loc1[indexQuest].SetFinish = true;
					isStarted = true;
					break;
				case 's':
					isStarted = true;
					animate = true;
					break;
				case 'n':
					break;
				default:
					isStarted = true;
					isAccepted = true;
					break;
				}
				if (isStarted)
				{
					this.Task_loc1[indexQuest].GetStart = true;
					this.myIconSystem.AddTaskIcon(EditorJobs.idQuest + indexQuest, this.Task_loc1[indexQuest].GetNameTask, animate);
					this.startOneQuestFromSave = true;
					if (isAccepted)
					{
						this.Task_loc1[indexQuest].AcceptQuest = true;
						// For example "3#1#" splits into "3", "1" and an empty last piece, so
						// conditions 0 and 1 get 3 and 1; the setter still caps each at its
						// target.
						string[] counts = tokens[j].Split('#');
						if (counts != null)
						{
							int countConditions = counts.Length - 1;
							for (int k = 0; k < countConditions; k++)
							{
								this.Task_loc1[indexQuest].ListCondition[k].countCurrentAction = myTools.IntParseControl(counts[k]);
							}
						}
					}
				}
				indexQuest++;
			}
			// When nothing was started from the save, the quest after the last confirmed one is
			// started unless it is a FirstTask. It is also skipped when it opens a newly unlocked
			// location not yet entered; for example with lastLocationGameFinish 3, quest 60 is not
			// started here.
			if (!this.startOneQuestFromSave && this.lastFinishQuestFromSave > -1 && this.Task_loc1[this.lastFinishQuestFromSave + 1].myRunTask != EditorJobs.typeRunCurrentTask.FirstTask)
			{
				int nextQuest = this.lastFinishQuestFromSave + 1;
				if (this.CorrectIndex(nextQuest))
				{
					bool firstOfNewLocation = !Player.InputLastLocation && Player.lastLocationGameFinish > 1 && nextQuest == this.indexLastQuest[Player.lastLocationGameFinish - 2] + 1;
					if (!firstOfNewLocation && !this.Task_loc1[nextQuest].GetStart)
					{
						this.AddTaskToGame(nextQuest, 0.25f, this.Task_loc1[nextQuest].maxTaskForDominant);
					}
				}
			}
			// Quest 0 of location 1 is handled by ControlFirstQuestInspectMans, so the loop below
			// starts at 1.
			if (indexLocation == 0)
			{
				this.ControlFirstQuestInspectMans();
				startIndex = 1;
				if (this.Task_loc1[0].Done)
				{
					this.myIconSystem.StateIconShow(EditorJobs.idQuest + 0, "Done", true);
				}
			}
			// Reapplies acceptance effects for quests still in progress and shows the Done icon
			// for finished, unconfirmed ones.
			for (int l = startIndex; l < endIndex; l++)
			{
				if (this.Task_loc1[l].CorrectAccept)
				{
					int indexTask = this.Task_loc1[l].indexTask;
					this.LoadDataControlQuest(l, indexTask);
				}
				else if (this.Task_loc1[l].Done)
				{
					this.myIconSystem.StateIconShow(EditorJobs.idQuest + l, "Done", true);
				}
			}
		}
	}
	
	/// <summary>
	/// One token per repeatable quest, in order; unstarted and confirmed quests become empty
	/// tokens. The result is empty when no repeatable quest is started or when all tokens are
	/// empty; for example "", "s", "" and "1#" give ",s,,1#,".
	/// </summary>
	public string GetSaveRepeatQuest
	{
		get
		{
			string result = string.Empty;
			string token = string.Empty;
			bool hasState = false;
			if (this.Task_loc1 != null)
			{
				int startIndexRepeatTask = myGameIDs.startIndexRepeatTask;
				int endIndex = myGameIDs.countRepeatQuest + myGameIDs.startIndexRepeatTask;
				if (this._atLeastOneStartingQuest(myGameIDs.startIndexRepeatTask, myGameIDs.countRepeatQuest - 1))
				{
					for (int i = startIndexRepeatTask; i < endIndex; i++)
					{
						token = this.Task_loc1[i].InfoSaveQuest;
						if (!token.Equals(EditorJobs.idS) && !token.Equals(EditorJobs.idCF))
						{
							hasState = true;
						}
						else
						{
							token = string.Empty;
						}
						result = result + token + EditorJobs.saveSplit;
					}
				}
			}
			return hasState ? result : string.Empty;
		}
	}
	
	/// <summary>
	/// Token i maps to quest startIndexRepeatTask + i and empty tokens are skipped. "r" marks
	/// finished with a Done icon, "s" started with an animated icon, and anything else accepted
	/// with its counters; "n" and "f" never appear because GetSaveRepeatQuest writes them as empty.
	/// </summary>
	public string SetSaveRepeatQuest
	{
		set
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			string[] tokens = value.Split(',');
			if (this.Task_loc1 == null || tokens == null)
			{
				return;
			}
			int startIndex = myGameIDs.startIndexRepeatTask;
			int countTokens = tokens.Length - 1;
			int indexQuest = 0;
			string token = string.Empty;
			bool isAccepted = false;
			bool animate = false;
			bool isFinished = false;
			for (int i = 0; i < countTokens; i++)
			{
				token = tokens[i];
				if (!string.IsNullOrEmpty(token))
				{
					indexQuest = i + startIndex;
					isAccepted = false;
					animate = false;
					isFinished = false;
					if (token == EditorJobs.idF)
					{
						this.Task_loc1[indexQuest].SetFinish = true;
						isFinished = true;
					}
					else if (token == EditorJobs.idAc)
					{
						this.Task_loc1[indexQuest].GetStart = true;
						animate = true;
					}
					else
					{
						this.Task_loc1[indexQuest].GetStart = true;
						this.Task_loc1[indexQuest].AcceptQuest = true;
						isAccepted = true;
					}
					this.myIconSystem.AddTaskIcon(EditorJobs.idQuest + indexQuest, this.Task_loc1[indexQuest].GetNameTask, animate);
					if (isAccepted)
					{
						string[] counts = token.Split('#');
						if (counts != null)
						{
							int countConditions = counts.Length - 1;
							for (int j = 0; j < countConditions; j++)
							{
								this.Task_loc1[indexQuest].ListCondition[j].countCurrentAction = myTools.IntParseControl(counts[j]);
							}
						}
					}
					if (isFinished)
					{
						this.myIconSystem.StateIconShow(EditorJobs.idQuest + indexQuest, "Done", true);
					}
				}
			}
		}
	}
	
	public void UpIconSystem()
	{
		if (this.myIconSystem != null)
		{
			this.myIconSystem.UpPanelIcon();
		}
	}
	
	public void DownIconSystem()
	{
		if (this.myIconSystem != null)
		{
			this.myIconSystem.DownPanelIcon();
		}
	}
	
	public void DestroyIconTask(int IndexTask)
	{
		this.myIconSystem.DeleteTaskIcon(EditorJobs.idQuest + IndexTask);
	}
	
	/// <summary>
	/// Spawns up to 7 enemies through the same coroutine as quest attacks.
	/// </summary>
	public void InitCrit()
	{
		base.StartCoroutine(this.InstanceEnemyToShowPlace(7));
	}
	
	/// <summary>
	/// Registers an obelisk and returns its slot, 0 to 2. The fourth call starts a fresh three-slot
	/// array and returns 0 again, dropping the earlier entries; for example four calls return 0, 1,
	/// 2, 0.
	/// </summary>
	public static int infoObelisk(IdQuestControl Value)
	{
		if (EditorJobs.curIndexObl == EditorJobs.arInfoObel.Length)
		{
			EditorJobs.curIndexObl = 0;
			EditorJobs.arInfoObel = new IdQuestControl[3];
		}
		EditorJobs.arInfoObel[EditorJobs.curIndexObl] = Value;
		EditorJobs.curIndexObl++;
		return EditorJobs.curIndexObl - 1;
	}
	
	/// <summary>
	/// Only slots registered in the current array are activated; other values are ignored.
	/// </summary>
	private int activeObelisk
	{
		set
		{
			if (value > -1 && value < EditorJobs.curIndexObl)
			{
				EditorJobs.arInfoObel[value].Active();
			}
		}
	}
	
	/// <summary>
	/// Editor menu shortcut that jumps to the final minigame state in location 4 when no evil
	/// helicopter instance exists: it spawns the two effects, marks the quest for identifier 121
	/// confirmed and opens story window 29.
	/// </summary>
	[UnityEngine.ContextMenu("Запустить симуляцию последней миниигры")]
	public void lastSimultaeMiniGame()
	{
		if (Player.currentLocation != 4 || UnityEngine.GameObject.Find("Helicopter_Evil(Clone)"))
		{
			return;
		}
		(UnityEngine.Object.Instantiate(Init.GetEffects(26)) as UnityEngine.Transform).position = new UnityEngine.Vector3(1002.6f, 0f, 708.7f);
		this.Task_loc1[this.tableIdentifier[121].numberQuest].SetStateQuest = true;
		ControlWindow.StartingShowStore(29);
		(UnityEngine.Object.Instantiate(Init.GetEffects(27)) as UnityEngine.Transform).FindChild("Baloon").position = new UnityEngine.Vector3(992.96f, 2.5f, 684.33f);
	}

	/// <summary>
	/// Registers the singleton; a second instance logs a message and then replaces the first. It
	/// caches the quest count and sets myGameIDs.countRepeatQuest to the number of quests from
	/// startIndexRepeatTask to the end.
	/// </summary>
	void Start()
	{
		if (EditorJobs.use)
		{
			UnityEngine.Debug.Log("Не может быть несколько компонентов с EditorJobs.Надо проверить уникальность объекта");
		}
		EditorJobs.use = this;
		this.CountAllTask = this.Task_loc1.Length;
		myGameIDs.countRepeatQuest = this.CountAllTask - myGameIDs.startIndexRepeatTask;
		this.CorrectDataTaskInfo = (this.LinkWindow != null && this.LinkFinish != null && this.myIconSystem != null && this.Task_loc1 != null);
		if (!this.CorrectDataTaskInfo)
		{
			UnityEngine.Debug.LogError("Проблема с инициализируемыми данными");
		}
	}
	
	/// <summary>
	/// Clears all icons and sets the open-window index to 0, the first quest's position, rather
	/// than -1.
	/// </summary>
	public static void ClearPanelIcon()
	{
		EditorJobs.use.myIconSystem.ClearPanel();
		EditorJobs.use.LastShowWindowTask = 0;
	}
	
	/// <summary>
	/// Starts the quest at this position, with its followers, without a delay.
	/// </summary>
	public static int RunQuest
	{
		set
		{
			EditorJobs.use._RunQuest(value);
		}
	}
	
	private void _RunQuest(int numer)
	{
		if (this.CorrectIndex(numer) && !this.GetState(StateTask.Start, numer))
		{
			this.AddTaskToGame(numer, 0f, (this.Task_loc1[numer].maxTaskForDominant > 0) ? this.Task_loc1[numer].maxTaskForDominant : 0);
		}
	}

	/// <summary>
	/// One quest. Its four flags are meant to advance in order: started, accepted, finished, finish
	/// confirmed.
	/// </summary>
	[System.Serializable]
	public class myTasksGame
	{
		public string nameTask;
		public int indexTask;
		/// <summary>
		/// For a group head, the number of consecutive followers; it is also used as the follower
		/// count when the quest is started.
		/// </summary>
		[UnityEngine.HideInInspector]
		public int maxTaskForDominant;
		public bool GetStart;
		public bool AcceptQuest;
		public bool AcceptFinish;
		public bool GetFinish;
		public bool InfoMine;
		/// <summary>
		/// For a Recessiv quest, the position of its group head.
		/// </summary>
		[UnityEngine.HideInInspector]
		public int indexDominant = -1;
		
		/// <summary>
		/// Decides what RunNextTask does after this quest is confirmed.
		/// </summary>
		public EditorJobs.typeRunCurrentTask myRunTask = EditorJobs.typeRunCurrentTask.Following;
		[UnityEngine.HideInInspector]
		public float timeDelayStart;
		/// <summary>
		/// Number of ListCondition entries used by finish checks, saving and resets; entries past
		/// it are ignored, and it must not exceed ListCondition.Length.
		/// </summary>
		[UnityEngine.HideInInspector]
		public int countCondition;
		public int indXMLDescp;
		public int indXMLTitle;
		public int indXMLFinishMessage;
		public string DescriptionTask;
		[UnityEngine.SerializeField]
		private string nameIconTask;
		public string TitleTask;
		
		/// <summary>
		/// Story window opened on confirmation instead of starting the next quest; -1 means none.
		/// </summary>
		[UnityEngine.HideInInspector]
		public int NextIndexStore = -1;
		/// <summary>
		/// Tutorial index started on acceptance and on load; -1 means none.
		/// </summary>
		[UnityEngine.HideInInspector]
		public int ShowTraining = -1;
		public string FinishMessage = string.Empty;
		public bool TrueMessageFinish;
		public bool KeyTask;
		public bool standartFinMes;
		/// <summary>
		/// Shop item used to fill condition 0 when the window opens; -1 turns this off.
		/// </summary>
		public int UpdateShopIndex = -1;
		public EditorJobs.myTaskCondition[] ListCondition;
		public RequiredDescription[] ListFinishAwards;
		public int CountFinishAwards;
		
		public bool QuestRepeat
		{
			get
			{
				return this.myRunTask == EditorJobs.typeRunCurrentTask.Repeat;
			}
		}
		
		public void FixRepeatQuest()
		{
			if (!this.QuestRepeat)
			{
				return;
			}
			for (int i = 0; i < this.countCondition; i++)
			{
				this.ListCondition[i].countCurrentAction = 0;
			}
			this.SetStateQuest = false;
		}
		
		/// <summary>
		/// True for a quest with no conditions.
		/// </summary>
		public bool CorrectFinish
		{
			get
			{
				for (int i = 0; i < this.countCondition; i++)
				{
					if (!this.ListCondition[i].GetCorrect)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Finished but not yet confirmed, that is, awards not collected.
		/// </summary>
		public bool Done
		{
			get
			{
				return this.GetFinish && !this.AcceptFinish;
			}
		}
		
		/// <summary>
		/// Leaves AcceptFinish unchanged, so a finished quest can still be confirmed later.
		/// </summary>
		public bool SetFinish
		{
			set
			{
				this.GetStart = value;
				this.AcceptQuest = value;
				this.GetFinish = value;
			}
		}
		
		public bool SetAccept
		{
			set
			{
				this.GetStart = value;
				this.AcceptQuest = value;
			}
		}
		
		public void ResetQuest()
		{
			if (!this.GetStart)
			{
				return;
			}
			this.SetStateQuest = false;
			for (int i = 0; i < this.countCondition; i++)
			{
				this.ListCondition[i].countCurrentAction = 0;
			}
		}
		
		/// <summary>
		/// Writes all four flags, so true means fully confirmed and false means never started.
		/// </summary>
		public bool SetStateQuest
		{
			set
			{
				this.GetStart = value;
				this.AcceptQuest = value;
				this.AcceptFinish = value;
				this.GetFinish = value;
			}
		}
		
		public bool CorrectAccept
		{
			get
			{
				return this.AcceptQuest && !this.GetFinish;
			}
		}
		
		public bool CurrentInfoMine
		{
			get
			{
				return this.InfoMine && this.GetStart && !this.GetFinish;
			}
		}
		
		/// <summary>
		/// Checks run in priority order, so confirmation overrides every other flag. An accepted
		/// quest saves its counters, for example "3#1#" for 3 and 1, or an empty string with no
		/// conditions; since these start with digits, SetInfo treats any unknown first character as
		/// accepted.
		/// </summary>
		public string InfoSaveQuest
		{
			get
			{
				string counts = string.Empty;
				if (this.AcceptFinish)
				{
					return EditorJobs.idCF;
				}
				if (!this.GetStart)
				{
					return EditorJobs.idS;
				}
				if (this.GetFinish)
				{
					return EditorJobs.idF;
				}
				if (!this.AcceptQuest)
				{
					return EditorJobs.idAc;
				}
				for (int i = 0; i < this.countCondition; i++)
				{
					counts = counts + this.ListCondition[i].countCurrentAction + EditorJobs.splitCond;
				}
				return counts;
			}
		}
		
		public string strTitle
		{
			get
			{
				return LangXML.Label(this.indXMLTitle);
			}
		}
		
		public string strDescription
		{
			get
			{
				return LangXML.Label(this.indXMLDescp);
			}
		}
		
		public string strFinishDescription
		{
			get
			{
				return LangXML.Label(this.indXMLFinishMessage);
			}
		}
		
		public string GetNameTask
		{
			get
			{
				return this.nameIconTask;
			}
		}
		
	}
	
	/// <summary>
	/// Serialized table row; the constructor builds Ids as the identifier plus "_Identifier", for
	/// example "22_Identifier".
	/// </summary>
	[System.Serializable]
	private class MappingIdentifierQuest
	{
		public MappingIdentifierQuest(int number, int identifier, string title)
		{
			this.numberQuest = number;
			this.currentIdentifier = identifier;
			this.Ids = identifier.ToString() + "_Identifier";
			this.TitleQuest = title;
		}
		
		public int numberQuest;
		[UnityEngine.HideInInspector]
		public int currentIdentifier;
		[UnityEngine.HideInInspector]
		public string Ids = string.Empty;
		public string TitleQuest = string.Empty;
	}
	
	/// <summary>
	/// Run modes read by RunNextTask, by SetInfo for FirstTask, and by QuestRepeat for Repeat.
	/// </summary>
	public enum typeRunCurrentTask
	{
		Recessiv,
		Following,
		Dominanta,
		FirstTask,
		Repeat
	}
	
	/// <summary>
	/// Event kinds matched together with the condition name in CorrectInstantiateObject.
	/// </summary>
	public enum typeCondition
	{
		None,
		CounterObject,
		InstanceObject,
		InputButton,
		CounterResources,
		PerformAction
	}
	public enum typeFinishAwards
	{
		None,
		Experience,
		Money,
		Resources,
		Other
	}
	/// <summary>
	/// Colliders held disabled until their quest is accepted, registered by position in Task_loc1.
	/// </summary>
	[System.Serializable]
	public class StructActiveComponent
	{
		public StructActiveComponent(int indexTaskCorrect, string nameTask, UnityEngine.Collider addToSystem)
		{
			this.nameStruct = nameTask;
			this.IndexTask = indexTaskCorrect;
			this.AddColToStruct = addToSystem;
		}
		public int QuestControl
		{
			get
			{
				return this.IndexTask;
			}
			set
			{
				this.IndexTask = value;
			}
		}
		/// <summary>
		/// Sets enabled on each non-null collider. Enabling also detaches the group (QuestControl
		/// becomes -1) and appends " Starting" to its name, so it cannot match a quest again.
		/// </summary>
		public void StateChange(bool flagState)
		{
			for (int i = 0; this.myActive != null && i < this.myActive.Length; i++)
			{
				if (this.myActive[i])
				{
					this.myActive[i].enabled = flagState;
				}
			}
			if (flagState)
			{
				this.Clear();
			}
		}
		private void Clear()
		{
			this.myActive = null;
			this.Count = 0;
			this.IndexTask = -1;
			this.nameStruct += " Starting";
		}
		/// <summary>
		/// Appends one collider by growing the array by one; Count mirrors the new length.
		/// </summary>
		public UnityEngine.Collider AddColToStruct
		{
			set
			{
				int newIndex = (this.myActive != null) ? this.myActive.Length : 0;
				this.Count = newIndex + 1;
				System.Array.Resize(ref this.myActive, this.Count);
				this.myActive[newIndex] = value;
			}
		}
		[UnityEngine.SerializeField]
		private string nameStruct;
		[UnityEngine.SerializeField]
		private UnityEngine.Collider[] myActive;
		[UnityEngine.SerializeField]
		private int IndexTask;
		private int Count = 0;
	}
}
