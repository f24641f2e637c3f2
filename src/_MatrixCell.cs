using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The island's grid: 100 by 100 cells, cell i at column i % 100 and row i / 100, its x and z the
/// centre of the cell, counted from origin.
/// </summary>
public class _MatrixCell : MonoBehaviour {
	
	static _MatrixCell use;
	
	public static StructureMatrix[] mC;
	
	public const int countSide = 100;
	
	//Угол сетки (минимальные x и z) и размер клетки
	public Vector3 origin = new Vector3(940, 0, 650);
	public float sizeCell = 1;
	
	public void StartInit() {
		use = this;
	}
	
	/// <summary>
	/// Builds island n's grid with every cell free; its objects take their cells as they are placed.
	/// </summary>
	public static int SetLocationData {
		set {
			mC = new StructureMatrix[countSide * countSide];
			for(int i = 0; i < mC.Length; i++) {
				Vector3 pos = new Vector3(use.origin.x + (i % countSide + 0.5f) * use.sizeCell, 0,
					use.origin.z + (i / countSide + 0.5f) * use.sizeCell);
				mC[i] = new StructureMatrix(pos, true);
			}
		}
	}
	
	/// <summary>
	/// The posCell of count different free cells picked at random; fewer when fewer are free.
	/// </summary>
	public static Vector3[] ArrayPositionFreeCellMatrix(int count) {
		List<int> freeCells = new List<int>();
		for(int i = 0; i < mC.Length; i++) {
			if(mC[i].Free) {freeCells.Add(i);}
		}
		int total = (count < freeCells.Count) ? count : freeCells.Count;
		Vector3[] result = new Vector3[total];
		for(int i = 0; i < total; i++) {
			int pick = Random.Range(0, freeCells.Count);
			result[i] = mC[freeCells[pick]].posCell;
			freeCells.RemoveAt(pick);
		}
		return result;
	}
}
