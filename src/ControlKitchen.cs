using UnityEngine;

public class ControlKitchen : MonoBehaviour {
	
	public static ControlKitchen use;
	
	/// <summary>
	/// The island's kitchen building.
	/// </summary>
	public static GameObject KitchenObject = null;
	
	//Состояние каждого рецепта (0 - закрыт, 1 - открыт), стартовые значения задаются в сцене
	[SerializeField]
	private int[] stateRecipes;
	
	void Start() {
		use = this;
	}
	
	/// <summary>
	/// The recipes' states joined by ','.
	/// </summary>
	public string GetStateKitchen {
		get {
			return myTools.JoinCounts(stateRecipes);
		}
	}
	
	public string SetStateRecipe {
		set {
			myTools.ReadCounts(value, stateRecipes);
		}
	}
}
