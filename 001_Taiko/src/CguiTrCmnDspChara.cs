/*
 * Drives a display made of a name plate, a character panel and a god picture. Each setter forwards
 * to the right child and keeps the sprite it was given, and the IsNull checks read those kept
 * sprites back. SetGodInfo passes the kept god element and frame sprites to the plate, so
 * SetGodElement and SetFrame need to run before it, or the plate gets whatever was stored earlier.
 * Begin registers the character and god children as two menu buttons.
 */
using UnityEngine;

public class CguiTrCmnDspChara : CguiAe
{
	public void Skip()
	{
		// Jumps every child to the last frame of its open animation, so the display appears
		// already opened. Each child is cast to CguiAe and used directly, so every child must be
		// of that type.
		for (int i = 0; i < this._childInfo.Length; i++)
		{
			CguiAe child = this._childInfo[i].gui as CguiAe;
			child.Hide(false);
			child.Play(child.GetOpenIndex(), false, (float)(child.GetAe().GetAnimFrame(child.GetOpenIndex()) - 1), false);
			if (i == (int)eChild.name)
			{
				// The two colour writes run back to back and leave the name plate at plain white.
				child.SetMasterColor(new Color(1f, 1f, 0.999f, 1f));
				child.SetMasterColor(Color.white);
			}
		}
	}

	public bool IsNullCharaSpr()
	{
		return this._charaSpr == null;
	}

	public bool IsNullGodSpr()
	{
		return this._godSpr == null;
	}

	public bool IsNullGodElementSpr()
	{
		return this._godElemSpr == null;
	}

	public bool IsNullFrameSpr()
	{
		return this._godFrameSpr == null;
	}

	public bool IsNullElementSpr()
	{
		return this._elementSpr == null;
	}

	public bool IsNullCharaFrameSpr()
	{
		return this._charaFrameSpr == null;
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
		this._elementSpr = element;
	}

	public void SetCharaSprite(Sprite spr)
	{
		CguiTrCmnPtDspChara chara = this._childInfo[(int)eChild.chara].gui as CguiTrCmnPtDspChara;
		chara.SetCharaSprite(spr);
		this._charaSpr = spr;
	}

	public void SetCharaFrame(Sprite frame)
	{
		CguiTrCmnPtDspChara chara = this._childInfo[(int)eChild.chara].gui as CguiTrCmnPtDspChara;
		chara.SetFrame(frame);
		this._charaFrameSpr = frame;
	}

	public void SetGodInfo(string name, string kana, int starNum, bool starRed)
	{
		CguiTrToDspName namePlate = this._childInfo[(int)eChild.name].gui as CguiTrToDspName;
		// The element and frame passed here are the ones kept by SetGodElement and SetFrame, not
		// new arguments.
		namePlate.SetGodInfo(name, kana, starNum, this._godElemSpr, this._godFrameSpr, starRed);
	}

	public void SetGodSprite(Sprite spr)
	{
		CguiCoGodPicMove godPic = this._childInfo[(int)eChild.god].gui as CguiCoGodPicMove;
		godPic.SetSprite(spr);
		this._godSpr = spr;
	}

	public void SetGodElement(Sprite spr)
	{
		CguiTrToDspName namePlate = this._childInfo[(int)eChild.name].gui as CguiTrToDspName;
		namePlate.SetElementSpr(spr);
		this._godElemSpr = spr;
	}

	public void SetFrame(Sprite spr)
	{
		CguiTrToDspName namePlate = this._childInfo[(int)eChild.name].gui as CguiTrToDspName;
		namePlate.SetFrameSpr(spr);
		this._godFrameSpr = spr;
	}

	/// <summary>
	/// Resets the god, character, element and character-frame sprites, so their IsNull checks
	/// report true until the matching setter runs again.
	/// </summary>
	protected override void Init()
	{
		base.Init();
		this._godSpr = null;
		this._charaSpr = null;
		this._elementSpr = null;
		this._charaFrameSpr = null;
	}

	protected override void Begin()
	{
		base.Begin();
		// Two button slots. The god button is slot 0 and the chara button is slot 1, while the
		// children are ordered differently (chara is child 1, god is child 2).
		this._menuCtrl.InitSetBtnNum((int)eBtnIdx.num);
		this._menuCtrl.SetBtnInfo((int)eBtnIdx.chara, this._childInfo[(int)eChild.chara].gui.GetButtonCtrl(), (int)eBtnIdx.chara);
		this._menuCtrl.SetBtnInfo((int)eBtnIdx.god, this._childInfo[(int)eChild.god].gui.GetButtonCtrl(), (int)eBtnIdx.god);
	}

	/// <summary>
	/// The kept sprites only record what was last handed to each setter; nothing here loads or
	/// releases them.
	/// </summary>
	private Sprite _godSpr;

	private Sprite _godElemSpr;

	private Sprite _godFrameSpr;

	private Sprite _charaSpr;

	private Sprite _elementSpr;

	private Sprite _charaFrameSpr;

	/// <summary>
	/// Button indices reported by the menu control; num gives the count of two.
	/// </summary>
	public new enum eBtnIdx
	{
		god,
		chara,
		num
	}

	private enum eChild
	{
		name,
		chara,
		god,
		num
	}
}
