/*
 * Purchase-screen panel that shows legal-text layers and two law buttons. Begin sets the end
 * button's sprite, labels law1 and law2 from master text, and starts with law2 hidden. SetLaw and
 * SetDetail toggle text layers, and GetBtnEnable reports whether the end button is enabled.
 */
using UnityEngine;


//特商法部分（購入）
public class CguiPcLaw : CguiCoMnButton
{
	public enum eBtn {
		detail,
		end,
		law1,
		law2,
	}
	
	private enum eFont {
		sikin,
		tokutei,
	}
	
	private enum eLayer {
		d_03,
		d_04,
		detail
	}

	/*================================================================================*/
	/*! public.        */
	// 利用規約表示.
	public void SetLaw( bool visible )
	{
		_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.d_03 ), visible );
		// `d_04` is switched off on every call, whatever `visible` is.
		_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.d_04 ), false );
	}
	// 特定商取引法の表示.
	public void SetDetail( bool visible )
	{
		_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.detail ), visible );
	}
	// ボタン有効判定.
	public bool GetBtnEnable()
	{
		// Only the end button is checked. The other buttons do not affect the result.
		bool enable = _childInfo[(int)eBtn.end].gui.GetButtonCtrl().Enabled;
		return enable;
	}

	/*================================================================================*/
	//! override.
	// 初期設定.
	protected override void Begin()
	{
		base.Begin();
		CguiChangeSprite bg;
		bg = _childInfo[(int)eBtn.end].gui as CguiChangeSprite;
		bg.SetSprite( 0, 0 );

		bg = _childInfo[(int)eBtn.law1].gui as CguiChangeSprite;
		bg.SetFont( 0,
			Cserver.GetMasterTextText((long)113) + Cserver.GetMasterTextText((long)115), 16,
			eFontAnchor.mc );

		bg = _childInfo[(int)eBtn.law2].gui as CguiChangeSprite;
		bg.SetFont( 0,
			Cserver.GetMasterTextText((long)114) + Cserver.GetMasterTextText((long)115), 16,
			eFontAnchor.mc );

		// law2 is hidden at start, and nothing in this class shows it again.
		_childInfo[(int)eBtn.law2].gui.Hide( true );
	}
}
