/// <summary>
/// A number on font 0, shown at once or counted up to over a time.
/// </summary>
public class CguiNumberBase : CguiAe
{
	private int					_value = 0;
	private float				_shown = 0f;
	private float				_speed = 0f;

	/// <summary>
	/// Sets the number: shown at once, or counted to over time seconds.
	/// </summary>
	public void SetValue( int value, float time )
	{
		_value = value;
		if( time <= 0f ){
			_shown = value;
			_speed = 0f;
		}else{
			_speed = (value - _shown) / time;
		}
		Show();
	}

	private void Show()
	{
		if( _fontCtrl == null || _fontCtrl.GetFontObject( 0 ) == null ){
			return;
		}
		_fontCtrl.GetFontObject( 0 ).SetText( ((int)_shown).ToString() );
	}

	protected override void Run()
	{
		base.Run();
		if( _speed == 0f ){
			return;
		}
		_shown += _speed * Ctime.GetUpdate();
		if( (_speed > 0f && _shown >= _value) || (_speed < 0f && _shown <= _value) ){
			_shown = _value;
			_speed = 0f;
		}
		Show();
	}
}
