using System.Collections.Generic;
using mt.ui;
using UnityEngine;

/// <summary>
/// The common dialog: a title, a text that its pad scrolls, and its CguiGaBtnDlg children as
/// buttons, numbered in child order.
/// </summary>
public class CguiCoDlgConv : CguiAe
{
	/// <summary>
	/// The title sprites, in the order of the change sprites.
	/// </summary>
	public enum eTitle
	{
		confirm,
	}

	private enum eFont
	{
		title,
		text,
	}

	/// <summary>
	/// The pad that scrolls the text.
	/// </summary>
	[SerializeField]
	private CbuttonCtrl			_pad = null;

	private CguiGaBtnDlg[]		_btn = new CguiGaBtnDlg[ 0 ];
	private int[]				_se = new int[ 0 ];
	private int					_btnNum = 0;

	/// <summary>
	/// Shows a title text.
	/// </summary>
	public void SetTitle( string title )
	{
		SetFontText( eFont.title, title );
	}

	/// <summary>
	/// Shows a title sprite.
	/// </summary>
	public void SetTitle( eTitle title )
	{
		SetFontText( eFont.title, string.Empty );
		if( (int)title < _changeSprite.Length ){
			_ae.SetLayerSprite( ConvLayerIdx( 0 ), _changeSprite[ (int)title ] );
		}
	}

	/// <summary>
	/// Shows the text.
	/// </summary>
	public void SetText( string text )
	{
		SetFontText( eFont.text, text );
	}

	/// <summary>
	/// Shows the first num buttons; the rest are hidden and take no touches.
	/// </summary>
	public void SetButtonNum( int num )
	{
		_btnNum = num;
		for( int i=0; i<_btn.Length; i++ ){
			_btn[ i ].Hide( i >= num );
			if( _btn[ i ].GetButtonCtrl() != null ){
				_btn[ i ].GetButtonCtrl().SetBtnEnable( i < num );
			}
		}
	}

	/// <summary>
	/// Sets a button's plate and word, and whether it takes touches.
	/// </summary>
	public void ButtonSetting( int btnNo, CguiGaBtnDlg.eTexture button, CguiGaBtnDlg.eTexture moji, bool enable = true )
	{
		if( btnNo < 0 || btnNo >= _btn.Length ){
			return;
		}
		_btn[ btnNo ].SetTextureButton( button );
		_btn[ btnNo ].SetTextureMoji( moji );
		if( _btn[ btnNo ].GetButtonCtrl() != null ){
			_btn[ btnNo ].GetButtonCtrl().SetBtnEnable( enable );
		}
	}

	/// <summary>
	/// Sets the sound a button plays when pushed.
	/// </summary>
	public void SetSE( int btnNo, int seId )
	{
		if( btnNo >= 0 && btnNo < _se.Length ){
			_se[ btnNo ] = seId;
		}
	}

	/// <summary>
	/// Hands the text's pad the input gate.
	/// </summary>
	public void SetPadEventSystem( CmtUIEventSystem eventSystem )
	{
		if( _pad != null ){
			_pad.SetEventSystem( eventSystem );
		}
	}

	/// <summary>
	/// The number of the button pushed this frame, or -1.
	/// </summary>
	public int GetPushBtn()
	{
		for( int i=0; i<_btn.Length && i<_btnNum; i++ ){
			CbuttonCtrl ctrl = _btn[ i ].GetButtonCtrl();
			if( ctrl != null && ctrl.IsPush() ){
				return i;
			}
		}
		return -1;
	}

	private void SetFontText( eFont font, string text )
	{
		if( _fontCtrl != null && _fontCtrl.GetFontObject( (int)font ) != null ){
			_fontCtrl.GetFontObject( (int)font ).SetText( text );
		}
	}

	protected override void Init()
	{
		base.Init();
		List<CguiGaBtnDlg> btn = new List<CguiGaBtnDlg>();
		for( int i=0; i<_childInfo.Length; i++ ){
			CguiGaBtnDlg dlgBtn = _childInfo[ i ].gui as CguiGaBtnDlg;
			if( dlgBtn != null ){
				btn.Add( dlgBtn );
			}
		}
		_btn = btn.ToArray();
		_se = new int[ _btn.Length ];
		for( int i=0; i<_se.Length; i++ ){
			_se[ i ] = -1;
		}
		_btnNum = _btn.Length;
	}

	/// <summary>
	/// A pushed button plays its sound.
	/// </summary>
	protected override void Run()
	{
		base.Run();
		int push = GetPushBtn();
		if( push != -1 && _se[ push ] != -1 ){
			CsoundManagerCri.Instance.Play( _se[ push ], false );
		}
	}
}
