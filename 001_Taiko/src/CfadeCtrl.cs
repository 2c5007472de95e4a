using UnityEngine;

/// <summary>
/// A screen-wide fade: opening brings its colour in over the fade time, closing takes it out.
/// </summary>
public class CfadeCtrl : CguiObject
{
	/// <summary>
	/// What the colour is drawn on.
	/// </summary>
	[SerializeField]
	private SpriteRenderer		_sprite = null;

	private float				_maxTime = 0.3f;
	private Color				_fadeColor = Color.black;
	private float				_time = 0f;

	/// <summary>
	/// Sets the seconds a fade takes.
	/// </summary>
	public void SetMaxTime( float maxTime )
	{
		_maxTime = maxTime;
	}

	/// <summary>
	/// Sets the colour faded to.
	/// </summary>
	public void SetFadeColor( Color color )
	{
		_fadeColor = color;
		ApplyColor();
	}

	/// <summary>
	/// The fade's share of its colour, from 0 to 1.
	/// </summary>
	private float GetRate()
	{
		return _maxTime > 0f ? Mathf.Clamp01( _time / _maxTime ) : (_time > 0f ? 1f : 0f);
	}

	private void ApplyColor()
	{
		if( _sprite != null ){
			Color color = _fadeColor;
			color.a *= GetRate();
			_sprite.color = color;
		}
	}

	protected override bool IsOpenEnd()
	{
		return _time >= _maxTime && base.IsOpenEnd();
	}

	protected override bool IsCloseEnd()
	{
		return _time <= 0f && base.IsCloseEnd();
	}

	protected override void Run()
	{
		base.Run();
		float update = Ctime.GetUpdate();
		if( _guiState == eGuiState.open || _guiState == eGuiState.idle ){
			_time = Mathf.Min( _time + update, _maxTime );
		}else{
			_time = Mathf.Max( _time - update, 0f );
		}
		ApplyColor();
	}
}
