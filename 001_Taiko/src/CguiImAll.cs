/// <summary>
/// Subclass of CguiHoMnDspAll that names two child slots, scrBar and btn.
/// </summary>
public class CguiImAll : CguiHoMnDspAll
{
	private enum eChild
	{
		scrBar,
		btn
	}
}
