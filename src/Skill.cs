public static class Skill {
	
	// Practice that one skill point costs.
	const int practicePoint = 1000;
	
	static int pointsSkill = 0;
	static float _strategist = 1f;
	
	/// <summary>
	/// The factor on the time between sales; 1 while the skill is not learned.
	/// </summary>
	public static float strategist {
		get {
			return _strategist;
		}
	}
	
	public static void UpdateInfoSkill() {
		pointsSkill = Player.Practice / practicePoint;
	}
	
	public static void ClearInfo() {
		_strategist = 1f;
		pointsSkill = 0;
	}
}
