using System;
using mt.ui;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A touch button, driven by the pointer events that reach its object. A press selects it, a
/// release over it fixes it, and once the fix animation has ended it reports a push for one
/// frame. A press held for the long-press time reports a long press instead.
/// </summary>
public class CbuttonCtrl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
	/// <summary>
	/// Flick direction flags (SetFlickFlg): the directions in which a release counts as a flick.
	/// </summary>
	private const int			cFlickUp = 1;
	private const int			cFlickDown = 2;
	private const int			cFlickLeft = 4;
	private const int			cFlickRight = 8;

	/// <summary>
	/// The input gate.
	/// </summary>
	private CmtUIEventSystem	_eventSystem = null;
	/// <summary>
	/// Whether the button takes touches.
	/// </summary>
	private bool				_btnEnable = true;
	/// <summary>
	/// Whether the button's layer takes touches.
	/// </summary>
	private bool				_layerEnable = true;
	/// <summary>
	/// Seconds that a press must be held to count as a long press.
	/// </summary>
	private float				_timeToLongPress = 1f;
	/// <summary>
	/// The directions that count as a flick.
	/// </summary>
	private int					_flickFlg = cFlickUp | cFlickDown | cFlickLeft | cFlickRight;
	/// <summary>
	/// The drag length that gives a flick its full power.
	/// </summary>
	private float				_powerLength = 200f;
	/// <summary>
	/// Whether a release away from the button still fixes it.
	/// </summary>
	private bool				_holdOutSide = false;
	/// <summary>
	/// What each state plays when it starts, and how the end of its animation is told.
	/// </summary>
	private Action[]			_startAnim = new Action[ 3 ];
	private Func<bool>[]		_isEndAnim = new Func<bool>[ 3 ];

	/// <summary>
	/// The state, and the frame on which each state was last entered.
	/// </summary>
	private eButtonState		_state = eButtonState.wait;
	private int[]				_changeFrame = new int[] { -1, -1, -1 };
	/// <summary>
	/// The frames on which the last push and the last long press were reported.
	/// </summary>
	private int					_pushFrame = -1;
	private int					_longPressFrame = -1;
	/// <summary>
	/// The frame that the state machine last ran for.
	/// </summary>
	private int					_tickFrame = -1;

	/// <summary>
	/// Touches not yet taken up by the state machine.
	/// </summary>
	private bool				_down = false;
	private bool				_up = false;
	private bool				_over = false;
	/// <summary>
	/// The press: where it began, where the touch is, how long it has been held.
	/// </summary>
	private Vector2				_pressPos;
	private Vector2				_touchPos;
	private float				_holdTime;
	private bool				_longPressed;
	/// <summary>
	/// The flick of the last release.
	/// </summary>
	private Vector2				_dir;
	private float				_pow;

	/// <summary>
	/// Whether the button takes touches.
	/// </summary>
	public bool Enabled
	{
		get { return _btnEnable; }
	}

	/// <summary>
	/// Sets the input gate.
	/// </summary>
	public void SetEventSystem( CmtUIEventSystem eventSystem )
	{
		_eventSystem = eventSystem;
	}

	/// <summary>
	/// Switches the button on or off; off also drops a press in progress.
	/// </summary>
	public void SetBtnEnable( bool enable )
	{
		_btnEnable = enable;
		if( !enable ){
			Clear();
		}
	}

	/// <summary>
	/// Switches the button's layer on or off; off also drops a press in progress.
	/// </summary>
	public void SetLayerEnable( bool enable )
	{
		_layerEnable = enable;
		if( !enable ){
			Clear();
		}
	}

	/// <summary>
	/// Sets what a state plays when it starts.
	/// </summary>
	public void SetStartAnim( eButtonState state, Action anim )
	{
		_startAnim[ (int)state ] = anim;
	}

	/// <summary>
	/// Sets how the end of a state's animation is told.
	/// </summary>
	public void SetIsEndAnim( eButtonState state, Func<bool> isEnd )
	{
		_isEndAnim[ (int)state ] = isEnd;
	}

	/// <summary>
	/// Sets the seconds a press must be held to count as a long press.
	/// </summary>
	public void SetTimeToLongPress( float time )
	{
		_timeToLongPress = time;
	}

	/// <summary>
	/// Sets the directions that count as a flick (1 up, 2 down, 4 left, 8 right).
	/// </summary>
	public void SetFlickFlg( int flickFlg )
	{
		_flickFlg = flickFlg;
	}

	/// <summary>
	/// Sets the drag length that gives a flick its full power.
	/// </summary>
	public void SetPowerLength( float length )
	{
		_powerLength = length;
	}

	/// <summary>
	/// Sets whether a release away from the button still fixes it.
	/// </summary>
	public void SetHoldOutSide( bool holdOutSide )
	{
		_holdOutSide = holdOutSide;
	}

	/// <summary>
	/// The state.
	/// </summary>
	public eButtonState GetButtonState()
	{
		Tick();
		return _state;
	}

	/// <summary>
	/// True on the frame on which the button entered the state.
	/// </summary>
	public bool ChangeButtonState( eButtonState state )
	{
		Tick();
		return _changeFrame[ (int)state ] == Time.frameCount;
	}

	/// <summary>
	/// True on the frame on which the button reports a push.
	/// </summary>
	public bool IsPush()
	{
		Tick();
		return _pushFrame == Time.frameCount;
	}

	/// <summary>
	/// True on the frame on which a press became a long press.
	/// </summary>
	public bool IsLongPress()
	{
		Tick();
		return _longPressFrame == Time.frameCount;
	}

	/// <summary>
	/// The direction of the last flick, in the allowed directions only.
	/// </summary>
	public Vector2 GetDir()
	{
		return _dir;
	}

	/// <summary>
	/// The power of the last flick, from 0 to 1.
	/// </summary>
	public float GetPow()
	{
		return _pow;
	}

	/// <summary>
	/// Where the touch is.
	/// </summary>
	public Vector2 GetTouchPosition()
	{
		return _touchPos;
	}

	/// <summary>
	/// Drops a press in progress and returns to wait.
	/// </summary>
	public void Clear()
	{
		_down = false;
		_up = false;
		_longPressed = false;
		if( _state != eButtonState.wait ){
			_state = eButtonState.wait;
			if( _startAnim[ (int)eButtonState.wait ] != null ){
				_startAnim[ (int)eButtonState.wait ]();
			}
		}
	}

	public void OnPointerDown( PointerEventData eventData )
	{
		_down = true;
		_up = false;
		_over = false;
		_pressPos = eventData.position;
		_touchPos = eventData.position;
	}

	public void OnPointerUp( PointerEventData eventData )
	{
		_up = true;
		_touchPos = eventData.position;
	}

	/// <summary>
	/// A click follows the release when it is over the button.
	/// </summary>
	public void OnPointerClick( PointerEventData eventData )
	{
		_over = true;
	}

	/// <summary>
	/// Whether a touch may act now.
	/// </summary>
	private bool IsUsable()
	{
		return _btnEnable && _layerEnable && isActiveAndEnabled &&
			(_eventSystem == null || _eventSystem.Enabled);
	}

	/// <summary>
	/// Enters a state and plays its start animation.
	/// </summary>
	private void SetState( eButtonState state )
	{
		_state = state;
		_changeFrame[ (int)state ] = Time.frameCount;
		if( _startAnim[ (int)state ] != null ){
			_startAnim[ (int)state ]();
		}
	}

	/// <summary>
	/// Runs the state machine once a frame, whichever comes first: the update or a query.
	/// </summary>
	private void Tick()
	{
		if( _tickFrame == Time.frameCount ){
			return;
		}
		_tickFrame = Time.frameCount;

		if( !IsUsable() ){
			Clear();
			return;
		}

		if( _state == eButtonState.wait && _down ){
			_down = false;
			_holdTime = 0f;
			_longPressed = false;
			SetState( eButtonState.select );
		}

		switch( _state ){
			case eButtonState.select:
				if( _up ){
					_up = false;
					Release();
				}else{
					_holdTime += Time.deltaTime;
					if( !_longPressed && _holdTime >= _timeToLongPress ){
						_longPressed = true;
						_longPressFrame = Time.frameCount;
					}
				}
				break;
			case eButtonState.fix:
				// The push is reported once the fix animation has ended.
				if( _isEndAnim[ (int)eButtonState.fix ] == null || _isEndAnim[ (int)eButtonState.fix ]() ){
					_pushFrame = Time.frameCount;
					SetState( eButtonState.wait );
				}
				break;
		}
	}

	/// <summary>
	/// The release of a press: the flick, then fix, or back to wait after a long press or away from
	/// the button.
	/// </summary>
	private void Release()
	{
		Vector2 drag = _touchPos - _pressPos;
		if( (drag.y > 0f && (_flickFlg & cFlickUp) == 0) || (drag.y < 0f && (_flickFlg & cFlickDown) == 0) ){
			drag.y = 0f;
		}
		if( (drag.x < 0f && (_flickFlg & cFlickLeft) == 0) || (drag.x > 0f && (_flickFlg & cFlickRight) == 0) ){
			drag.x = 0f;
		}
		float length = drag.magnitude;
		_dir = length > 0f ? drag / length : Vector2.zero;
		_pow = _powerLength > 0f ? Mathf.Clamp01( length / _powerLength ) : 0f;

		if( !_longPressed && (_over || _holdOutSide) ){
			SetState( eButtonState.fix );
		}else{
			SetState( eButtonState.wait );
		}
		_longPressed = false;
	}

	private void Update()
	{
		Tick();
	}
}
