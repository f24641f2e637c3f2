using UnityEngine;

/// <summary>
/// A tent: once placed it is built, counts in ControlLevel's list, and gives bonusMoney every
/// bonusTime seconds of game time, collected by a click.
/// </summary>
public class myTent : Fabric {
	
	public int currentLevelUpgrade = 0;
	
	//Бонус палатки и время его накопления (сек.)
	public int bonusMoney = 10;
	public float bonusTime = 60;
	
	[HideInInspector]
	public bool FinishAction = false;
	
	float timeBonusReady;
	
	public override void InitStartSettings(int cell) {
		base.InitStartSettings(cell);
		FinishAction = true;
		timeBonusReady = Time.time + bonusTime;
		ControlLevel.ToList = this;
	}
	
	/// <summary>
	/// Adds the bonus to the player's money when it is ready, starts the next one, and says whether
	/// it did.
	/// </summary>
	public bool GetBonusClick {
		get {
			if(Time.time < timeBonusReady) {return false;}
			Player.Money += bonusMoney;
			timeBonusReady = Time.time + bonusTime;
			return true;
		}
	}
}
