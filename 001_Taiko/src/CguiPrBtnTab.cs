using UnityEngine;

/// <summary>
/// Tab button of the present box's upper frame. Child 0 is the update marker, child 1 a sprite
/// changer with the layers btn01, btn02 and txt.
/// </summary>
public class CguiPrBtnTab : CguiAe
{
	private enum eChild
	{
		updIcn,
		tab,
		num
	}

	public enum eTabType
	{
		money,
		item,
		other,
		num
	}

	private enum eTabLayer
	{
		btn01,
		btn02,
		txt,
		num
	}

	private enum eTabSprite
	{
		btn_select,
		btn_idle,
		txt_money,
		txt_item,
		txt_other
	}

	private bool _select;
	private bool _iconEnable;

	/// <summary>
	/// Shows the tab's caption: the text sprites follow the two button sprites.
	/// </summary>
	public void SetTabType( eTabType type )
	{
		CguiChangeSprite gui = _childInfo[(int)eChild.tab].gui as CguiChangeSprite;
		int si = (int)eTabSprite.txt_money;
		switch( type ){
		case eTabType.item:		si = (int)eTabSprite.txt_item;	break;
		case eTabType.other:	si = (int)eTabSprite.txt_other;	break;
		}
		gui.SetSprite( (int)eTabLayer.txt, si );
	}

	/// <summary>
	/// Shows the tab selected or idle; the second button layer is shown only while selected.
	/// </summary>
	public void SetSelect( bool select )
	{
		_select = select;
		CguiChangeSprite gui = _childInfo[(int)eChild.tab].gui as CguiChangeSprite;
		int si = _select ? (int)eTabSprite.btn_select : (int)eTabSprite.btn_idle;
		gui.SetSprite( (int)eTabLayer.btn01, si );
		gui.SetSprite( (int)eTabLayer.btn02, si );
		gui.SetLayerActive( (int)eTabLayer.btn02, _select );
	}

	/// <summary>
	/// Shows or hides the update marker.
	/// </summary>
	public void SetUpdateIcon( bool enable )
	{
		_iconEnable = enable;
		_childInfo[(int)eChild.updIcn].gui.Hide( !_iconEnable );
	}

	/// <summary>
	/// Opening may reset the layers, so the kept selection and marker are applied again.
	/// </summary>
	public override void Open( float time = 0.0f )
	{
		base.Open( time );
		CguiChangeSprite gui = _childInfo[(int)eChild.tab].gui as CguiChangeSprite;
		gui.SetLayerActive( (int)eTabLayer.btn02, _select );
		_childInfo[(int)eChild.updIcn].gui.Hide( !_iconEnable );
	}
}
