using UnityEngine;

public class Init : MonoBehaviour {
	
	public static Init use;
	
	[SerializeField]
	private Transform[] Effects;
	
	[SerializeField]
	private Mesh[] Meshes;
	
	//Высота земли, на которой стоят клетки
	[SerializeField]
	private float heightGround = 0;
	
	public ScrMan prefabMan;
	
	public ScrEnemy prefabEnemy;
	
	public static bool BuildStorage = false;
	
	public static int countHelpMan = 0, currentMeshCar = 0, sumControlHelpsMan = 0;
	
	void Start() {
		use = this;
	}
	
	public static float Height {
		get { return use.heightGround; }
	}
	
	public static Transform GetEffects(int index) {
		return use.Effects[index];
	}
	
	public static Mesh GetMesh(int index) {
		return use.Meshes[index];
	}
	
	/// <summary>
	/// Forgets what was counted on the island being left (index is its number - 1): its helpers and
	/// its storage.
	/// </summary>
	public static void InfoDataClear(int index) {
		countHelpMan = 0;
		BuildStorage = false;
	}
}
