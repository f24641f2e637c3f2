using UnityEngine;

/// <summary>
/// The evil helicopter of island 4. The evil-attack quest sets the two flags: stateMyShooting when
/// it starts, startAttacsBaloon when it is accepted.
/// </summary>
public class CopterEvil : MonoBehaviour {
	
	public static bool stateMyShooting = false;
	public static bool startAttacsBaloon = false;
}
