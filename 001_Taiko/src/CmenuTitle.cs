/// <summary>
/// The title's menu: its buttons report these numbers.
/// </summary>
public class CmenuTitle : CmenuCtrl
{
	/// <summary>
	/// The title's buttons. sound_test opens the device transfer, proxy the web page of URL
	/// master row 2.
	/// </summary>
	public enum eMenu
	{
		start,
		sound_test,
		proxy,
		data_recover,
		debug,
	}
}
