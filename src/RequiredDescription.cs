/// <summary>
/// One award or cost of a quest or action: its kind, the resource for the Resources kind, and
/// the count.
/// </summary>
[System.Serializable]
public class RequiredDescription {
	
	public EditorJobs.typeFinishAwards typeAward;
	public GameResources resource;
	public int count;
	
	// The icon's sprite name: the resource's name for Resources, else the kind's name.
	public string nameIcon {
		get {
			return (typeAward == EditorJobs.typeFinishAwards.Resources) ? resource.ToString() : typeAward.ToString();
		}
	}
}
