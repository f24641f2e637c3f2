public static class RepeatQuest {
	
	/// <summary>
	/// How many repeat quests may run at once.
	/// </summary>
	public static int MaxCountRunQuest = 3;
	
	// Repeat quests done; Player.CorrectRequiredQuest counts them.
	public static int countFinishQuest = 0;
	
	/// <summary>
	/// The award states (Pioneer, Rescuer, Healer, Winner, Traveler) and the count of repeat quests
	/// done, joined by ','.
	/// </summary>
	public static string AdditionalDataPlayer {
		get {
			return Player.awPioneer + "," + Player.awRescuer + "," + Player.awHealer + "," +
				Player.awWinner + "," + Player.awTraveler + "," + countFinishQuest;
		}
	}
	
	/// <summary>
	/// A missing field reads as 0, so empty text forgets them all.
	/// </summary>
	public static string SetAdditionalDataPlayer {
		set {
			string[] fields = value.Split(',');
			
			Player.awPioneer = myTools.IntParseControl(fields, 0);
			Player.awRescuer = myTools.IntParseControl(fields, 1);
			Player.awHealer = myTools.IntParseControl(fields, 2);
			Player.awWinner = myTools.IntParseControl(fields, 3);
			Player.awTraveler = myTools.IntParseControl(fields, 4);
			countFinishQuest = myTools.IntParseControl(fields, 5);
		}
	}
	
	public static void ClearData() {
		SetAdditionalDataPlayer = string.Empty;
	}
	
}
