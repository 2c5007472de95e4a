/*
 * Fills an effect display with up to six item icons, a character panel and two copies of one god
 * picture. SetItemIcon records each icon sprite, and Open uses those records to hide every item
 * slot that was never given one. Open also jumps the character panel straight to the end of its
 * open animation. Init allocates the icon array, so it must run before SetItemIcon or Open.
 */
using UnityEngine;

public class CguiTrCmnDspEffect : CguiAe
{
	public void SetGodSprite(Sprite spr)
	{
		CguiCoGodPic godPic = this._childInfo[(int)eChild.god01].gui as CguiCoGodPic;
		godPic.SetSprite(spr);
		godPic = this._childInfo[(int)eChild.god02].gui as CguiCoGodPic;
		godPic.SetSprite(spr);
	}

	public void SetCharaName(string name)
	{
		CguiTrCmnPtDspChara chara = this._childInfo[(int)eChild.chara].gui as CguiTrCmnPtDspChara;
		chara.SetCharaName(name);
	}

	public void SetCharaElement(Sprite element)
	{
		CguiTrCmnPtDspChara chara = this._childInfo[(int)eChild.chara].gui as CguiTrCmnPtDspChara;
		chara.SetElement(element);
	}

	public void SetCharaSprite(Sprite spr)
	{
		CguiTrCmnPtDspChara chara = this._childInfo[(int)eChild.chara].gui as CguiTrCmnPtDspChara;
		chara.SetCharaSprite(spr);
	}

	public void SetItemIcon(int index, Sprite spr, long itemID)
	{
		// Indices outside 0 to 5 are ignored. The item slots are the first six children, so the
		// index maps straight to the child.
		if (index < 0 || index >= (int)eChild.itemNum)
		{
			return;
		}
		this._itemIcon[index] = spr;
		CguiChangeSprite itemSlot = this._childInfo[index].gui as CguiChangeSprite;
		// Both layers of the slot get the same sprite and offset for itemID. The long id is cast
		// to int, so ids beyond the int range wrap.
		CmenuUtility.SettingTexOffsetItem(itemSlot.GetLayer((int)eItemLayer.item01), spr, (int)itemID, 1f, 1f);
		CmenuUtility.SettingTexOffsetItem(itemSlot.GetLayer((int)eItemLayer.item02), spr, (int)itemID, 1f, 1f);
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		CguiAe charaPanel = this._childInfo[(int)eChild.chara].gui as CguiAe;
		charaPanel.Play(charaPanel.GetOpenIndex(), false, (float)(charaPanel.GetAe().GetAnimFrame(charaPanel.GetOpenIndex()) - 1), false);
		for (int i = 0; i < (int)eChild.itemNum; i++)
		{
			// A slot whose recorded sprite is null stays hidden; any slot that got a sprite is
			// shown.
			this._childInfo[i].gui.Hide(this._itemIcon[i] == null);
		}
	}

	protected override void Init()
	{
		base.Init();
		this._itemIcon = new Sprite[(int)eChild.itemNum];
		for (int i = 0; i < this._itemIcon.Length; i++)
		{
			this._itemIcon[i] = null;
		}
	}

	private Sprite[] _itemIcon;

	/// <summary>
	/// The item children occupy 0 to 5 (item01 = 0 through item06 = 5), and itemNum is 6. chara
	/// reuses 6, which makes god01 7 and god02 8.
	/// </summary>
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
