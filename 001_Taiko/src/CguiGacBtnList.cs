using UnityEngine;

/// <summary>
/// The gacha's buy buttons. Its children, numbered as eBtn, are the buttons; each shows the draws,
/// the price and the currency icon (fonts 0 draws, 1 price; layers 0 icon, 1 sold out, 2 publicity).
/// </summary>
public class CguiGacBtnList : CguiMenuBase
{
	/// <summary>
	/// The buttons, as the menu numbers them.
	/// </summary>
	public enum eBtn
	{
		btnLeft,
		btnRight,
		btnCenter,
	}

	/// <summary>
	/// Shows the two side buttons for two or more, or the centre one alone.
	/// </summary>
	public void SetupBtnNum( int num )
	{
		SetBtnView( eBtn.btnLeft, num > 1 );
		SetBtnView( eBtn.btnRight, num > 1 );
		SetBtnView( eBtn.btnCenter, num == 1 );
	}

	/// <summary>
	/// Shows one button's draws, price and currency; a sold-out button takes no touches.
	/// </summary>
	public void SetupBtnView( eBtn btn, int lotCnt, Cgacha.ePayType type, long itemID, Sprite icon, long cost, int publicity, bool soldOut )
	{
		CguiChangeSprite gui = _childInfo[ (int)btn ].gui as CguiChangeSprite;
		if( gui == null ){
			return;
		}
		gui.SetText( 0, lotCnt.ToString() );
		gui.SetText( 1, cost.ToString() );
		gui.SetSprite( 0, icon );
		gui.SetLayerActive( 1, soldOut );
		gui.SetLayerActive( 2, publicity != 0 );
		_menuCtrl.SetBtnEnable( (int)btn, !soldOut );
	}

	private void SetBtnView( eBtn btn, bool view )
	{
		_childInfo[ (int)btn ].gui.Hide( !view );
		_menuCtrl.SetBtnEnable( (int)btn, view );
	}
}
