/*
 * Wraps the product list. Every public method fetches child waku as CguiPcPurchasePt and forwards
 * its arguments and result unchanged. The class keeps no state of its own. Per-row setters take
 * idx for the row, and the getters taking pushBtn ask the child about a pressed button. The child
 * is fetched with an as cast, so a child of any other type gives null and each call then throws a
 * NullReferenceException.
 */
using UnityEngine;

//--------------------------------
// 商品リストクラス
//--------------------------------
public class CguiPcPurchase : CguiAe {
	/// <summary>
	/// waku has value 0, and it is the only child index every forwarder uses.
	/// </summary>
	enum eChild {
		waku,         // 商品リスト
	}
	public CguiPcPurchase() {}

	//　一応置いとく
	public void SetEnabled(bool enabled) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetEnabled(enabled);
	}
	public void UpdatePur() {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.UpdatePur();
	}
	//CguiPcPurchasePt.SetPurInfo
	public void SetPurInfo(int idx, string name, int val, bool bonus,int num,int itemID =0,int pay = 0) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetPurInfo(idx, name, val, bonus,num, itemID ,pay);
	}
	//CguiPcPurchasePt.SetPurInfo
	public void SetPurInfo2(int idx, bool limit, int nokori) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetPurInfo2(idx, limit, nokori);
	}
	//CguiPcPurchasePt.SetPurInfo
	public void SetStamp(int idx, bool stamp) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetStamp(idx, stamp);
	}
	//CguiPcPurchasePt.SetPurInfo
	public void SetEnable(int idx, bool enable) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetEnable(idx, enable);
	}
	//CguiPcPurchasePt.SetItem
	public void SetSprite(int idx, Sprite sp) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetSprite(idx, sp);
	}
	//CguiPcPurchasePt.SetPurInfo
	public void SetYen(int idx, bool yen) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetYen(idx, yen);
	}
	//CguiPcPurchasePt.SetPurInfo
	public void SetExplain(int idx, string explain)
	{
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetExplain(idx, explain);
	}

	//------------------------
	public void SetExplain2(int idx, string explain)
	{
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetExplain2(idx, explain);
	}
	//CguiPcPurchasePt.SetPurInfo   買入num的大小
	public void SetNum(int idx, int num) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetNum(idx, num);
	}
	//CguiPcPurchasePt.SetPurInfo
	public void SetPlusBtn(int idx, bool btn) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetPlusBtn(idx, btn);
	}
	//CguiPcPurchasePt.SetPurInfo
	public void SetTitle(CpurchaseView.eType type) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetTitle(type);
	}
	//CguiPcPurchasePt.SetPurInfo
	public void SetLaw(CpurchaseView.eType type) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetLaw(type);
	}
	//CguiPcPurchasePt.SetPurInfo
	public void SetDetail(bool visible) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetDetail(visible);
	}
	/// <summary>
	/// GetPayGem, GetEnable, GetYen and GetMultipl all take the same pushBtn value and return the
	/// child's answer as is.
	/// </summary>
	public int GetPayGem(int pushBtn) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		return purchasePt.GetPayGem(pushBtn);
	}
	public bool GetEnable(int pushBtn) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		return purchasePt.GetEnable(pushBtn);
	}
	//CguiPcPurchasePt.SetPurInfo
	public bool GetYen(int pushBtn) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		return purchasePt.GetYen(pushBtn);
	}

	public int GetMultipl(int pushBtn) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		return purchasePt.GetMultipl(pushBtn);
	}
	/// <summary>
	/// type is passed by ref, so the child can report a second value through it besides the
	/// returned button.
	/// </summary>
	public int GetPushBtn(ref int type) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		return purchasePt.GetPushBtn(ref type);
	}
	/// <summary>
	/// The lower and up button queries take no arguments; the child decides what they return.
	/// </summary>
	public int GetLowerBtn() {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		return purchasePt.GetLowerBtn();
	}
	public int GetUpBtn() {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		return purchasePt.GetUpBtn();
	}
	public bool GetBtnEnable() {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		return purchasePt.GetBtnEnable();
	}

	/// <summary>
	/// Both this and SetPadEventSystem pass an input object straight to the child without keeping a
	/// copy here.
	/// </summary>
	public void SetScrollPad(CbuttonCtrl pad) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetScrollPad(pad);
	}
	public void SetPadEventSystem(mt.ui.CmtUIEventSystem eventSystem) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetPadEventSystem(eventSystem);
	}
	/// <summary>
	/// type defaults to purchase and is forwarded with the count, so callers that omit it get the
	/// purchase type.
	/// </summary>
	public void InitSetObjectNum(int num, CpurchaseView.eType type = CpurchaseView.eType.purchase) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.InitSetObjectNum(num,type);
	}
	/// <summary>
	/// Takes no row index, so the flag goes to the list as a whole.
	/// </summary>
	public void SetLibao(bool btn) {
		CguiPcPurchasePt purchasePt = _childInfo[(int)eChild.waku].gui as CguiPcPurchasePt;
		purchasePt.SetLibao(btn);
	}
}
