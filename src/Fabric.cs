using UnityEngine;

/// <summary>
/// A building placed on a cell of the island's grid. PodType is its prefab's index in its type's
/// list, which is also the ":n," group it is saved under.
/// </summary>
public class Fabric : MonoBehaviour {
	
	public int PodType = 0;
	
	[HideInInspector]
	public int indexCell = -1;
	
	//Дополнительные значения, записанные после клетки: "клетка<a-b>"
	int?[] subInfo = null;
	
	public Transform getRend {
		get { return GetComponentInChildren<MeshFilter>().transform; }
	}
	
	public virtual void InitStartSettings(int cell) {
		indexCell = cell;
		transform.position = _MatrixCell.mC[cell].posCell;
		_MatrixCell.mC[cell].Free = false;
	}
	
	/// <summary>
	/// Places the building on the line's cell and keeps the values after it.
	/// </summary>
	public void InitStartSubInfo(InfoLine line) {
		subInfo = new int?[line.info.Length - 1];
		System.Array.Copy(line.info, 1, subInfo, 0, subInfo.Length);
		InitStartSettings(line.indexToPos.Value);
	}
	
	/// <summary>
	/// The cell, and the sub info as "cell<a-b>" when there is any.
	/// </summary>
	public string RetSaveInfo() {
		string info = indexCell.ToString();
		if(subInfo != null && subInfo.Length > 0) {
			info += ControlLevel.lW;
			for(int i = 0; i < subInfo.Length; i++) {
				info += (i > 0 ? ControlLevel.tW : string.Empty) + subInfo[i].ToString();
			}
			info += ControlLevel.rW;
		}
		return info;
	}
	
	public void SendChangeMesh(int indexMesh) {
		getRend.GetComponent<MeshFilter>().mesh = Init.GetMesh(indexMesh);
	}
}
