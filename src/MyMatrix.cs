using UnityEngine;

public static class MyMatrix {
	
	/// <summary>
	/// The posMan of a free cell: the first free one from a random cell on, Vector3.zero when the
	/// grid is full.
	/// </summary>
	public static Vector3 GetFreePosition() {
		int count = _MatrixCell.mC.Length;
		int start = Random.Range(0, count);
		for(int i = 0; i < count; i++) {
			StructureMatrix cell = _MatrixCell.mC[(start + i) % count];
			if(cell.Free) {return cell.posMan;}
		}
		return Vector3.zero;
	}
	
	/// <summary>
	/// On island 4 the open gates no longer block their cell.
	/// </summary>
	public static void OpenDoorLoc4() {
		GameObject gates = GameObject.Find("Gates");
		if(gates) {
			Fabric fabric = gates.GetComponent<Fabric>();
			if(fabric) {_MatrixCell.mC[fabric.indexCell].Free = true;}
		}
	}
}
