/*
 * Draws one bonus cell. It sets a frame type layer, a stamp overlay chosen by eStamp, a day
 * number, and an icon child that shows either an item or a character/costume. Begin turns off the
 * buttons on the icon and all its sub-icons.
 */
using UnityEngine;

public class CguiLbItem : CguiAe
{
	public enum eStamp
	{
		non,
		end,
		get
	}

	public enum eType
	{
		ukiwa,
		ikari
	}

	private enum eLayer
	{
		waku,
		ukiwa,
		ikari
	}

	private enum eTex
	{
		normal,
		rare
	}

	private enum eChild
	{
		stamp,
		day,
		item
	}

	private CguiLbItem.eStamp _stamp;
	private bool _get;
	private float _time;

	/// <summary>
	/// Only ukiwa replaces the frame sprite, with the rare one. Ikari changes only the layer
	/// visibility.
	/// </summary>
	public void SetType(CguiLbItem.eType type)
	{
		switch (type)
		{
		case CguiLbItem.eType.ukiwa:
			this._ae.SetLayerActive(this.ConvLayerIdx((int)eLayer.ukiwa), true);
			this._ae.SetLayerActive(this.ConvLayerIdx((int)eLayer.ikari), false);
			this._ae.SetLayerSprite(this.ConvLayerIdx((int)eLayer.waku), this._changeSprite[(int)eTex.rare]);
			break;
		case CguiLbItem.eType.ikari:
			this._ae.SetLayerActive(this.ConvLayerIdx((int)eLayer.ukiwa), false);
			this._ae.SetLayerActive(this.ConvLayerIdx((int)eLayer.ikari), true);
			break;
		}
	}

	/// <summary>
	/// Reopens the cell so that Open applies the new stamp state.
	/// </summary>
	public void SetStamp(CguiLbItem.eStamp stamp)
	{
		this._stamp = stamp;
		this.Open(0f);
	}

	public void SetStampTex(Sprite sp)
	{
	}

	/// <summary>
	/// Unhides the stamp child, plays animation 0, and plays sound 1048.
	/// </summary>
	public void PlayStamp()
	{
		this._childInfo[(int)eChild.stamp].gui.Hide(false);
		this._childInfo[(int)eChild.stamp].gui.Play(0);
		CsoundManagerCri.Instance.Play(1048, false, 0f, 8, 0, 5);
	}

	public void SetItem(int val, Sprite sp, int id, eItemCategory category)
	{
		CguiCoIcnAll icon = this._childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		icon.SetIconType(CguiCoIcnAll.eIconType.item);
		icon.SetItemNum(val);
		CguiCoItemSet iconItem = icon.GetIconItem();
		iconItem.SetItem(sp, id, category);
	}

	/// <summary>
	/// The costume flag selects the costume icon type instead of the god type. The star count goes
	/// to the icon's star display.
	/// </summary>
	public void SetGod(int star, Sprite sp, Sprite ele, int id, bool costume = false)
	{
		CguiCoIcnAll icon = this._childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		if (costume)
		{
			icon.SetIconType(CguiCoIcnAll.eIconType.costume);
		}
		else
		{
			icon.SetIconType(CguiCoIcnAll.eIconType.god);
		}
		icon.SetMainIcon(sp, id);
		icon.SetItemStarNum(star, false);
	}

	public void SetDay(int day)
	{
		CguiNumberBase dayNum = this._childInfo[(int)eChild.day].gui as CguiNumberBase;
		dayNum.SetValue(day, 0f);
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		// Non and get hide the stamp; end shows it by playing animation 0.
		switch (this._stamp)
		{
		case CguiLbItem.eStamp.non:
		case CguiLbItem.eStamp.get:
			this._childInfo[(int)eChild.stamp].gui.Hide(true);
			break;
		case CguiLbItem.eStamp.end:
			this._childInfo[(int)eChild.stamp].gui.Play(0, 10f);
			break;
		}
	}

	protected override void Begin()
	{
		base.Begin();
		// Turns off input on the icon and on each of its sub-icons, so the cell cannot be pressed.
		CguiCoIcnAll icon = this._childInfo[(int)eChild.item].gui as CguiCoIcnAll;
		icon.SetBtnUse(false);
		icon.GetIconChara().SetBtnUse(false);
		icon.GetIconEnemy().SetBtnEnable(false);
		icon.GetIconGod().SetBtnUse(false);
		icon.GetIconItem().SetBtnUse(false);
	}

	protected override void Run()
	{
		base.Run();
	}
}
