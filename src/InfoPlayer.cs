/// <summary>
/// The profile's record. Its fields are Player's statics, joined by ',' (never '/', which splits
/// the save record): Money, Food, Gold, Level, Practice, HousingSpace, CountManGame,
/// CountAllAction, then the count of each GameResources value in enum order.
/// </summary>
public class InfoPlayer {
	
	/// <summary>
	/// The profile played last, kept in the start info.
	/// </summary>
	public string lastname = string.Empty;
	
	public string GetSave {
		get {
			return Player.Money + "," + Player.Food + "," + Player.Gold + "," + Player.Level + "," +
				Player.Practice + "," + Player.HousingSpace + "," + Player.CountManGame + "," +
				Player.CountAllAction + "," + Player.CountsText;
		}
	}
	
	/// <summary>
	/// Sets every field from the record; a field the record lacks becomes 0, so an empty record
	/// gives a fresh profile.
	/// </summary>
	public string SetData {
		set {
			string[] fields = value.Split(',');
			
			Player.Money = Field(fields, 0);
			Player.Food = Field(fields, 1);
			Player.Gold = Field(fields, 2);
			Player.Level = Field(fields, 3);
			Player.Practice = Field(fields, 4);
			Player.HousingSpace = Field(fields, 5);
			Player.CountManGame = Field(fields, 6);
			Player.CountAllAction = Field(fields, 7);
			Player.CountsText = (fields.Length > 8) ? string.Join(",", fields, 8, fields.Length - 8) : string.Empty;
		}
	}
	
	static int Field(string[] fields, int i) {
		return (i < fields.Length) ? myTools.IntParseControl(fields[i]) : 0;
	}
}
