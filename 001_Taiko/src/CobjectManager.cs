using System.Collections.Generic;

/// <summary>
/// The objects on the field by id: each Cobject registers itself while it lives.
/// </summary>
public class CobjectManager
{
	private static CobjectManager _objectMgr = new CobjectManager();

	private Dictionary<int, Cobject> _object = new Dictionary<int, Cobject>();

	public static CobjectManager Instance
	{
		get { return _objectMgr; }
	}

	/// <summary>
	/// Registers an object under its id.
	/// </summary>
	public void Entry( int objectID, Cobject obj )
	{
		_object[ objectID ] = obj;
	}

	/// <summary>
	/// Takes an object off, unless another has its id now.
	/// </summary>
	public void Remove( int objectID, Cobject obj )
	{
		Cobject entry;
		if( _object.TryGetValue( objectID, out entry ) && entry == obj ){
			_object.Remove( objectID );
		}
	}

	/// <summary>
	/// The object of an id, or null when none lives.
	/// </summary>
	public Cobject GetObject( int objectID )
	{
		Cobject obj;
		if( !_object.TryGetValue( objectID, out obj ) || obj == null ){
			return null;
		}
		return obj;
	}
}
