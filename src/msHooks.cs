using UnityEngine;

public static class msHooks {
	
	/// <summary>
	/// Releases the keyboard hook. No system here sets one, so only the flag is cleared.
	/// </summary>
	public static void Unhook() {
		Control.isSetHooks = false;
	}
}
