/// <summary>
/// The device transfer's frame. Its children are, in order: the choice of the way to transfer
/// (sns), the code and password form (code), the confirmation of the account found (confirm) and
/// the lower buttons (back, then go on), which every type shows. A type shows its own part only.
/// </summary>
public class CguiTfSet : CguiParent
{
	/// <summary>
	/// What the frame shows.
	/// </summary>
	public enum eType
	{
		sns,
		code,
		confirm,
	}

	private enum eChild
	{
		sns,
		code,
		confirm,
		lower,
	}

	private eType				_type = eType.sns;

	/// <summary>
	/// Offers the first num ways to transfer; the others take no touches.
	/// </summary>
	public void InitSetBtnNum( int num )
	{
		CmenuCtrl menu = GetChild( (int)eChild.sns ).GetMenuCtrl();
		for( int i=0; i<GetChild( (int)eChild.sns ).GetChildInfoCount(); i++ ){
			menu.SetBtnEnable( i, i < num );
		}
	}

	/// <summary>
	/// Chooses what the frame shows; it shows it when it opens.
	/// </summary>
	public void SetType( eType type )
	{
		_type = type;
	}

	/// <summary>
	/// The number of the way to transfer pushed this frame (0 with the code, 1 and 2 through an
	/// SNS), or -1.
	/// </summary>
	public int GetTransferBtn()
	{
		return GetChild( (int)eChild.sns ).GetMenuCtrl().GetPushBtn();
	}

	/// <summary>
	/// The number of the lower button pushed this frame (0 back, 1 go on), or -1.
	/// </summary>
	public int GetLowerBtn()
	{
		return GetChild( (int)eChild.lower ).GetMenuCtrl().GetPushBtn();
	}

	/// <summary>
	/// The code and password form.
	/// </summary>
	public CtransferInput GetTfInput()
	{
		return GetChild( (int)eChild.code ) as CtransferInput;
	}

	/// <summary>
	/// The confirmation of the account found.
	/// </summary>
	public CguiTfAgree GetTfAgree()
	{
		return GetChild( (int)eChild.confirm ) as CguiTfAgree;
	}

	/// <summary>
	/// Opens the frame with the part of its type; the other parts are put away.
	/// </summary>
	public override void Open( float time = 0f )
	{
		base.Open( time );
		for( int i=0; i<(int)eChild.lower; i++ ){
			GetChild( i ).gameObject.SetActive( i == (int)_type );
		}
	}
}
