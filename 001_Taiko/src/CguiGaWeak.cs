using UnityEngine;

/// <summary>
/// The gauge on an object's weak point: the gauge layer shows the HP rate, and the damage layer
/// keeps the rate from before the last hits until the gauge's animation brings it down; the weak
/// layer shows while the weak point is open.
/// </summary>
public class CguiGaWeak : CguiAe
{
	private enum eLayer
	{
		gauge,
		damage,
		weak,
	}

	/// <summary>
	/// The share of the gauge that the damage layer falls a second.
	/// </summary>
	private const float			cAnimSpeed = 1f;

	private float				_rate = 1f;
	private float				_dispRate = 1f;
	private bool				_anim = false;

	/// <summary>
	/// Shows a rate on both layers, with no animation.
	/// </summary>
	public void ResetRate( float rate )
	{
		_rate = rate;
		_dispRate = rate;
		_anim = false;
		UpdateGauge();
	}

	/// <summary>
	/// Shows the HP rate; the damage layer keeps its rate.
	/// </summary>
	public void SetRate( float rate )
	{
		_rate = rate;
		UpdateGauge();
	}

	/// <summary>
	/// Brings the damage layer down to the HP rate: at once with skip, else by the animation.
	/// </summary>
	public void StartAnim( bool skip )
	{
		if( skip ){
			_dispRate = _rate;
		}
		_anim = !skip;
		UpdateGauge();
	}

	/// <summary>
	/// Shows or hides the weak layer.
	/// </summary>
	public void SetWeakEnable( bool weak )
	{
		_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.weak ), weak );
	}

	private void UpdateGauge()
	{
		_ae.SetLayerScale( ConvLayerIdx( (int)eLayer.gauge ), new Vector3( _rate, 1f, 1f ) );
		_ae.SetLayerScale( ConvLayerIdx( (int)eLayer.damage ), new Vector3( _dispRate, 1f, 1f ) );
	}

	protected override void Run()
	{
		base.Run();

		if( _anim ){
			float step = cAnimSpeed * Ctime.GetUpdate();
			if( Mathf.Abs( _dispRate - _rate ) <= step ){
				_dispRate = _rate;
				_anim = false;
			}else{
				_dispRate += _dispRate < _rate ? step : -step;
			}
			UpdateGauge();
		}
	}
}
