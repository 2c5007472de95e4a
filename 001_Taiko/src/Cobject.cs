using UnityEngine;

/// <summary>
/// An object on the field (a god, a character or an enemy), registered by its id while it lives.
/// Its hit points are kept for the whole body (number 0) and for each region (1 and up).
/// </summary>
public class Cobject : Ctransform
{
	/// <summary>
	/// The id that CobjectManager finds it by.
	/// </summary>
	[SerializeField]
	private int				_objectID = -1;
	/// <summary>
	/// Whether a link line may be drawn to it.
	/// </summary>
	[SerializeField]
	private bool			_link = true;
	/// <summary>
	/// Whether it has ended (beaten or gone).
	/// </summary>
	[SerializeField]
	private bool			_end = false;
	/// <summary>
	/// Hit points: the body, then each region.
	/// </summary>
	[SerializeField]
	private int[]			_hp = new int[ 0 ];
	/// <summary>
	/// Most hit points, by the same numbers.
	/// </summary>
	[SerializeField]
	private int[]			_hpMax = new int[ 0 ];
	/// <summary>
	/// Whether each region shows its weak point.
	/// </summary>
	[SerializeField]
	private bool[]			_drawWeak = new bool[ 0 ];
	/// <summary>
	/// Durability and the most of it.
	/// </summary>
	[SerializeField]
	private int				_durable = 0;
	[SerializeField]
	private int				_durableMax = 0;
	/// <summary>
	/// The model.
	/// </summary>
	[SerializeField]
	private CmodelCtrl		_model = null;

	public bool IsLink()
	{
		return _link && !_end;
	}

	public bool IsActive()
	{
		return gameObject.activeInHierarchy && !_end;
	}

	public bool IsEnd()
	{
		return _end;
	}

	/// <summary>
	/// Whether a region shows its weak point.
	/// </summary>
	public bool IsDrawWeak( int regionNo )
	{
		return regionNo >= 0 && regionNo < _drawWeak.Length && _drawWeak[ regionNo ];
	}

	/// <summary>
	/// Hit points by number (0: the body); 0 for a number it lacks.
	/// </summary>
	public int GetHp( int hpNo )
	{
		if( hpNo < 0 || hpNo >= _hp.Length ){
			return 0;
		}
		return _hp[ hpNo ];
	}

	/// <summary>
	/// The share of hit points left, from 0 to 1.
	/// </summary>
	public float GetHpRate( int hpNo )
	{
		if( hpNo < 0 || hpNo >= _hpMax.Length || _hpMax[ hpNo ] <= 0 ){
			return 0f;
		}
		return Mathf.Clamp01( (float)GetHp( hpNo ) / _hpMax[ hpNo ] );
	}

	/// <summary>
	/// The share of durability left, from 0 to 1.
	/// </summary>
	public float GetDurableRate()
	{
		if( _durableMax <= 0 ){
			return 0f;
		}
		return Mathf.Clamp01( (float)_durable / _durableMax );
	}

	public CmodelCtrl GetModel()
	{
		return _model;
	}

	protected override void Init()
	{
		base.Init();
		CobjectManager.Instance.Entry( _objectID, this );
	}

	protected override void Term()
	{
		CobjectManager.Instance.Remove( _objectID, this );
		base.Term();
	}
}
