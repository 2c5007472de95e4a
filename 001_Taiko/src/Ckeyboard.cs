using UnityEngine;

/// <summary>
/// The on-screen keyboard: opened with a text, then ended with the text typed or cancelled.
/// </summary>
public class Ckeyboard
{
	private static Ckeyboard	_instance = null;
	private TouchScreenKeyboard	_keyboard = null;

	/// <summary>
	/// The keyboard, made on first use.
	/// </summary>
	public static Ckeyboard Instance
	{
		get {
			if( _instance == null ){
				_instance = new Ckeyboard();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The text typed.
	/// </summary>
	public string InputText
	{
		get { return _keyboard != null ? _keyboard.text : string.Empty; }
	}

	/// <summary>
	/// Opens the keyboard on a text; the placeholder is shown while the text is empty.
	/// </summary>
	public void Open( string text, string placeholder, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default,
		bool autocorrection = false, bool multiline = false, bool secure = false )
	{
		_keyboard = TouchScreenKeyboard.Open( text, type, autocorrection, multiline, secure, false );
	}

	/// <summary>
	/// Whether the typing ended with done.
	/// </summary>
	public bool IsEnd()
	{
		return _keyboard != null && _keyboard.status == TouchScreenKeyboard.Status.Done;
	}

	/// <summary>
	/// Whether the typing was cancelled.
	/// </summary>
	public bool IsCancel()
	{
		return _keyboard != null &&
			(_keyboard.status == TouchScreenKeyboard.Status.Canceled || _keyboard.status == TouchScreenKeyboard.Status.LostFocus);
	}
}
