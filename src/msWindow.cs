using UnityEngine;

public static class msWindow {
	
	/// <summary>
	/// The game window is minimised.
	/// </summary>
	public static bool isMinimazedGame = false;
}
