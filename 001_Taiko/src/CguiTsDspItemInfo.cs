/*
 * An item row in a present list, made of an icon child, a buy button and six text slots. The
 * setters forward icon data to the CguiCoIcnAll child, and SetPresentStr fills the item, name, day
 * and time texts. Begin registers the buy button, gives it its single sprite pattern and calls
 * FontSetting to fix sizes, colours and anchors. The date label and the colon get fixed text
 * during that setup, so callers supply only the four variable strings.
 */
using UnityEngine;

public class CguiTsDspItemInfo : CguiAe
{
	public void SetPresentStr(string item, string name, string day, string time)
	{
		this.SetFontText((int)eFont.item, item);
		this.SetFontText((int)eFont.name, name);
		this.SetFontText((int)eFont.day, day);
		this.SetFontText((int)eFont.time, time);
	}

	public void SetItemType(CguiCoIcnAll.eIconType type)
	{
		CguiCoIcnAll icon = this._childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		icon.SetIconType(type);
	}

	public void SetItem(long masterId, Sprite sp)
	{
		CguiCoIcnAll icon = this._childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		icon.SetMainIcon(sp, masterId);
	}

	public void SetSubIcon(Sprite subSp)
	{
		CguiCoIcnAll icon = this._childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		icon.SetSubIcon(subSp);
	}

	public void SetItemNum(int num)
	{
		CguiCoIcnAll icon = this._childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		icon.SetItemNum(num);
	}

	public void SetItemStarNum(int num)
	{
		CguiCoIcnAll icon = this._childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		icon.SetItemStarNum(num, true);
	}

	public void SetItemLv(int lv)
	{
		CguiCoIcnAll icon = this._childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		icon.SetItemLv(lv);
	}

	private void SetFontText(int fontIdx, string str)
	{
		// Indices outside 0 to 5 are rejected, so a bad index sends nothing to the font control.
		if (fontIdx < 0 || fontIdx >= (int)eFont.num)
		{
			return;
		}
		CfontObject fontObject = this._fontCtrl.GetFontObject(fontIdx);
		fontObject.SetText(str);
	}

	protected void FontSetting()
	{
		CfontObject fontObject = this._fontCtrl.GetFontObject((int)eFont.item);
		fontObject.SetFontSize(18f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.ml);
		fontObject = this._fontCtrl.GetFontObject((int)eFont.name);
		fontObject.SetFontSize(18f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.ml);
		fontObject = this._fontCtrl.GetFontObject((int)eFont.date);
		fontObject.SetFontSize(16f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.ml);
		// The date label text is fixed here, unlike day and time, which come from SetPresentStr.
		fontObject.SetText("期限");
		fontObject = this._fontCtrl.GetFontObject((int)eFont.colon);
		fontObject.SetFontSize(16f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.mc);
		// The colon text comes from master text 13.
		fontObject.SetText(Cserver.GetMasterTextText(13L));
		fontObject = this._fontCtrl.GetFontObject((int)eFont.day);
		fontObject.SetFontSize(14f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.ml);
		fontObject = this._fontCtrl.GetFontObject((int)eFont.time);
		fontObject.SetFontSize(14f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.ml);
	}

	protected override void Begin()
	{
		base.Begin();
		// One button slot, with buy at index 0.
		this._menuCtrl.InitSetBtnNum(1);
		this._menuCtrl.SetBtnInfo((int)eBtnIdx.buy, this._childInfo[(int)eChild.buy].gui.GetButtonCtrl(), (int)eBtnIdx.buy);
		CguiChangeSprite buySprite = this._childInfo[(int)eChild.buy].gui as CguiChangeSprite;
		buySprite.SetSprite((int)eBuyLayer.btn, (int)eBuySprite.gett);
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

	/// <summary>
	/// date and colon are labels set once at setup, while item, name, day and time are set for each
	/// row.
	/// </summary>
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
