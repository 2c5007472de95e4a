/*
 * Shows the bottom bar with left and right arrows and a close button. Begin registers the three
 * buttons in the menu control with ids 0 to 2, so a pushed button reports its eBtn value. SetType
 * shows or hides the arrows by window kind, and SetArrow stores and applies each arrow's active
 * state.
 */
using UnityEngine;

public class CguiIEWwindowBottom : CguiAe
{
	public enum eBtn
	{
		arrowL = 0,
		arrowR,
		btn_close,

		num,
	}

	private enum eChild
	{
		arrowL = 0,
		arrowR,
		btn_close,

		num,
	}
	
	public enum eType
	{
		reward,
		ranking,
	}

	/// <summary>
	/// Stored so Open can re-apply the layout; the two arrow flags are stored so SetType can
	/// re-apply them.
	/// </summary>
	private eType _type;
	private bool _arrowL = false;
	private bool _arrowR = false;

	public CguiIEWwindowBottom() :
		base()
	{}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		SetType(_type);
	}

	protected override void Init()
	{
		base.Init();
	}
	
	protected override void Begin()
	{
		base.Begin();

		_menuCtrl.InitSetBtnNum((int)(eBtn.num));

		// Child index, button slot and id all match, so eChild and eBtn must stay in the same
		// order.
		for (int ii = 0; ii < (int)(eBtn.num); ii++)
		{
			_menuCtrl.SetBtnInfo(ii, _childInfo[ii].gui.GetButtonCtrl(), ii);
		}

		CguiGaBtnDlg gui = _childInfo[(int)(eChild.btn_close)].gui as CguiGaBtnDlg;
		gui.SetTextureButton(CguiGaBtnDlg.eTexture.pink);
		gui.SetTextureMoji(CguiGaBtnDlg.eTexture.close);
	}

	/// <summary>
	/// Reward windows hide and disable both arrows; ranking windows show them. SetArrow then
	/// re-applies the stored flags, so in ranking mode an arrow ends up enabled only if its flag is
	/// set.
	/// </summary>
	public void SetType(eType type)
	{
		_type = type;
		switch (_type)
		{
		// 報酬一覧
		case eType.reward:
			_childInfo[(int)eChild.arrowL].gui.GetButtonCtrl().SetBtnEnable(false);
			_childInfo[(int)eChild.arrowL].gui.Hide(true);
			_childInfo[(int)eChild.arrowR].gui.GetButtonCtrl().SetBtnEnable(false);
			_childInfo[(int)eChild.arrowR].gui.Hide(true);
			break;

		// ランキング
		case eType.ranking:
			_childInfo[(int)eChild.arrowL].gui.GetButtonCtrl().SetBtnEnable(true);
			_childInfo[(int)eChild.arrowL].gui.Hide(false);
			_childInfo[(int)eChild.arrowR].gui.GetButtonCtrl().SetBtnEnable(true);
			_childInfo[(int)eChild.arrowR].gui.Hide(false);
			break;

		default:
			break;
		}

		SetArrow(_arrowL, _arrowR);
	}

	/// <summary>
	/// Each arrow shows its on or off texture and is enabled to match its flag.
	/// </summary>
	public void SetArrow(bool left, bool right)
	{
		_arrowL = left;
		_arrowR = right;
		CguiIEWarrow gui = _childInfo[(int)eChild.arrowL].gui as CguiIEWarrow;

		if (left)
		{
			gui.SetTexture(CguiIEWarrow.eTexture.mae_on);
		}
		else
		{
			gui.SetTexture(CguiIEWarrow.eTexture.mae_off);
		}
		gui.GetButtonCtrl().SetBtnEnable(left);

		gui = _childInfo[(int)eChild.arrowR].gui as CguiIEWarrow;
		if (right)
		{
			gui.SetTexture(CguiIEWarrow.eTexture.tugi_on);
		}
		else
		{
			gui.SetTexture(CguiIEWarrow.eTexture.tugi_off);
		}
		gui.GetButtonCtrl().SetBtnEnable(right);
	}
}
