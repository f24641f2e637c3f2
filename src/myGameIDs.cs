public static class myGameIDs {
	
	/// <summary>
	/// Index in Task_loc1 of the first repeat quest, the one after the last island's last quest
	/// (110). Every quest from here to the end of Task_loc1 is a repeat quest.
	/// </summary>
	public const int startIndexRepeatTask = 111;
	
	// Set by EditorJobs.Start: Task_loc1.Length - startIndexRepeatTask.
	public static int countRepeatQuest = 0;
	
	/// <summary>
	/// Names of the scene objects that quests and hint arrows look for. The hint code 300 + i finds
	/// entry i, so the order matches EditorJobs.localPosCorrecting. Entry 4 is the name enemies get,
	/// entry 6 the object that shows the rescue quest's icon.
	/// </summary>
	public static readonly string[] FindObjectGame = new string[14] {
		"Task_0_Prefab(Clone)",
		"HelpsMan(Clone)",
		"MineLoc3",
		"Hovel",
		"Enemy",
		"Helicopter_Evil(Clone)",
		"RescueMan",
		"Gates",
		"Prison",
		"",
		"",
		"",
		"",
		""
	};
	
	// Resources path of the balloon system prefab (GUIControlBaloon).
	public const string pathSystemBaloon = "Active/TaskPrefabs/SystemBaloon";
	
	// The PerformAction condition that buying the balloon completes.
	public const string indBuyBaloon = "BuyBaloon";
}
