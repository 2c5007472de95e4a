/// <summary>
/// The states of a GUI.
/// </summary>
public enum eGuiState
{
	non,		// Closed and hidden.
	open,		// Opening.
	idle,		// Open.
	close,		// Closing.
}
