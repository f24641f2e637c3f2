using UnityEngine;

public static class StaticMethods {
	
	/// <summary>
	/// A new worker from Init's prefab at the position; Player.CountManGame becomes the number of
	/// the island's workers.
	/// </summary>
	public static ScrMan AddMan(Vector3 position) {
		ScrMan man = Object.Instantiate(Init.use.prefabMan, position, Quaternion.identity) as ScrMan;
		StaticValues.lstScrMans.Add(man);
		Player.CountManGame = StaticValues.lstScrMans.Count;
		return man;
	}
	
	public static void CreateEnemy(Vector3 position, string nameEnemy) {
		ScrEnemy enemy = Object.Instantiate(Init.use.prefabEnemy, position, Quaternion.identity) as ScrEnemy;
		enemy.gameObject.name = nameEnemy;
		StaticValues.lstEnemies.Add(enemy);
	}
	
	public static void ClearLocation() {
		for(int i = 0; i < StaticValues.lstScrMans.Count; i++) {
			if(StaticValues.lstScrMans[i]) {Object.Destroy(StaticValues.lstScrMans[i].gameObject);}
		}
		StaticValues.lstScrMans.Clear();
		for(int i = 0; i < StaticValues.lstEnemies.Count; i++) {
			if(StaticValues.lstEnemies[i]) {Object.Destroy(StaticValues.lstEnemies[i].gameObject);}
		}
		StaticValues.lstEnemies.Clear();
	}
	
	public static void EfSpeed(bool on) {
		for(int i = 0; i < StaticValues.lstScrMans.Count; i++) {
			StaticValues.lstScrMans[i].efSpeed = on;
		}
	}
	
	public static void EfFishSoup(bool on) {
		for(int i = 0; i < StaticValues.lstScrMans.Count; i++) {
			StaticValues.lstScrMans[i].efFishSoup = on;
		}
	}
}
