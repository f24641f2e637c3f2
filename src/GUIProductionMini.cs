using UnityEngine;

/// <summary>
/// The small production panel that production quests open on their product.
/// </summary>
public class GUIProductionMini : MonoBehaviour {
	
	public static GUIProductionMini use;
	
	[SerializeField]
	private GameObject panel;
	
	[SerializeField]
	private UISprite iconProduct;
	
	[SerializeField]
	private UILabel titleProduct;
	
	// Products 0 to 3: sprite names and titles.
	[SerializeField]
	private string[] productIcons = new string[] { "PineTea", "RepairKey", "AnalizeBird", "OpenGates" };
	
	[SerializeField]
	private string[] productTitles = new string[] { "Сосновый чай", "Ремонтный ключ", "Анализ птицы", "Открыть ворота" };
	
	public static int Starting {
		set {
			use._Starting = value;
		}
	}
	
	int _Starting {
		set {
			iconProduct.spriteName = productIcons[value];
			titleProduct.text = productTitles[value];
			panel.SetActiveRecursively(true);
		}
	}
	
	void Start() {
		use = this;
	}
}
