using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The car's buy list of quest items. Quests put offers on it, and the hint arrows point at an
/// offer's slot in the car window.
/// </summary>
public class CommandCar : MonoBehaviour {
	
	public static CommandCar use;
	
	[System.Serializable]
	public class QuestOffer {
		public GameResources resource;
		// Units the player gets for one purchase.
		public int amount;
		public string title;
		public int price;
		// How many purchases the offer still allows.
		public int count;
	}
	
	// The slots of the car window, one a listed offer, in list order.
	[SerializeField]
	private Transform[] slots;
	
	[HideInInspector]
	public List<QuestOffer> questOffers = new List<QuestOffer>();
	
	void Start() {
		use = this;
	}
	
	/// <summary>
	/// The same resource again updates its offer in place instead of adding a second one.
	/// </summary>
	public void AddQuestResources(GameResources res, int amount, string title, int price, int count) {
		QuestOffer offer = questOffers.Find(o => o.resource == res);
		
		if(offer == null) {
			offer = new QuestOffer();
			offer.resource = res;
			questOffers.Add(offer);
		}
		
		offer.amount = amount;
		offer.title = title;
		offer.price = price;
		offer.count = count;
	}
	
	public static Vector3 LocalGUIPosition(int slot) {
		if(slot > -1 && slot < use.questOffers.Count && slot < use.slots.Length && use.slots[slot] != null)
			return use.slots[slot].localPosition;
		
		return Vector3.zero;
	}
}
