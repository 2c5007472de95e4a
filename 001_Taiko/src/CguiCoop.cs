using UnityEngine;

/// <summary>
/// The line of a cooperation link, with its gauge (layer 0) stretched to the rate it is given.
/// </summary>
public class CguiCoop : CguiAe
{
	/// <summary>
	/// Shows a rate from 0 to 1 on the gauge.
	/// </summary>
	public void SetRate( float rate )
	{
		_ae.SetLayerScale( ConvLayerIdx( 0 ), new Vector3( rate, 1f, 1f ) );
	}
}
