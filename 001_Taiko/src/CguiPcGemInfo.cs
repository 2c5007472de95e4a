/*
 * Shows the player's paid and free gem counts, plus two labelled buttons that appear and disappear
 * together with two layers. Begin styles the two label fonts and the two value fonts, labels and
 * registers the two buttons, then reads the current counts from the user data and draws them. Run
 * polls the user data on every active frame and redraws only when a count differs from the copy
 * cached in `_pay` and `_free`. SetTitle swaps the title layer sprite according to the purchase
 * view type. setLibao toggles layers 0 and 1 and both buttons as one group.
 */
using UnityEngine;

public class CguiPcGemInfo : CguiAe
{
	/// <summary>
	/// Last paid count seen. Run compares against it so the text is only rewritten when the value
	/// changes.
	/// </summary>
	private int		_pay;						//!< 有償ジェム.
	private int		_free;						//!< 無償ジェム.

	/// <summary>
	/// Values are used directly as font object indices in `_fontCtrl`. The label fonts are anchored
	/// middle-left and the value fonts middle-right.
	/// </summary>
	private enum eFont {
		pay,
		val_pay,
		free,
		val_free,
	}

	private enum eLayer {
		title,
	}

	/// <summary>
	/// Each value is both a `_childInfo` index and the button id given to the menu control. `num`
	/// (2) is the button count passed to InitSetBtnNum.
	/// </summary>
	private enum eBtn {
		seaBtn,
		fishBtn,
		num,
	}

	// 初期設定.
	protected override void Begin()
	{
		base.Begin();

		CfontObject	fontObj = _fontCtrl.GetFontObject( (int)eFont.pay );
		fontObj.SetFontSize( 20 );
		fontObj.SetAnchor( eFontAnchor.ml );
		// The label is built by joining two master text entries.
		fontObj.SetText( Cserver.GetMasterTextText((long)110) + Cserver.GetMasterTextText((long)13) );
		fontObj.SetOutline(true);
		fontObj.SetOutlineOffset( new Vector2( 1f, 1f ) );
		fontObj.SetOutlineColor( new Color( 0f, 10f / 255f, 63f / 255f ) ) ;
		
		fontObj = _fontCtrl.GetFontObject( (int)eFont.val_pay );
		fontObj.SetFontSize( 21 );
		fontObj.SetAnchor( eFontAnchor.mr );
		fontObj.SetOutline(true);
		fontObj.SetOutlineOffset( new Vector2( 1f, 1f ) );
		fontObj.SetOutlineColor( new Color( 0f, 10f / 255f, 63f / 255f ) ) ;
		
		fontObj = _fontCtrl.GetFontObject( (int)eFont.free );
		fontObj.SetFontSize( 20 );
		fontObj.SetAnchor( eFontAnchor.ml );
		fontObj.SetText( Cserver.GetMasterTextText((long)111) + Cserver.GetMasterTextText((long)13) );
		fontObj.SetOutline(true);
		fontObj.SetOutlineOffset( new Vector2( 1f, 1f ) );
		fontObj.SetOutlineColor( new Color( 0f, 10f / 255f, 63f / 255f ) ) ;
		
		fontObj = _fontCtrl.GetFontObject( (int)eFont.val_free );
		fontObj.SetFontSize( 21 );
		fontObj.SetAnchor( eFontAnchor.mr );
		fontObj.SetOutline(true);
		fontObj.SetOutlineOffset( new Vector2( 1f, 1f ) );
		fontObj.SetOutlineColor( new Color( 0f, 10f / 255f, 63f / 255f ) ) ;
		
		// 文言なしボタン.
		CguiChangeSprite bg;
		bg = _childInfo[(int)eBtn.seaBtn].gui as CguiChangeSprite;
		bg.SetFont( 0, "深海寶藏", 20, eFontAnchor.mc );

		bg = _childInfo[(int)eBtn.fishBtn].gui as CguiChangeSprite;
		bg.SetFont( 0, "大漁禮包", 20, eFontAnchor.mc );

		// ボタン.
		_menuCtrl.ClearBtnAll();
		// The old buttons are cleared and the count is set before the SetBtnInfo calls register
		// each child's button control.
		_menuCtrl.InitSetBtnNum( (int)eBtn.num );
		_menuCtrl.SetBtnInfo((int)eBtn.seaBtn, _childInfo[(int)eBtn.seaBtn].gui.GetButtonCtrl(), (int)eBtn.seaBtn);
		_menuCtrl.SetBtnInfo((int)eBtn.fishBtn, _childInfo[(int)eBtn.fishBtn].gui.GetButtonCtrl(), (int)eBtn.fishBtn);

		// 所有ジェム.
		_pay = CuserStatus.GetUserData().payDia;
		_free = CuserStatus.GetUserData().freeDia;
		SetValue( _pay, _free );
	}
	// アクティブ動作.
	protected override void Run()
	{
		base.Run();

		// 所有ジェム.
		int pay = CuserStatus.GetUserData().payDia;
		int free = CuserStatus.GetUserData().freeDia;
		// The cache is updated after the check on every frame, so one change triggers exactly one
		// redraw.
		if ( pay != _pay || free != _free ) {
			SetValue( pay, free );
		}
		_pay = pay;
		_free = free;
	}

	/*================================================================================*/
	// 値の設定.
	public void SetValue( int pay, int free )
	{
		CfontObject fontObj = _fontCtrl.GetFontObject( (int)eFont.val_pay );
		// Only the displayed value is capped at six digits: 1234567 is drawn as 999999. The
		// caller's variable, and so `_pay` and `_free`, keep the uncapped value.
		if ( pay > 999999 ) { pay = 999999; }
		fontObj.SetText( pay.ToString() );

		CfontObject fontObj2 = _fontCtrl.GetFontObject( (int)eFont.val_free );
		if ( free > 999999 ) { free = 999999; }
		fontObj2.SetText( free.ToString() );
	}
	// タイトルの設定.
	public void SetTitle( CpurchaseView.eType type )
	{
		// Types whose integer value is 5 or more are ignored. Values 0 to 4 index `_changeSprite`
		// directly.
		if ( (int)type >= 5 ) { return; }
		_ae.SetLayerSprite( ConvLayerIdx((int)eLayer.title), _changeSprite[(int)type] );
	}
	//礼包標題是否顯示
	public void setLibao( bool btn) {
		// Layers 0 and 1 are raw indices and are not passed through ConvLayerIdx. Passing `!btn`
		// to Hide means true shows both buttons.
		_ae.SetLayerActive( 0, btn );
		_ae.SetLayerActive( 1, btn );
		
		_childInfo[(int)eBtn.seaBtn].gui.Hide( !btn );
		_childInfo[(int)eBtn.fishBtn].gui.Hide( !btn );
	}
}
