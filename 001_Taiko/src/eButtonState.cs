/// <summary>
/// The states of a touch button.
/// </summary>
public enum eButtonState
{
	wait,		// Not touched.
	select,		// Held down.
	fix,		// Released over the button: pushed.
}
