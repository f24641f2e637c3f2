using UnityEngine;
using System.Collections;

/// <summary>
/// The evil helicopter of island 4. The evil-attack quest sets the two flags: stateMyShooting when
/// it starts (the helicopter opens fire), startAttacsBaloon when it is accepted (the helicopter
/// flies at the balloon, once the balloon is on the island).
/// </summary>
public class CopterEvil : MonoBehaviour {
	
	public static bool stateMyShooting = false;
	public static bool startAttacsBaloon = false;
	
	// The fire of the helicopter's guns, shown while stateMyShooting.
	[SerializeField]
	private GameObject shootingEffect;
	
	public float timeFlyToBaloon = 5f;
	
	void Start() {
		StartCoroutine(Attacs());
	}
	
	IEnumerator Attacs() {
		bool attacsBaloon = false;
		
		while(true) {
			if(shootingEffect.active != stateMyShooting)
				shootingEffect.SetActiveRecursively(stateMyShooting);
			
			if(startAttacsBaloon && !attacsBaloon) {
				GameObject baloon = GameObject.Find("Baloon");
				
				if(baloon) {
					attacsBaloon = true;
					yield return StartCoroutine(MovedObject.use.TranslationSafe(transform, baloon.transform.position, timeFlyToBaloon, MoveType.Time));
				}
			}
			
			yield return null;
		}
	}
}
