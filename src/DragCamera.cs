using UnityEngine;

public static class DragCamera {
	
	/// <summary>
	/// While set, the camera is not moved (no dragging, ToTarget does nothing).
	/// </summary>
	public static bool Stopped = false;
	
	//Положение камеры относительно точки, на которую она смотрит
	public static Vector3 offsetTarget = new Vector3(0, 25, -25);
	
	public static Vector3 ToTarget {
		set {
			if(!Stopped) {Camera.main.transform.position = value + offsetTarget;}
		}
	}
}
