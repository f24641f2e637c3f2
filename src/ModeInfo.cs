/// <summary>
/// Passed to SaveLoad.Data to choose between saving and loading.
/// </summary>
public enum ModeInfo {
	Save,
	Load
}
