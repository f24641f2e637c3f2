/// <summary>
/// The window that touch input serves at the moment.
/// </summary>
public enum TypeWindowCurrent {
	None,
	ActiveAction
}
