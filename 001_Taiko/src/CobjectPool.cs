using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fixed number of object slots, each at its own depth. Objects are made from the pool's
/// prefabs: up front into a given slot, or on demand into a free one, where a request of higher
/// priority may take the slot of the lowest.
/// </summary>
public class CobjectPool : Ctransform
{
	/// <summary>
	/// One slot.
	/// </summary>
	protected struct sObj
	{
		public GameObject		obj;		// The object, or null.
		public bool				active;		// In use.
		public float			z;			// Depth.
		public int				type;		// Kind of object (CreateObject).
		public int				priority;	// Priority of the request that made it.
	}

	/// <summary>
	/// The prefabs that objects are made from, by number.
	/// </summary>
	[SerializeField]
	private GameObject[]		_resources = null;

	protected sObj[]			_obj = new sObj[ 0 ];
	protected bool				_pause = false;
	protected float				_speed = 1f;

	private List<GameObject>	_resList = new List<GameObject>();
	/// <summary>
	/// Whether a full pool may give the slot of a lower priority to a new request.
	/// </summary>
	private bool				_swap = false;
	/// <summary>
	/// Whether objects are made on demand.
	/// </summary>
	private bool				_dynamic = false;

	/// <summary>
	/// Whether the pool is paused.
	/// </summary>
	public bool GetPause()
	{
		return _pause;
	}

	/// <summary>
	/// The pool's speed.
	/// </summary>
	public float GetSpeed()
	{
		return _speed;
	}

	/// <summary>
	/// Adds a set of prefabs to the end of the list.
	/// </summary>
	public void AddResources( Cresources resources )
	{
		_resList.AddRange( resources.GetResources() );
	}

	/// <summary>
	/// Removes a set of prefabs from the list.
	/// </summary>
	public void RemoveResources( Cresources resources )
	{
		foreach( GameObject res in resources.GetResources() ){
			_resList.Remove( res );
		}
	}

	/// <summary>
	/// Destroys the object of a slot and frees it.
	/// </summary>
	public void Destroy( int objNo )
	{
		if( objNo < 0 || objNo >= _obj.Length ){
			return;
		}
		if( _obj[ objNo ].obj != null ){
			Object.Destroy( _obj[ objNo ].obj );
		}
		_obj[ objNo ].obj = null;
		_obj[ objNo ].active = false;
		InactiveTrigger( objNo );
	}

	/// <summary>
	/// Makes the slots: max of them, their depths spread from zMin to zMax. Returns the number made.
	/// </summary>
	protected virtual int InitObjectPool( int max, float zMin, float zMax, bool swap, bool dynamic )
	{
		_swap = swap;
		_dynamic = dynamic;
		_obj = new sObj[ max ];
		for( int i=0; i<max; i++ ){
			_obj[ i ].z = max > 1 ? zMin + (zMax - zMin) * i / (max - 1) : zMin;
		}
		return max;
	}

	/// <summary>
	/// Makes an object of a type from a prefab into a slot, unused until activated.
	/// </summary>
	protected virtual void CreateObject( int objNo, int type, int resNo )
	{
		if( objNo < 0 || objNo >= _obj.Length ){
			return;
		}
		if( _obj[ objNo ].obj != null ){
			Object.Destroy( _obj[ objNo ].obj );
		}
		_obj[ objNo ].obj = Make( resNo, objNo );
		_obj[ objNo ].type = type;
		_obj[ objNo ].active = false;
	}

	/// <summary>
	/// Makes an object from the prefab of a number into a free slot; returns the slot, or -1.
	/// </summary>
	protected int CreateDynamic( int resNo, int priority )
	{
		if( resNo < 0 || resNo >= _resList.Count ){
			return -1;
		}
		return CreateDynamic( _resList[ resNo ], priority );
	}

	/// <summary>
	/// Makes an object from a prefab into a free slot; returns the slot, or -1.
	/// </summary>
	protected int CreateDynamic( GameObject resource, int priority )
	{
		if( !_dynamic || resource == null ){
			return -1;
		}
		int objNo = -1;
		for( int i=0; i<_obj.Length; i++ ){
			if( _obj[ i ].obj == null ){
				objNo = i;
				break;
			}
		}
		if( objNo == -1 && _swap ){
			// The slot of the lowest priority below this request is taken over.
			for( int i=0; i<_obj.Length; i++ ){
				if( _obj[ i ].priority < priority && (objNo == -1 || _obj[ i ].priority < _obj[ objNo ].priority) ){
					objNo = i;
				}
			}
			if( objNo != -1 ){
				Destroy( objNo );
			}
		}
		if( objNo == -1 ){
			return -1;
		}
		_obj[ objNo ].obj = Place( Object.Instantiate( resource, transform ), objNo );
		_obj[ objNo ].priority = priority;
		_obj[ objNo ].active = true;
		return objNo;
	}

	/// <summary>
	/// Called when a slot is freed.
	/// </summary>
	protected virtual void InactiveTrigger( int objNo )
	{
	}

	protected override void Init()
	{
		base.Init();
		_resList.Clear();
		_resList.AddRange( _resources );
	}

	protected override void Term()
	{
		_obj = new sObj[ 0 ];
		base.Term();
	}

	/// <summary>
	/// Makes an object from the prefab of a number, placed at a slot's depth.
	/// </summary>
	private GameObject Make( int resNo, int objNo )
	{
		if( resNo < 0 || resNo >= _resList.Count ){
			return null;
		}
		return Place( Object.Instantiate( _resList[ resNo ], transform ), objNo );
	}

	private GameObject Place( GameObject instance, int objNo )
	{
		Vector3 pos = instance.transform.localPosition;
		pos.z = _obj[ objNo ].z;
		instance.transform.localPosition = pos;
		return instance;
	}
}
