using UnityEngine;
using System.Collections;

public class MessageControl : MonoBehaviour {
	
	public static MessageControl use;
	
	[SerializeField]
	private UILabel labelMessage;
	
	void Start() {
		use = this;
	}
	
	/// <summary>
	/// A new message replaces the one on screen and restarts the timer.
	/// </summary>
	public static void Show(string text, float seconds) {
		use.StopAllCoroutines();
		use.labelMessage.text = text;
		use.labelMessage.gameObject.SetActiveRecursively(true);
		use.StartCoroutine(use.HideMessage(seconds));
	}
	
	IEnumerator HideMessage(float seconds) {
		yield return new WaitForSeconds(seconds);
		labelMessage.gameObject.SetActiveRecursively(false);
	}
	
}
