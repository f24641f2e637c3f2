using UnityEngine;

public static class msWindow {
	
	/// <summary>
	/// The game window is minimised; the host sets it.
	/// </summary>
	public static bool isMinimazedGame = false;
}
