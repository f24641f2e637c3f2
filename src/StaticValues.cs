using UnityEngine;
using System.Collections.Generic;

public static class StaticValues {
	
	//Рабочие и враги текущего острова
	public static List<ScrMan> lstScrMans = new List<ScrMan>();
	public static List<ScrEnemy> lstEnemies = new List<ScrEnemy>();
}
