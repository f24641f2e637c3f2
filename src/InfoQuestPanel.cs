/// <summary>
/// One line of the mine's info panel: a quest condition whose nameFormal is an eNamesPanel name,
/// with its target and current count.
/// </summary>
public class InfoQuestPanel {
	
	public enum eNamesPanel {
		Gold
	}
	
	public eNamesPanel namePanel;
	public int countFormal;
	public int countCurrent;
	
	public InfoQuestPanel(eNamesPanel namePanel, int countFormal, int countCurrent) {
		this.namePanel = namePanel;
		this.countFormal = countFormal;
		this.countCurrent = countCurrent;
	}
}
