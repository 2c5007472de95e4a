using UnityEngine;

/// <summary>
/// A single calendar tile with a stamp effect (child 0), a day number (child 1) and a reward icon
/// (child 2).
/// </summary>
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

	public void SetType(CguiLbItem.eType type)
	{
		switch (type)
		{
		case CguiLbItem.eType.ukiwa:
			// Only the ukiwa type swaps the frame sprite. Choosing ikari afterwards leaves that
			// frame sprite in place.
			this._ae.SetLayerActive(this.ConvLayerIdx(1), true);
			this._ae.SetLayerActive(this.ConvLayerIdx(2), false);
			this._ae.SetLayerSprite(this.ConvLayerIdx(0), this._changeSprite[1]);
			break;
		case CguiLbItem.eType.ikari:
			this._ae.SetLayerActive(this.ConvLayerIdx(1), false);
			this._ae.SetLayerActive(this.ConvLayerIdx(2), true);
			break;
		}
	}

	public void SetStamp(CguiLbItem.eStamp stamp)
	{
		this._stamp = stamp;
		// Reopening applies the stamp state immediately.
		this.Open(0f);
	}

	public void SetStampTex(Sprite sp)
	{
	}

	public void PlayStamp()
	{
		// The stamp is unhidden first because Open hides it for the non and get states.
		this._childInfo[0].gui.Hide(false);
		this._childInfo[0].gui.Play(0);
		CsoundManagerCri.Instance.Play(1048, false, 0f, 8, 0, 5);
	}

	public void SetItem(int val, Sprite sp, int id, eItemCategory category)
	{
		CguiCoIcnAll cguiCoIcnAll = this._childInfo[2].gui as CguiCoIcnAll;
		cguiCoIcnAll.SetIconType(CguiCoIcnAll.eIconType.item);
		cguiCoIcnAll.SetItemNum(val);
		CguiCoItemSet iconItem = cguiCoIcnAll.GetIconItem();
		iconItem.SetItem(sp, id, category);
	}

	public void SetGod(int star, Sprite sp, Sprite ele, int id, bool costume = false)
	{
		CguiCoIcnAll cguiCoIcnAll = this._childInfo[2].gui as CguiCoIcnAll;
		if (costume)
		{
			cguiCoIcnAll.SetIconType(CguiCoIcnAll.eIconType.costume);
		}
		else
		{
			cguiCoIcnAll.SetIconType(CguiCoIcnAll.eIconType.god);
		}
		cguiCoIcnAll.SetMainIcon(sp, id);
		cguiCoIcnAll.SetItemStarNum(star, false);
	}

	public void SetDay(int day)
	{
		CguiNumberBase cguiNumberBase = this._childInfo[1].gui as CguiNumberBase;
		cguiNumberBase.SetValue(day, 0f);
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		switch (this._stamp)
		{
		case CguiLbItem.eStamp.non:
		case CguiLbItem.eStamp.get:
			this._childInfo[0].gui.Hide(true);
			break;
		case CguiLbItem.eStamp.end:
			this._childInfo[0].gui.Play(0, 10f);
			break;
		}
	}

	protected override void Begin()
	{
		base.Begin();
		CguiCoIcnAll cguiCoIcnAll = this._childInfo[2].gui as CguiCoIcnAll;
		// Every icon variant has its buttons turned off, so the tile never reacts to taps
		// whichever icon type is shown.
		cguiCoIcnAll.SetBtnUse(false);
		cguiCoIcnAll.GetIconChara().SetBtnUse(false);
		cguiCoIcnAll.GetIconEnemy().SetBtnEnable(false);
		cguiCoIcnAll.GetIconGod().SetBtnUse(false);
		cguiCoIcnAll.GetIconItem().SetBtnUse(false);
	}

	protected override void Run()
	{
		base.Run();
	}
}
