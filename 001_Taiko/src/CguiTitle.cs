/// <summary>
/// The title screen's menu: its children are the buttons, numbered as CmenuTitle.eMenu. During a
/// maintenance they take no touches.
/// </summary>
public class CguiTitle : CguiMenuBase
{
	/// <summary>
	/// Switches the buttons off during a maintenance, on otherwise.
	/// </summary>
	public void SetMainte( bool mainte )
	{
		_menuCtrl.SetBtnEnableAll( !mainte );
	}
}
