using UnityEngine;

public class ControlKitchen : MonoBehaviour {
	
	public static ControlKitchen use;
	
	/// <summary>
	/// The island's kitchen building, null until one registers (and again once it is destroyed).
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
			return string.Join(",", stateRecipes);
		}
	}
	
	public string SetStateRecipe {
		set {
			string[] states = value.Split(',');
			
			for(int i = 0; i < stateRecipes.Length && i < states.Length; i++)
				stateRecipes[i] = myTools.IntParseControl(states[i]);
		}
	}
}
