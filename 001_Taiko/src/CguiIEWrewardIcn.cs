/*
 * Displays a single reward row: an item icon child, a title plate child, title and stamp layers,
 * and name and explanation text. Begin sets the fonts once; the Set methods are then called per
 * row by the list that owns it.
 */
using UnityEngine;
using elrinex.entity;

public class CguiIEWrewardIcn : CguiAe
{
	private enum eChild
	{
		item = 0,
		title,
	};
	private enum eFont
	{
		name,
		ex1,
		ex2,
	};
	private enum eLayer
	{
		title = 0,
		stamp,
	};
	public CguiIEWrewardIcn() :
		base()
	{}

	public void SetEnableTitle(bool enable)
	{
		_ae.SetLayerActive(ConvLayerIdx((int)eLayer.title), enable);
	}

	public void SetEnableStamp(bool enable)
	{
		_ae.SetLayerActive(ConvLayerIdx((int)eLayer.stamp), enable);
	}

	/// <summary>
	/// A negative star count leaves the icon's stars untouched; zero or more is applied.
	/// </summary>
	public void SetItem(Sprite sp, int id, int num, CguiCoIcnAll.eIconType iconType, int star = 0)
	{
		CguiCoIcnAll icon_all = _childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		icon_all.SetIconType(iconType);
		icon_all.SetMainIcon(sp, id);
		icon_all.SetItemNum(num);
		if (star >= 0)
		{
			icon_all.SetItemStarNum(star, true);
		}
	}

	public void SetElement(Sprite element)
	{
		CguiCoIcnAll icon_all = _childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		icon_all.SetElement(element);
	}

	public void SetTitle(string title)
	{
		CguiChangeSprite gui = _childInfo[(int)eChild.title].gui as CguiChangeSprite;
		CfontObject font = gui.GetFontObject(0);
		font.SetText(title);
	}

	/// <summary>
	/// Only the name and first explanation font are written; the ex2 font is not used here.
	/// </summary>
	public void SetText(string name, string explain)
	{
		CfontObject font = _fontCtrl.GetFontObject((int)eFont.name);
		font.SetText(name);
		font = _fontCtrl.GetFontObject((int)eFont.ex1);
		font.SetText(explain);
	}

	public void SetNowReward(bool active)
	{
		CguiChangeSprite gui = _childInfo[(int)eChild.title].gui as CguiChangeSprite;
		gui.SetLayerActive(0, active);
	}

	protected override void Begin()
	{
		base.Begin();

		CguiChangeSprite gui = _childInfo[(int)eChild.title].gui as CguiChangeSprite;
		CfontObject font = gui.GetFontObject(0);
		font.SetFontSize(18f);
		font.SetAnchor(eFontAnchor.ml);
		font.SetOutline(true);
		font.SetOutlineOffset(new Vector2(1f, 1f));
		// Every font here shares the same dark outline and 1,1 offset.
		font.SetOutlineColor(new Color(0f, 0.039215688f, 0.24705882f));

		// 名前
		font = _fontCtrl.GetFontObject((int)eFont.name);
		font.SetFontSize(18f);
		font.SetAnchor(eFontAnchor.ml);
		font.SetOutline(true);
		font.SetOutlineOffset(new Vector2(1f, 1f));
		font.SetOutlineColor(new Color(0f, 0.039215688f, 0.24705882f));

		font = _fontCtrl.GetFontObject((int)eFont.ex1);
		font.SetFontSize(16f);
		font.SetAnchor(eFontAnchor.ul);
		font.SetLineSpacing(0.62f);
		font.SetOutline(true);
		font.SetOutlineOffset(new Vector2(1f, 1f));
		font.SetOutlineColor(new Color(0f, 0.039215688f, 0.24705882f));
		// The explanation is anchored upper-left and moved to y 13 so its lines drop down from
		// that point.
		Vector3 pos = font.transform.localPosition;
		pos.y = 13f;
		font.transform.localPosition = pos;
	}
}
