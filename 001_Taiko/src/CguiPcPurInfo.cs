/*
 * Drives one purchase entry panel. The panel holds text fields, an item image, a price, a bought
 * stamp, a buy button, plus and minus quantity buttons, and two badges that take turns showing a
 * limited mark or a remaining count. Begin registers the three buttons with the menu controller in
 * eBtn order and styles the seven fonts, and the menu button setters rely on that registration.
 * SetStamp and SetPlusBtn record visibility in _stamp, _add and _sub, and Open reapplies those
 * flags after base.Open. The two badges share one position and hand playback positions across
 * through GetPlayBackPos and ChangeDisp.
 */
using System;
using UnityEngine;

//--------------------------------
// 課金画面詳細クラス
//--------------------------------
public class CguiPcPurInfo : CguiAe {
	enum eLayer {
		bonus,
		nokori,
		add,
		sub,
	}
	enum eChild {
		gentei,           // 限定プレゼント
		nokori,           // 限定nokori表示
		update,
		stamp,            // 购入済み
		item,             // 商品
		btn,              // 購入する
		add,              // ＋ボタン
		sub,              // －ボタン
	}
	enum eFont {
		name,             // 商品名
		price,            // ¥
		money,            // 数字
		val,              // 数值
		explain1,         // 説明
		explain2,         // 説明
		explain3,
	}

	public enum eBtn {
		buy,
		add,
		sub,
		num
	}
	
	/// <summary>
	/// Cached visibility of the stamp and of the plus and minus buttons; SetStamp and SetPlusBtn
	/// write them, and Open reads them back.
	/// </summary>
	bool			_stamp;
	bool			_add;
	bool			_sub;
	/// <summary>
	/// Horizontal step per digit that SetValue uses to place the currency text.
	/// </summary>
	const float cValOfs = 13.5f;
	public CguiPcPurInfo() {}
	
	public float playBackPos {
		get { return _ae.PlaybackPos; }
	}

	// 説明
	public void SetExplain(string explain) {
		if (explain == null) explain = string.Empty;

		// Only the first two lines are used: "a\nb\nc" puts "a" in explain1 and "b" in explain2
		// and drops "c". A single line clears explain2. explain3 is set only by SetExplain2.
		string[] str = explain.Split('\n');

		for (int i = 0; i < 2; i++) {
			CfontObject font = _fontCtrl.GetFontObject((int)eFont.explain1 + i);
			if (font != null) {
				if (i < str.Length) {
					font.SetText(str[i]);
				} else {
					font.SetText(string.Empty);
				}
			}
		}
	}
	public void SetBtnEnabled(bool enabled) {
		_childInfo[(int)eChild.btn].gui.GetButtonCtrl().SetBtnEnable(enabled);
	}
	/// <summary>
	/// Only tints the buy button, to half brightness gray when disabled; SetBtnEnabled switches its
	/// input.
	/// </summary>
	public void SetEnable(bool enabled) {  //handleの時よばれます
		if (enabled) {
			_childInfo[(int)eChild.btn].gui.SetMasterColor(Color.white); 
		}
		else {
			_childInfo[(int)eChild.btn].gui.SetMasterColor(new Color(0.5f, 0.5f, 0.5f)); 
		}
	}
	/// <summary>
	/// Picks which quantity buttons are live from btn, multipl and nokori; later checks override
	/// earlier ones. btn false hides both; multipl 1 hides minus; multipl 9, or a positive nokori
	/// reached by multipl, hides plus; nokori 0 hides both. Example: btn true, multipl 3, nokori 3
	/// shows minus and hides plus. With a negative nokori, 9 is the only cap. The result is cached
	/// in _add and _sub for Open.
	/// </summary>
	public void SetPlusBtn(bool btn,int multipl,int nokori) {

		if (!btn) {
			_childInfo[(int)eChild.add].gui.Hide(true);
			_childInfo[(int)eChild.sub].gui.Hide(true);
			_menuCtrl.SetBtnEnable((int)eBtn.add, false);
			_menuCtrl.SetBtnEnable((int)eBtn.sub, false);
			_add = false;
			_sub = false;   
		}

		if (multipl == 1) { 
			_menuCtrl.ClearBtnAll();
			_childInfo[(int)eChild.sub].gui.Hide(true);
			_menuCtrl.SetBtnEnable((int)eBtn.sub, false);
			_sub = false;
		}
		else if (btn) {
			_childInfo[(int)eChild.sub].gui.Hide(false);
			_childInfo[(int)eChild.sub].gui.Play(0, 0);
			_menuCtrl.SetBtnEnable((int)eBtn.sub, true);
			_sub = true;
		}

		// nokori > 0 leaves out both the negative case and the zero case; the next block handles
		// zero.
		if ((multipl == 9)  || ((nokori > 0 ) && (multipl >= nokori))) {
			_menuCtrl.ClearBtnAll();
			_childInfo[(int)eChild.add].gui.Hide(true);
			_menuCtrl.SetBtnEnable((int)eBtn.add, false);
			_add = false;
		}
		else if(btn) {
			_childInfo[(int)eChild.add].gui.Hide(false);  // 商品ボタン
			_childInfo[(int)eChild.add].gui.Play(0, 0);
			_menuCtrl.SetBtnEnable((int)eBtn.add, true);
			_add = true;
		}
		if (nokori == 0) {
			_childInfo[(int)eChild.add].gui.Hide(true);
			_childInfo[(int)eChild.sub].gui.Hide(true);
			_menuCtrl.SetBtnEnable((int)eBtn.add, false);
			_menuCtrl.SetBtnEnable((int)eBtn.sub, false);
			_add = false;
			_sub = false;
			_menuCtrl.ClearBtnAll();
		}

	}
	/// <summary>
	/// Reads the animation position of the limited badge when limit is true, otherwise of the
	/// remaining badge, so a caller can pass it to ChangeDisp when switching.
	/// </summary>
	public float GetPlayBackPos(bool limit) {
		float value = 0;
		CguiChangeSprite cs0 = _childInfo[(int)eChild.gentei].gui as CguiChangeSprite;
		CguiChangeSprite cs1 = _childInfo[(int)eChild.nokori].gui as CguiChangeSprite;
		if (limit) {
			value = cs0.GetAe().PlaybackPos;
		}else {
			value = cs1.GetAe().PlaybackPos;
		}
		return value;
	}
	/// <summary>
	/// Shows exactly one badge. The limited badge is first moved onto the remaining badge's
	/// position so both appear in the same place, then resumes at playbackpos.
	/// </summary>
	public void ChangeDisp(bool limit, float playbackpos) {
		CguiChangeSprite cs0 = _childInfo[(int)eChild.gentei].gui as CguiChangeSprite;
		CguiChangeSprite cs1 = _childInfo[(int)eChild.nokori].gui as CguiChangeSprite;
		cs0.SetLayerActive(0, limit);
		cs1.SetLayerActive(0, !limit);
		if (limit) {
			_childInfo[(int)eChild.gentei].gui.SetPosition(_childInfo[(int)eChild.nokori].gui.GetPosition());
			cs0.Play(0, playbackpos);
		}else {
			cs1.Play(0, playbackpos);
		}
	}
	public void SetActiveLimit(bool active, float playbackpos) {
		CguiChangeSprite cs0 = _childInfo[(int)eChild.gentei].gui as CguiChangeSprite;
		cs0.SetLayerActive(0, active); 
	}
	public void SetNokori(int val, float playbackpos) {
		// A negative val hides the remaining badge, but the number is still written into the first
		// child of its first child.
		bool active = val >= 0;
		CguiChangeSprite cs1 = _childInfo[(int)eChild.nokori].gui as CguiChangeSprite;
		cs1.SetLayerActive(0, active);
		CguiParent cgui = cs1.GetChild(0) as CguiParent;
		CguiNumberBase num = cgui.GetChild(0) as CguiNumberBase;
		num.SetValue(val, 0);
	} 

	//--------------------------------
	// 商品画像
	public virtual void SetItem(Sprite sp) {
		CguiCoItemSet itemSet = _childInfo[(int)eChild.item].gui as CguiCoItemSet;
		itemSet.SetItem(sp, 0, eItemCategory.mat);
	}
	public void SetItemNum(int num) {
		CguiCoItemSet itemSet = _childInfo[(int)eChild.item].gui as CguiCoItemSet;
		itemSet.SetValue(num);
	}
	public void SetBonus(bool bonus) {
		_ae.SetLayerActive(ConvLayerIdx((int)eLayer.bonus), bonus);
	}
	
	//--------------------------------
	// 名称
	public void SetName(string str) {
		if (str != null) {
			CfontObject font = _fontCtrl.GetFontObject((int)eFont.name);
			font.SetText(str);
		}
	}
	//--------------------------------
	// 値段
	public void SetValue(int value, bool purchase, bool en = false) {
		CfontObject val  = _fontCtrl.GetFontObject((int)eFont.val);
		// A value of 0 clears all three price fonts.
		if (value == 0){
			// The local names cross the enum: price holds the money font and money holds the price
			// font.
			CfontObject price = _fontCtrl.GetFontObject((int)eFont.money);
			CfontObject money = _fontCtrl.GetFontObject((int)eFont.price);
			price.SetText(string.Empty);      // 課金商品ではない場合
			money.SetText(string.Empty);      // 課金商品ではない場合
			val.SetText(string.Empty);        // 課金商品ではない場合
			return;
		}

		if (purchase) {
			CfontObject price = _fontCtrl.GetFontObject((int)eFont.money);
			// Shifts the money font one step per digit away from two digits: 5 gives (2-1)*13.5 =
			// 13.5, 30 gives 0, 150 gives -13.5.
			float ofs = (2 - value.ToString("D").Length) * cValOfs;  // cValOfs:13.5
			Vector3 pos = price.transform.localPosition;
			pos.x = ofs;
			price.transform.localPosition = pos;
			price.SetText("NT$.");
			CfontObject money = _fontCtrl.GetFontObject((int)eFont.price);
			money.SetText(Cserver.GetMasterTextText(112));  //新台幣
			val.SetText(value.ToString());
		}
		else {
			CfontObject price = _fontCtrl.GetFontObject((int)eFont.money);
			price.SetText(string.Empty);
			
			CfontObject money = _fontCtrl.GetFontObject((int)eFont.price);
			// In this branch en picks the label and the suffix added to the number; with en set
			// the label is cleared.
			if (!en){
				money.SetText("虹玉");
			}
			else {
				money.SetText(string.Empty);
			}
			string str = value.ToString();
			if (!en){
				str += "個";
			}else{
				str += "エン";
			}
			val.SetText(str);
		}
	}
	//--------------------------------
	// スタンプ
	public void PlayStamp(float playBackPos) {
		_childInfo[(int)eChild.stamp].gui.Play(0, playBackPos);
	}
	public void WaitStamp() {
	}
	/// <summary>
	/// Kept in _stamp so Open shows or hides the stamp again; showing it restarts its animation
	/// from 0.
	/// </summary>
	public void SetStamp(bool stamp) {
		if (stamp) {
			_childInfo[(int)eChild.stamp].gui.Hide(false);
			_childInfo[(int)eChild.stamp].gui.Play(0, 0.0f);
		}
		else {
			_childInfo[(int)eChild.stamp].gui.Hide(true);
		}
		_stamp = stamp;
	}
	//--------------------------------
	public override void Open(float time = 0.0f) {
		// ボタン
		CguiCoItemSet itemSet = _childInfo[(int)eChild.item].gui as CguiCoItemSet;
		itemSet.SetNotActive();
		
		base.Open(time);
		
		// Visibility and button enable state are rebuilt from the cached flags here. The update
		// child is always hidden, and the visible plus and minus animations restart from 0.
		_childInfo[(int)eChild.stamp].gui.Hide(!_stamp);

		_childInfo[(int)eChild.update].gui.Hide(true);

		_childInfo[(int)eChild.add].gui.Hide(!_add);
		_childInfo[(int)eChild.sub].gui.Hide(!_sub);
		_menuCtrl.SetBtnEnable((int)eBtn.add, _add);
		_menuCtrl.SetBtnEnable((int)eBtn.sub, _sub);
		if (_add) _childInfo[(int)eChild.add].gui.Play(0, 0);  // + button
		if (_sub) _childInfo[(int)eChild.sub].gui.Play(0, 0);  // - button
	}
	//--------------------------------
	// 初期化
	protected override void Init() {
		base.Init();
	}
	//--------------------------------
	protected override void Begin() {
		base.Begin();
		// Three menu buttons, each registered under its eBtn value and reporting that same value
		// as its id.
		_menuCtrl.InitSetBtnNum((int)eBtn.num);           // 3 ボタンの数

		_menuCtrl.SetBtnInfo((int)eBtn.buy, _childInfo[(int)eChild.btn].gui.GetButtonCtrl(), (int)eBtn.buy);
		_menuCtrl.SetBtnInfo((int)eBtn.add, _childInfo[(int)eChild.add].gui.GetButtonCtrl(), (int)eBtn.add);
		_menuCtrl.SetBtnInfo((int)eBtn.sub, _childInfo[(int)eChild.sub].gui.GetButtonCtrl(), (int)eBtn.sub);

		CguiChangeSprite cs = _childInfo[(int)eChild.sub].gui as CguiChangeSprite;
		cs.SetSprite(0,1);
		_ae.SetLayerPosition(ConvLayerIdx((int)eLayer.nokori), new Vector3(0, 0, -15));
		FontSetting();
	}

	protected virtual void FontSetting() {
		float font_size = 16;
		
		CfontObject font = _fontCtrl.GetFontObject(0);
		font.SetFontSize(font_size);//設置字號大小
		font.SetAnchor(eFontAnchor.ml);//設置錨點
		font.SetOutline(true);//圍邊開關
		font.SetOutlineOffset(new Vector2(1, 1));//圍邊偏移量  此為右下移動1.0
		font.SetOutlineColor(new Color(0, 10.0f / 255.0f, 63.0f / 255.0f));   // 圍邊顏色 RGBA
		font.SetAlphaReflection(true);
		
		
		font = _fontCtrl.GetFontObject(1);
		font.SetFontSize(18);
		font.SetAnchor(eFontAnchor.ml);
		font.SetOutline(true);
		font.SetOutlineOffset(new Vector2(1, 1));
		font.SetOutlineColor(new Color(0, 10.0f / 255.0f, 63.0f / 255.0f));
		font.SetAlphaReflection(true);

		font = _fontCtrl.GetFontObject(2);
		font.SetFontSize(18);
		font.SetAnchor(eFontAnchor.ml);
		font.SetOutline(true);
		font.SetOutlineOffset(new Vector2(1, 1));
		font.SetOutlineColor(new Color(0, 10.0f / 255.0f, 63.0f / 255.0f));
		font.SetAlphaReflection(true);

		font = _fontCtrl.GetFontObject(3);
		font.SetFontSize(16);
		font.SetAnchor(eFontAnchor.mr);
		font.SetOutline(true);
		font.SetOutlineOffset(new Vector2(1, 1));
		font.SetOutlineColor(new Color(0, 10.0f / 255.0f, 63.0f / 255.0f));
		font.SetAlphaReflection(true);

		font = _fontCtrl.GetFontObject(4);
		font.SetFontSize(14);
		font.SetAnchor(eFontAnchor.ml);
		font.SetOutline(true);
		font.SetOutlineOffset(new Vector2(1, 1));
		font.SetOutlineColor(new Color(0, 10.0f / 255.0f, 63.0f / 255.0f));
		font.SetAlphaReflection(true);

		font = _fontCtrl.GetFontObject(5);
		font.SetFontSize(14);
		font.SetAnchor(eFontAnchor.ml);
		font.SetOutline(true);
		font.SetOutlineOffset(new Vector2(1, 1));
		font.SetOutlineColor(new Color(0, 10.0f / 255.0f, 63.0f / 255.0f));
		font.SetAlphaReflection(true);

		font = _fontCtrl.GetFontObject(6);
		font.SetFontSize(20);
		font.SetAnchor(eFontAnchor.ul);
		font.SetOutline(true);
		font.SetOutlineOffset(new Vector2(1, 1));
		font.SetOutlineColor(new Color(0, 10.0f / 255.0f, 63.0f / 255.0f));
		font.SetAlphaReflection(true);
	}

	/// <summary>
	/// LiBao shows layer 3 and hides layer 2; any other type, including the default purchase, does
	/// the reverse. These are raw layer numbers, not eLayer values.
	/// </summary>
	public void SetBacktype(CpurchaseView.eType type=CpurchaseView.eType.purchase) {
		if (type == CpurchaseView.eType.LiBao) {
			_ae.SetLayerActive(ConvLayerIdx(3), true);
			_ae.SetLayerActive(ConvLayerIdx(2), false);
		} else {
			_ae.SetLayerActive(ConvLayerIdx(3), false);
			_ae.SetLayerActive(ConvLayerIdx(2), true);
		}
	}

	/// <summary>
	/// Unlike SetExplain, the whole string goes to explain3 without splitting.
	/// </summary>
	public void SetExplain2(string explain) {
		if (explain == null) explain = string.Empty;
		CfontObject font = _fontCtrl.GetFontObject((int)eFont.explain3);
		font.SetText(explain);
	}
}
