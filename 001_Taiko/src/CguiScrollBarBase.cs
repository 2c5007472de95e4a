using UnityEngine;

/// <summary>
/// The bar beside a scrolled list: its thumb (layer 0) shows how far the list is scrolled.
/// </summary>
public class CguiScrollBarBase : CguiAe
{
	/// <summary>
	/// The length the thumb travels.
	/// </summary>
	private int					_length = 0;
	/// <summary>
	/// Whether the bar shows only while the list scrolls.
	/// </summary>
	private bool				_autoHide = false;

	/// <summary>
	/// Sets the length the thumb travels.
	/// </summary>
	public void SetScrollBarSize( int length )
	{
		_length = length;
	}

	/// <summary>
	/// Sets whether the bar shows only while the list scrolls (true) or always (false).
	/// </summary>
	public void SetScrollType( bool autoHide )
	{
		_autoHide = autoHide;
		if( !autoHide ){
			Hide( false );
		}
	}

	/// <summary>
	/// Places the thumb for a scroll rate from 0 (top) to 1 (end).
	/// </summary>
	public void SetScrollRate( float rate, bool scrolling )
	{
		_ae.SetLayerPosition( ConvLayerIdx( 0 ), new Vector3( 0f, _length * (0.5f - Mathf.Clamp01( rate )), 0f ) );
		if( _autoHide ){
			Hide( !scrolling );
		}
	}
}
