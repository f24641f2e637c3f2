using UnityEngine;

/// <summary>
/// An icon per award: earned ones fully shown, the others dimmed.
/// </summary>
public class AwardsPanel : MonoBehaviour {
	
	[SerializeField]
	private UISprite iconPioneer;
	
	[SerializeField]
	private UISprite iconRescuer;
	
	[SerializeField]
	private UISprite iconHealer;
	
	[SerializeField]
	private UISprite iconWinner;
	
	[SerializeField]
	private UISprite iconTraveler;
	
	const float alphaLocked = 0.3f;
	
	/// <summary>
	/// allIcons sets every icon from the award states; otherwise only the earned ones are lit,
	/// since within a game awards are only ever gained.
	/// </summary>
	public void UpdateStateAwards(bool allIcons) {
		SetIcon(iconPioneer, Player.awPioneer, allIcons);
		SetIcon(iconRescuer, Player.awRescuer, allIcons);
		SetIcon(iconHealer, Player.awHealer, allIcons);
		SetIcon(iconWinner, Player.awWinner, allIcons);
		SetIcon(iconTraveler, Player.awTraveler, allIcons);
	}
	
	public void ResetPanel() {
		iconPioneer.alpha = alphaLocked;
		iconRescuer.alpha = alphaLocked;
		iconHealer.alpha = alphaLocked;
		iconWinner.alpha = alphaLocked;
		iconTraveler.alpha = alphaLocked;
	}
	
	void SetIcon(UISprite icon, int state, bool allIcons) {
		if(state > 0)
			icon.alpha = 1f;
		else if(allIcons)
			icon.alpha = alphaLocked;
	}
}
