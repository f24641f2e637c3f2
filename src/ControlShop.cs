using UnityEngine;

/// <summary>
/// The shop's item limits and the counts bought. Item i may still be bought
/// limitObjects[i] + its island correction - its count bought times.
/// </summary>
public class ControlShop : MonoBehaviour {
	
	public static ControlShop use;
	
	//Максимальное кол-во каждого предмета магазина
	[SerializeField]
	private int[] limitObjects;
	
	//Ячейки предметов в окне магазина
	[SerializeField]
	private Transform[] slotObjects;
	
	int[] countBuy;
	int[] correctLimit;
	
	void Start() {
		use = this;
		countBuy = new int[limitObjects.Length];
		correctLimit = new int[limitObjects.Length];
	}
	
	public int BalanceObject(int index) {
		int balance = limitObjects[index] + correctLimit[index] - countBuy[index];
		return (balance > 0) ? balance : 0;
	}
	
	public void SetCountBuy(int index, int count) {
		countBuy[index] = count;
	}
	
	public int ClearCountBuy {
		set {
			for(int i = 0; i < countBuy.Length; i++)
				countBuy[i] = value;
		}
	}
	
	public int ClearCorrect {
		set {
			for(int i = 0; i < correctLimit.Length; i++)
				correctLimit[i] = value;
		}
	}
	
	/// <summary>
	/// The counts bought joined by ','.
	/// </summary>
	public string GetCurrentSell {
		get {
			return myTools.JoinCounts(countBuy);
		}
	}
	
	public string SetCurrentSell {
		set {
			myTools.ReadCounts(value, countBuy);
		}
	}
	
	/// <summary>
	/// Item index's slot in the shop window, Vector3.zero when there is none.
	/// </summary>
	public static Vector3 LocalGUIPosition(int index) {
		if(index > -1 && index < use.slotObjects.Length && use.slotObjects[index] != null)
			return use.slotObjects[index].localPosition;
		
		return Vector3.zero;
	}
}
