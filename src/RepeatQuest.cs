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
			
			Player.awPioneer = Field(fields, 0);
			Player.awRescuer = Field(fields, 1);
			Player.awHealer = Field(fields, 2);
			Player.awWinner = Field(fields, 3);
			Player.awTraveler = Field(fields, 4);
			countFinishQuest = Field(fields, 5);
		}
	}
	
	public static void ClearData() {
		SetAdditionalDataPlayer = string.Empty;
	}
	
	static int Field(string[] fields, int i) {
		return (i < fields.Length) ? myTools.IntParseControl(fields[i]) : 0;
	}
}
