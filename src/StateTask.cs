/// <summary>
/// The states of a quest, in the order it passes through them: started (its icon is shown),
/// accepted from its window, finished (every condition met), reward confirmed.
/// </summary>
public enum StateTask {
	None,
	Start,
	Accept,
	Finish,
	confirmFinish
}
