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
			
			Player.Money = myTools.IntParseControl(fields, 0);
			Player.Food = myTools.IntParseControl(fields, 1);
			Player.Gold = myTools.IntParseControl(fields, 2);
			Player.Level = myTools.IntParseControl(fields, 3);
			Player.Practice = myTools.IntParseControl(fields, 4);
			Player.HousingSpace = myTools.IntParseControl(fields, 5);
			Player.CountManGame = myTools.IntParseControl(fields, 6);
			Player.CountAllAction = myTools.IntParseControl(fields, 7);
			Player.CountsText = (fields.Length > 8) ? string.Join(",", fields, 8, fields.Length - 8) : string.Empty;
		}
	}
	
}
