/// <summary>
/// Dialog settings.
/// </summary>
public static class CdefDialog
{
	/// <summary>
	/// The depth of the layer that takes a dialog's touches.
	/// </summary>
	public const float			DEFAULT_TOUCH_LAYER_POS = -900f;
}
