using UnityEngine;
using System.Collections;

public class PanelResourcGUI : MonoBehaviour {
	
	public static PanelResourcGUI use;
	
	//Количество спасенных людей на панели ресурсов
	[SerializeField]
	private UILabel labelInfoman;
	
	//Эффект завершения задания
	[SerializeField]
	private GameObject effectTaskFinish;
	
	public float timeEffectTaskFinish = 2f;
	
	void Start() {
		use = this;
	}
	
	public static int ClearShowInfoman {
		set {
			use.labelInfoman.text = value.ToString();
		}
	}
	
	/// <summary>
	/// A second call while the effect is shown restarts its time.
	/// </summary>
	public static void StartEffectTaskFinish() {
		use.StopCoroutine("EffectTaskFinish");
		use.StartCoroutine("EffectTaskFinish");
	}
	
	IEnumerator EffectTaskFinish() {
		effectTaskFinish.SetActiveRecursively(true);
		yield return new WaitForSeconds(timeEffectTaskFinish);
		effectTaskFinish.SetActiveRecursively(false);
	}
	
}
