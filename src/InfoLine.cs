using UnityEngine;

/// <summary>
/// One object of a layout group: the cell it stands on, all parsed values (the cell first, then the
/// sub info), SubInfo when there is more than the cell, NoCorrectInfo for an empty entry.
/// </summary>
public struct InfoLine {
	public int? indexToPos;
	public int?[] info;
	public bool SubInfo;
	public bool NoCorrectInfo;
}
