/// <summary>
/// Indexes into SoundManager.enumListTrack. GameAmbient (-1) means the island's own ambient, and
/// for PlayMusik the random game playlist.
/// </summary>
public enum msTrack {
	GameAmbient = -1,
	MapGoToIsland,
	QuestAdd,
	QuestAccept,
	QuestFinish,
	QuestConfirm,
	AddSaleAction
}
