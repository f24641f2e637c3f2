public static class Car {
	
	public static bool enableVehicle = false;
	public static bool Moved = false;
	public static bool UpdateShopAfterOpen = false;
	
	/// <summary>
	/// The icon the car window opens on follows the vehicle's mesh (Init.currentMeshCar).
	/// </summary>
	public static string iconCurrentVehicle {
		get {
			return "Car_" + Init.currentMeshCar;
		}
	}
}
