public static class LoadScene {
	
	/// <summary>
	/// When set, ControlLevel wipes every profile's island files at start-up.
	/// </summary>
	public static bool ClearData = false;
}
