/// <summary>
/// The buttons above the gacha carousel. Its children, numbered as eBtn, are the buttons.
/// </summary>
public class CguiGacOtherBtnList : CguiMenuBase
{
	/// <summary>
	/// The buttons, as the menu numbers them.
	/// </summary>
	public enum eBtn
	{
		typeReset,
	}
}
