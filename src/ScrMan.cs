using UnityEngine;

/// <summary>
/// A worker. bAutoControl: it works on its own, and ControlLevel.GetMan hands such a worker out
/// once no starting worker is left. efSpeed and efFishSoup: the tea speed and fish soup effects are on for it.
/// </summary>
public class ScrMan : MonoBehaviour {
	
	public bool bAutoControl = false;
	
	[HideInInspector]
	public bool efSpeed = false, efFishSoup = false;
}
