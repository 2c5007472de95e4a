using UnityEngine;

public class CguiTrCmnDspEffect : CguiAe
{
	public void SetGodSprite(Sprite spr)
	{
		// Children 7 and 8 both show the same deity sprite.
		CguiCoGodPic cguiCoGodPic = this._childInfo[7].gui as CguiCoGodPic;
		cguiCoGodPic.SetSprite(spr);
		cguiCoGodPic = this._childInfo[8].gui as CguiCoGodPic;
		cguiCoGodPic.SetSprite(spr);
	}

	public void SetCharaName(string name)
	{
		CguiTrCmnPtDspChara cguiTrCmnPtDspChara = this._childInfo[6].gui as CguiTrCmnPtDspChara;
		cguiTrCmnPtDspChara.SetCharaName(name);
	}

	public void SetCharaElement(Sprite element)
	{
		CguiTrCmnPtDspChara cguiTrCmnPtDspChara = this._childInfo[6].gui as CguiTrCmnPtDspChara;
		cguiTrCmnPtDspChara.SetElement(element);
	}

	public void SetCharaSprite(Sprite spr)
	{
		CguiTrCmnPtDspChara cguiTrCmnPtDspChara = this._childInfo[6].gui as CguiTrCmnPtDspChara;
		cguiTrCmnPtDspChara.SetCharaSprite(spr);
	}

	public void SetItemIcon(int index, Sprite spr, long itemID)
	{
		// Only slots 0 to 5 exist; other indexes are ignored.
		if (index < 0 || index >= 6)
		{
			return;
		}
		this._itemIcon[index] = spr;
		CguiChangeSprite cguiChangeSprite = this._childInfo[index].gui as CguiChangeSprite;
		// The item id is cast to int for the texture offset, and both item layers get the same
		// sprite.
		CmenuUtility.SettingTexOffsetItem(cguiChangeSprite.GetLayer(0), spr, (int)itemID, 1f, 1f);
		CmenuUtility.SettingTexOffsetItem(cguiChangeSprite.GetLayer(1), spr, (int)itemID, 1f, 1f);
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		CguiAe cguiAe = this._childInfo[6].gui as CguiAe;
		// The character panel jumps to its last open frame, so it appears already in place.
		cguiAe.Play(cguiAe.GetOpenIndex(), false, (float)(cguiAe.GetAe().GetAnimFrame(cguiAe.GetOpenIndex()) - 1), false);
		for (int i = 0; i < 6; i++)
		{
			// Slots with no icon set are hidden, so only filled item slots appear.
			this._childInfo[i].gui.Hide(this._itemIcon[i] == null);
		}
	}

	protected override void Init()
	{
		base.Init();
		// All six slots start empty, so they stay hidden until SetItemIcon fills them.
		this._itemIcon = new Sprite[6];
		for (int i = 0; i < this._itemIcon.Length; i++)
		{
			this._itemIcon[i] = null;
		}
	}

	private Sprite[] _itemIcon;

	private enum eChild
	{
		beginItem,
		item01 = 0,
		item02,
		item03,
		item04,
		item05,
		item06,
		endItem,
		itemNum = 6,
		chara = 6,
		god01,
		god02,
		num
	}

	private enum eItemLayer
	{
		item01,
		item02,
		num
	}

	private enum eLayer
	{
		effDummy
	}
}
