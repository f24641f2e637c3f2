/*
 * Serializable grid cell holding a position on the x-z plane and a Free flag.
 */
using UnityEngine;

[System.Serializable]
public class StructureMatrix {
	
	public float x, z;
	
	public Vector3 posMan {
		get {
			// Subtracts half a cell before rounding, so x = 3.7 gives 3 and x = 4.2 gives 4.
			Vector3 result = new Vector3(Mathf.Round(x - 0.5f), 0, Mathf.Round(z - 0.5f));
			return result;
		}
	}
	
	public Vector3 posCell {
		get {
			Vector3 result = new Vector3(x, Init.Height, z);
			return result;
		}
	}
	
	public bool Free;
	
	public StructureMatrix(Vector3 pos, bool flag) {
		x = pos.x;
		z = pos.z;
		Free = flag;
	}
	
	public void Active(bool flag) {
	}
	
	public void Active(bool flag, int mat) {
	}
}
