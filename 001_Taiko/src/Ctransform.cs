using UnityEngine;

/// <summary>
/// The base of the game's scripted objects: the lifecycle hooks, driven by the MonoBehaviour
/// messages, and a cached local position, scale and rotation that UpdateTransform writes out.
/// </summary>
public class Ctransform : MonoBehaviour
{
	/// <summary>
	/// The cached local position.
	/// </summary>
	private Vector3				_position;
	/// <summary>
	/// The cached local scale.
	/// </summary>
	private Vector3				_scale;
	/// <summary>
	/// The cached local rotation, as Euler angles in degrees.
	/// </summary>
	private Vector3				_rotation;
	/// <summary>
	/// True once the cache has been read from the transform.
	/// </summary>
	private bool				_cached = false;
	/// <summary>
	/// True while the cache holds values not yet written to the transform.
	/// </summary>
	private bool				_dirty = false;

	/// <summary>
	/// Reads the transform into the cache the first time it is needed.
	/// </summary>
	private void Cache()
	{
		if( _cached ){
			return;
		}
		_cached = true;
		_position = transform.localPosition;
		_scale = transform.localScale;
		_rotation = transform.localEulerAngles;
	}

	/// <summary>
	/// The position.
	/// </summary>
	public Vector3 GetPosition()
	{
		Cache();
		return _position;
	}

	/// <summary>
	/// Sets the position.
	/// </summary>
	public void SetPosition( Vector3 position )
	{
		Cache();
		_position = position;
		_dirty = true;
	}

	/// <summary>
	/// Sets x and y of the position and keeps z.
	/// </summary>
	public void SetPositionXY( Vector3 position )
	{
		Cache();
		_position.x = position.x;
		_position.y = position.y;
		_dirty = true;
	}

	/// <summary>
	/// Sets x of the position.
	/// </summary>
	public void SetPositionX( float x )
	{
		Cache();
		_position.x = x;
		_dirty = true;
	}

	/// <summary>
	/// Sets the scale.
	/// </summary>
	public void SetScale( Vector3 scale )
	{
		Cache();
		_scale = scale;
		_dirty = true;
	}

	/// <summary>
	/// Sets x and y of the scale and keeps z.
	/// </summary>
	public void SetScaleXY( Vector3 scale )
	{
		Cache();
		_scale.x = scale.x;
		_scale.y = scale.y;
		_dirty = true;
	}

	/// <summary>
	/// Sets the rotation about z, in degrees.
	/// </summary>
	public void SetRotationZ( float degree )
	{
		Cache();
		_rotation.z = degree;
		_dirty = true;
	}

	/// <summary>
	/// Writes the cached position, scale and rotation to the transform.
	/// </summary>
	public void UpdateTransform()
	{
		if( !_dirty ){
			return;
		}
		_dirty = false;
		transform.localPosition = _position;
		transform.localScale = _scale;
		transform.localRotation = Quaternion.Euler( _rotation );
	}

	/// <summary>
	/// Initialisation, on Awake.
	/// </summary>
	protected virtual void Init()
	{
		Cache();
	}

	/// <summary>
	/// Start, before the first update.
	/// </summary>
	protected virtual void Begin()
	{
	}

	/// <summary>
	/// The update of each frame.
	/// </summary>
	protected virtual void Run()
	{
	}

	/// <summary>
	/// The late update of each frame.
	/// </summary>
	protected virtual void LateRun()
	{
	}

	/// <summary>
	/// The end, on OnDestroy.
	/// </summary>
	protected virtual void Term()
	{
	}

	private void Awake()
	{
		Init();
	}

	private void Start()
	{
		Begin();
	}

	private void Update()
	{
		Run();
	}

	/// <summary>
	/// The late update, then what it changed is written to the transform.
	/// </summary>
	private void LateUpdate()
	{
		LateRun();
		UpdateTransform();
	}

	private void OnDestroy()
	{
		Term();
	}
}
