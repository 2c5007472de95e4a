using UnityEngine;

/// <summary>
/// The reward effect of a currency purchase: a burst of gems. Setup readies the effect manager's
/// layers for them; Create throws the given number of gems, each from a place of its own, over the
/// purchase view, or over the screen for a purchase that is resubmitted away from the shop.
/// </summary>
public class CiapEffectManager : MonoBehaviour
{
	/// <summary>
	/// The effect of one gem.
	/// </summary>
	[SerializeField]
	private GameObject		_gem = null;

	/// <summary>
	/// The effect manager's layer of the gems over the purchase view, and over the screen.
	/// </summary>
	[SerializeField]
	private int				_viewLayer = 6;
	[SerializeField]
	private int				_screenLayer = 7;

	/// <summary>
	/// How far from the centre the gems start.
	/// </summary>
	[SerializeField]
	private Vector2			_spread = new Vector2( 200f, 300f );

	/// <summary>
	/// Lets the gems' layers play at their own speed and size.
	/// </summary>
	public void Setup()
	{
		int[] layers = { _viewLayer, _screenLayer };
		for( int i=0; i<layers.Length; i++ ){
			CeffectManager.Instance.SetLayerPause( layers[ i ], false );
			CeffectManager.Instance.SetLayerSpeed( layers[ i ], 1f );
			CeffectManager.Instance.SetLayerScale( layers[ i ], 1f );
		}
	}

	/// <summary>
	/// Throws num gems over the purchase view (purchaseView) or over the screen.
	/// </summary>
	public void Create( int num, bool purchaseView )
	{
		int layer = purchaseView ? _viewLayer : _screenLayer;
		for( int i=0; i<num; i++ ){
			int playID = CeffectManager.Instance.Play( _gem, 0f, layer );
			CeffectManager.Instance.SetPosition( playID, new Vector3( Random.Range( -_spread.x, _spread.x ), Random.Range( -_spread.y, _spread.y ), 0f ) );
		}
	}
}
