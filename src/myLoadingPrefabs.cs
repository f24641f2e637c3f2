using UnityEngine;

/// <summary>
/// One block of a layout: the objects of type IndexType (an index into ControlLevel.tagsBuilds),
/// one entry per sub-type.
/// </summary>
public class myLoadingPrefabs {
	public int IndexType;
	public InfoInstanceObject[] infoSubType;
}
