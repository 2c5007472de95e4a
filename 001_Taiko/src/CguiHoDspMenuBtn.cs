/// <summary>
/// The main menu's buttons to the screens; a button's mark (something new there) is a layer,
/// found through the layer index table by button number.
/// </summary>
public class CguiHoDspMenuBtn : CguiAe
{
	/// <summary>
	/// The buttons.
	/// </summary>
	public enum eBtnIdx
	{
		gacha,
	}

	/// <summary>
	/// Shows or hides a button's mark.
	/// </summary>
	public void SetMark( eBtnIdx btnIdx, bool mark )
	{
		_ae.SetLayerActive( ConvLayerIdx( (int)btnIdx ), mark );
	}
}
