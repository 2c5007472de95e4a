/// <summary>
/// The frame of the form that gives the account an e-mail and a password for a device transfer:
/// the form (its first child) and the button that sends it (its second).
/// </summary>
public class CguiTfSetCode : CguiParent
{
	private enum eChild
	{
		pub,
		code,
	}

	/// <summary>
	/// The form.
	/// </summary>
	public CguiTfPub GetTfPub()
	{
		return GetChild( (int)eChild.pub ) as CguiTfPub;
	}

	/// <summary>
	/// Whether the send button was pushed this frame.
	/// </summary>
	public bool GetCodePush()
	{
		return GetChild( (int)eChild.code ).GetButtonCtrl().IsPush();
	}
}
