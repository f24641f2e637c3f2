/// <summary>
/// The player's resources. SaleEffectsControl.SaleAction casts an index to this enum and sales
/// use the names, so the order is fixed.
/// </summary>
public enum GameResources {
	Broat,
	Meat,
	Powder,
	Potato,
	Spices,
	Fish,
	Mushrooms,
	DriedFood,
	Dinamite,
	PickHummer,
	WaveDetector,
	SignalLights,
	CampFire,
	ClimbingGear,
	Books,
	SignalFireWork,
	Microscope,
	VideoEquipment,
	Seif,
	CraneEngine,
	GasGuns,
	BoxStorage
}
