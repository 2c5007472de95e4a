using UnityEngine;

public class CguiTsDspItemInfo : CguiAe
{
	/// <summary>
	/// Fonts 2 and 3 are fixed labels set in FontSetting, so only item, name, day and time are
	/// written here.
	/// </summary>
	public void SetPresentStr(string item, string name, string day, string time)
	{
		this.SetFontText(0, item);
		this.SetFontText(1, name);
		this.SetFontText(4, day);
		this.SetFontText(5, time);
	}

	public void SetItemType(CguiCoIcnAll.eIconType type)
	{
		CguiCoIcnAll cguiCoIcnAll = this._childInfo[0].gui as CguiCoIcnAll;
		cguiCoIcnAll.SetIconType(type);
	}

	public void SetItem(long masterId, Sprite sp)
	{
		CguiCoIcnAll cguiCoIcnAll = this._childInfo[0].gui as CguiCoIcnAll;
		cguiCoIcnAll.SetMainIcon(sp, masterId);
	}

	public void SetSubIcon(Sprite subSp)
	{
		CguiCoIcnAll cguiCoIcnAll = this._childInfo[0].gui as CguiCoIcnAll;
		cguiCoIcnAll.SetSubIcon(subSp);
	}

	public void SetItemNum(int num)
	{
		CguiCoIcnAll cguiCoIcnAll = this._childInfo[0].gui as CguiCoIcnAll;
		cguiCoIcnAll.SetItemNum(num);
	}

	public void SetItemStarNum(int num)
	{
		CguiCoIcnAll cguiCoIcnAll = this._childInfo[0].gui as CguiCoIcnAll;
		cguiCoIcnAll.SetItemStarNum(num, true);
	}

	public void SetItemLv(int lv)
	{
		CguiCoIcnAll cguiCoIcnAll = this._childInfo[0].gui as CguiCoIcnAll;
		cguiCoIcnAll.SetItemLv(lv);
	}

	private void SetFontText(int fontIdx, string str)
	{
		// Indexes outside the six fonts of eFont are ignored rather than passed on.
		if (fontIdx < 0 || fontIdx >= 6)
		{
			return;
		}
		CfontObject fontObject = this._fontCtrl.GetFontObject(fontIdx);
		fontObject.SetText(str);
	}

	protected void FontSetting()
	{
		CfontObject fontObject = this._fontCtrl.GetFontObject(0);
		fontObject.SetFontSize(18f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.ml);
		fontObject = this._fontCtrl.GetFontObject(1);
		fontObject.SetFontSize(18f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.ml);
		fontObject = this._fontCtrl.GetFontObject(2);
		fontObject.SetFontSize(16f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.ml);
		// Fixed label for the expiry date shown beside fonts 4 and 5.
		fontObject.SetText("期限");
		fontObject = this._fontCtrl.GetFontObject(3);
		fontObject.SetFontSize(16f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.mc);
		// Font 3 is the colon between day and time, taken from master text entry 13.
		fontObject.SetText(Cserver.GetMasterTextText(13L));
		fontObject = this._fontCtrl.GetFontObject(4);
		fontObject.SetFontSize(14f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.ml);
		fontObject = this._fontCtrl.GetFontObject(5);
		fontObject.SetFontSize(14f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.ml);
	}

	/// <summary>
	/// The single claim button (child 1) is registered as menu button 0, matching eBtnIdx.buy.
	/// </summary>
	protected override void Begin()
	{
		base.Begin();
		this._menuCtrl.InitSetBtnNum(1);
		this._menuCtrl.SetBtnInfo(0, this._childInfo[1].gui.GetButtonCtrl(), 0);
		CguiChangeSprite cguiChangeSprite = this._childInfo[1].gui as CguiChangeSprite;
		// Pattern 0 is the only sprite in eBuySprite, so the claim button always shows that face.
		cguiChangeSprite.SetSprite(0, 0);
		this.FontSetting();
	}

	public new enum eBtnIdx
	{
		buy
	}

	private enum eBuyLayer
	{
		btn,
		num
	}

	private enum eBuySprite
	{
		gett,
		num
	}

	private enum eChild
	{
		item,
		buy
	}

	private enum eFont
	{
		item,
		name,
		date,
		colon,
		day,
		time,
		num
	}
}
