public enum MoveType {
	// Reaches the target after the given number of seconds.
	Time
}
