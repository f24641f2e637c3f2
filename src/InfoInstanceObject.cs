using UnityEngine;

/// <summary>
/// One ":n," group of a layout block: subType is the prefab index (null when the group is empty),
/// info one line per object.
/// </summary>
public struct InfoInstanceObject {
	public int? subType;
	public InfoLine[] info;
}
