/*
 * Page footer for the item list. It shows the page text, two arrow layers, and a detail button
 * that is hidden when master URL record 23 has an empty path. Begin registers each child that has
 * a button with the menu controller.
 */
using elrinex.entity;

public class CguiImUnder : CguiChangeSprite
{
	private enum eChild
	{
		right,
		left,
		detail,
		end
	}

	private bool _hideDetail;

	/// <summary>
	/// Toggles arrow layers 0 and 1. HideArrow, in contrast, hides the left and right child
	/// objects.
	/// </summary>
	public void SetActiveArrow(bool active)
	{
		this._ae.SetLayerActive(this.ConvLayerIdx(0), active);
		this._ae.SetLayerActive(this.ConvLayerIdx(1), active);
	}

	public void SetPageText(string text)
	{
		CfontObject fontObject = this._fontCtrl.GetFontObject(0);
		if (fontObject != null)
		{
			fontObject.SetFontSize(16f);
			fontObject.SetText(text);
		}
	}

	public void HideArrow()
	{
		this._childInfo[(int)eChild.left].gui.Hide(true);
		this._childInfo[(int)eChild.right].gui.Hide(true);
	}

	/// <summary>
	/// If no URL record comes back, _hideDetail keeps its earlier value, which starts as false, so
	/// the detail button stays shown.
	/// </summary>
	public override void Open(float time = 0f)
	{
		base.Open(time);
		UrlMasterData masterURL = Cserver.GetMasterURL(23L);
		if (masterURL != null)
		{
			this._hideDetail = (masterURL.path.Length <= 0);
		}
		this._childInfo[(int)eChild.detail].gui.Hide(this._hideDetail);
		this._childInfo[(int)eChild.detail].gui.GetButtonCtrl().SetBtnEnable(!this._hideDetail);
	}

	/// <summary>
	/// Counts the children that have buttons, then registers them in child order. Each button index
	/// is its position among those children only. CguiImDlg treats button 0 as page back and button
	/// 1 as page forward.
	/// </summary>
	protected override void Begin()
	{
		base.Begin();
		int btnNum = 0;
		for (int i = 0; i < this._childInfo.Length; i++)
		{
			CbuttonCtrl buttonCtrl = this._childInfo[i].gui.GetButtonCtrl();
			if (buttonCtrl != null)
			{
				btnNum++;
			}
		}
		this._menuCtrl.InitSetBtnNum(btnNum);
		btnNum = 0;
		for (int j = 0; j < this._childInfo.Length; j++)
		{
			CbuttonCtrl buttonCtrl = this._childInfo[j].gui.GetButtonCtrl();
			if (buttonCtrl != null)
			{
				this._menuCtrl.SetBtnInfo(btnNum, buttonCtrl, btnNum);
				btnNum++;
			}
		}
		// Child 3 (end) is given sprite 0.
		CguiChangeSprite spriteChild = this._childInfo[3].gui as CguiChangeSprite;
		spriteChild.SetSprite(0, 0);
	}
}
