/// <summary>
/// One window of the gacha carousel: the player's balance of what the gacha is paid with (left and
/// right), the box state and the resets left. Fonts: 0 left label, 1 left count, 2 right label,
/// 3 right count, 4 box draws left, 5 resets left. Layers: 0 left icon, 1 right icon, 2 gacha
/// type (a change sprite per CgachaData.eGachaType), 3 box, 4 unlimited resets.
/// </summary>
public class CguiGacList : CguiChangeSprite
{
	private enum eFont
	{
		leftLabel,
		leftCount,
		rightLabel,
		rightCount,
		box,
		nokori,
	}

	private enum eLayer
	{
		leftIcon,
		rightIcon,
		type,
		box,
		unlimited,
	}

	/// <summary>
	/// Shows the left balance: its icon and label, and the count; nothing for ePayType.non.
	/// </summary>
	public void SetLeftWindow( Cgacha.ePayType type, long itemID, UnityEngine.Sprite icon, string label, int count )
	{
		SetWindow( eLayer.leftIcon, eFont.leftLabel, eFont.leftCount, type, icon, label, count );
	}

	/// <summary>
	/// Shows the right balance: its icon and label, and the count; nothing for ePayType.non.
	/// </summary>
	public void SetRightWindow( Cgacha.ePayType type, long itemID, UnityEngine.Sprite icon, string label, int count )
	{
		SetWindow( eLayer.rightIcon, eFont.rightLabel, eFont.rightCount, type, icon, label, count );
	}

	private void SetWindow( eLayer layer, eFont labelFont, eFont countFont, Cgacha.ePayType type, UnityEngine.Sprite icon, string label, int count )
	{
		bool show = type != Cgacha.ePayType.non && ( icon != null || !string.IsNullOrEmpty( label ) );

		SetSprite( (int)layer, icon );
		SetLayerActive( (int)layer, show && icon != null );
		SetText( (int)labelFont, show ? label : "" );
		SetText( (int)countFont, show ? count.ToString() : "" );
	}

	/// <summary>
	/// Shows the type's picture.
	/// </summary>
	public void SetType( CgachaData.eGachaType type )
	{
		SetSprite( (int)eLayer.type, (int)type );
	}

	/// <summary>
	/// Shows the box and its draws left out of its size, or hides it.
	/// </summary>
	public void SetBoxData( bool box, int num, int max )
	{
		SetLayerActive( (int)eLayer.box, box );
		SetText( (int)eFont.box, box ? num + "/" + max : "" );
	}

	/// <summary>
	/// Shows the mark of unlimited resets, or hides it.
	/// </summary>
	public void SetResetUnlimited( bool unlimited )
	{
		SetLayerActive( (int)eLayer.unlimited, unlimited );
	}

	/// <summary>
	/// Shows the resets left; a negative number shows none.
	/// </summary>
	public void SetNokori( int num )
	{
		SetText( (int)eFont.nokori, num >= 0 ? num.ToString() : "" );
	}
}
