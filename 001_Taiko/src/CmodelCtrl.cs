using UnityEngine;

/// <summary>
/// An object's model: its regions (the parts that can be aimed at) are points on it.
/// </summary>
public class CmodelCtrl : MonoBehaviour
{
	/// <summary>
	/// The region points, by region number.
	/// </summary>
	[SerializeField]
	private Transform[]		_region = new Transform[ 0 ];

	/// <summary>
	/// The world position of a region; the model's own position for a region it lacks.
	/// </summary>
	public Vector3 GetRegionPos( int regionNo )
	{
		if( regionNo < 0 || regionNo >= _region.Length || _region[ regionNo ] == null ){
			return transform.position;
		}
		return _region[ regionNo ].position;
	}
}
