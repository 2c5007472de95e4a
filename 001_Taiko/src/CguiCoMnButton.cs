/// <summary>
/// A common set of buttons: its children's buttons answer through its CmenuCtrl by child number.
/// </summary>
public class CguiCoMnButton : CguiMenuBase
{
}
