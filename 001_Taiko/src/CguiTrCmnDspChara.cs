using UnityEngine;

public class CguiTrCmnDspChara : CguiAe
{
	/// <summary>
	/// Finishes every child animation at once by opening each child and jumping to the last frame.
	/// </summary>
	public void Skip()
	{
		for (int i = 0; i < this._childInfo.Length; i++)
		{
			// Every child is assumed to be a CguiAe; a child of another type would make this loop
			// fail.
			CguiAe cguiAe = this._childInfo[i].gui as CguiAe;
			cguiAe.Hide(false);
			cguiAe.Play(cguiAe.GetOpenIndex(), false, (float)(cguiAe.GetAe().GetAnimFrame(cguiAe.GetOpenIndex()) - 1), false);
			if (i == 0)
			{
				// Two colours are set one after the other; the second call leaves the name child
				// white.
				cguiAe.SetMasterColor(new Color(1f, 1f, 0.999f, 1f));
				cguiAe.SetMasterColor(Color.white);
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

	/// <summary>
	/// Setters store the sprite they pass on, so the IsNull checks report what has been set.
	/// </summary>
	public void SetCharaName(string name)
	{
		CguiTrCmnPtDspChara cguiTrCmnPtDspChara = this._childInfo[1].gui as CguiTrCmnPtDspChara;
		cguiTrCmnPtDspChara.SetCharaName(name);
	}

	public void SetCharaElement(Sprite element)
	{
		CguiTrCmnPtDspChara cguiTrCmnPtDspChara = this._childInfo[1].gui as CguiTrCmnPtDspChara;
		cguiTrCmnPtDspChara.SetElement(element);
		this._elementSpr = element;
	}

	public void SetCharaSprite(Sprite spr)
	{
		CguiTrCmnPtDspChara cguiTrCmnPtDspChara = this._childInfo[1].gui as CguiTrCmnPtDspChara;
		cguiTrCmnPtDspChara.SetCharaSprite(spr);
		this._charaSpr = spr;
	}

	public void SetCharaFrame(Sprite frame)
	{
		CguiTrCmnPtDspChara cguiTrCmnPtDspChara = this._childInfo[1].gui as CguiTrCmnPtDspChara;
		cguiTrCmnPtDspChara.SetFrame(frame);
		this._charaFrameSpr = frame;
	}

	/// <summary>
	/// Uses the element and frame stored earlier, so SetGodElement and SetFrame must come first or
	/// null is sent.
	/// </summary>
	public void SetGodInfo(string name, string kana, int starNum, bool starRed)
	{
		CguiTrToDspName cguiTrToDspName = this._childInfo[0].gui as CguiTrToDspName;
		cguiTrToDspName.SetGodInfo(name, kana, starNum, this._godElemSpr, this._godFrameSpr, starRed);
	}

	public void SetGodSprite(Sprite spr)
	{
		CguiCoGodPicMove cguiCoGodPicMove = this._childInfo[2].gui as CguiCoGodPicMove;
		cguiCoGodPicMove.SetSprite(spr);
		this._godSpr = spr;
	}

	public void SetGodElement(Sprite spr)
	{
		CguiTrToDspName cguiTrToDspName = this._childInfo[0].gui as CguiTrToDspName;
		cguiTrToDspName.SetElementSpr(spr);
		this._godElemSpr = spr;
	}

	public void SetFrame(Sprite spr)
	{
		CguiTrToDspName cguiTrToDspName = this._childInfo[0].gui as CguiTrToDspName;
		cguiTrToDspName.SetFrameSpr(spr);
		this._godFrameSpr = spr;
	}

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
		// The character board (child 1) becomes button 1 and the deity picture (child 2) button 0,
		// matching eBtnIdx.
		this._menuCtrl.InitSetBtnNum(2);
		this._menuCtrl.SetBtnInfo(1, this._childInfo[1].gui.GetButtonCtrl(), 1);
		this._menuCtrl.SetBtnInfo(0, this._childInfo[2].gui.GetButtonCtrl(), 0);
	}

	private Sprite _godSpr;

	private Sprite _godElemSpr;

	private Sprite _godFrameSpr;

	private Sprite _charaSpr;

	private Sprite _elementSpr;

	private Sprite _charaFrameSpr;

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
