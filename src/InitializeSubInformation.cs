/// <summary>
/// What SubInformation.StartEnablePanel shows for an action: its title, costs and awards.
/// </summary>
public class InitializeSubInformation {
	
	public string strName;
	public RequiredDescription[] CostsInfo;
	public RequiredDescription[] AwardsInfo;
	
	// The request has something to show: at least one cost.
	public bool Correct {
		get {
			return CostsInfo != null && CostsInfo.Length > 0;
		}
	}
}
