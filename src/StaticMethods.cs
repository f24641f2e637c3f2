using UnityEngine;

public static class StaticMethods {
	
	//Эффекты, включенные для всех рабочих (новые рабочие получают их тоже)
	static bool speedOn = false, fishSoupOn = false;
	
	/// <summary>
	/// A new worker from Init's prefab at the position; it counts in the island's workers and in
	/// Player.CountManGame.
	/// </summary>
	public static ScrMan AddMan(Vector3 position) {
		ScrMan man = Object.Instantiate(Init.use.prefabMan, position, Quaternion.identity) as ScrMan;
		man.efSpeed = speedOn;
		man.efFishSoup = fishSoupOn;
		StaticValues.lstScrMans.Add(man);
		Player.CountManGame++;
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
		speedOn = on;
		for(int i = 0; i < StaticValues.lstScrMans.Count; i++) {
			StaticValues.lstScrMans[i].efSpeed = on;
		}
	}
	
	public static void EfFishSoup(bool on) {
		fishSoupOn = on;
		for(int i = 0; i < StaticValues.lstScrMans.Count; i++) {
			StaticValues.lstScrMans[i].efFishSoup = on;
		}
	}
}
