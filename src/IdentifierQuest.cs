/// <summary>
/// Quest identifiers: each value is a quest's indexTask, the index of its row in
/// EditorJobs.tableIdentifier. Identifiers that the code handles by raw number (52, 63, 68, 69, 70,
/// 72, 74, 85, 86, 93, 95, 96, 99, 104, 112, 119, 121, 122) are not members.
/// </summary>
public enum IdentifierQuest {
	// Location 1
	inspectMansWounded = 0,
	inspectOneManWounded = 1,
	instalKitchen = 3,
	instalMangalLoc1 = 5,
	replenishmentFood = 7,
	instalWaveDetectorCrash = 9,
	instalSignalLight = 11,
	crashHeliCopter = 13,
	repairGoldPlant = 16,
	findArtefact = 18,
	buyBaloon = 20,
	openGoldMine = 22,
	getFoodLoc3 = 25,
	attacsCritEnemy = 28,
	trainingBoomDinamite = 35,
	lastQuestBoomDinamite = 41,
	
	// Location 2
	instalBuild2Location = 43,
	clearIceRock = 45,
	instalLightFire = 47,
	buyJeep = 49,
	productPineTea = 51,
	CarBuyClimbingGear = 54,
	productRepairKey = 56,
	CarBuyBooks = 58,
	minigameRepairRadio = 61,
	preFinishTwoLocation = 66,
	
	// Location 3
	firstQuestLoc3 = 71,
	instalMangalLoc3 = 73,
	killEnemyLoc3 = 75,
	runFireWork = 76,
	buildTentLoc3 = 77,
	buyscientificEquipment = 78,
	CarBuyVideoEquipment = 79,
	therapyShaman = 80,
	dinamiteLoc3 = 81,
	productAnalizeBird = 83,
	CarBuySeif = 84,
	minigamePuzzleGame = 88,
	minigameObelisk = 91,
	
	// Location 4
	productOpenGates = 100,
	buyCraneEngine = 102,
	buildMicro = 106,
	buyBaloonLoc4 = 108,
	buyGasGuns = 110,
	buyAirplane = 113,
	evilAttacs = 120
}
