// Stand-in for Unity's on-screen keyboard (UnityEngine): the host's typed command ("type <text>",
// "cancel") or a test fills it in or cancels it through the stand-in entry below.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public sealed class TouchScreenKeyboard
	{
		public enum Status { Visible, Done, Canceled, LostFocus }

		private static TouchScreenKeyboard _open;

		public string text { get; set; }
		public Status status { get; private set; }
		public bool active { get { return status == Status.Visible; } }

		/// <summary>True while a keyboard is open.</summary>
		public static bool visible { get { return _open != null && _open.active; } }

		public static TouchScreenKeyboard Open( string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert )
		{
			if( _open != null && _open.active ) _open.status = Status.LostFocus;
			_open = new TouchScreenKeyboard { text = text ?? "", status = Status.Visible };
			return _open;
		}

		/// <summary>STAND-IN ONLY: the user types the text into the open keyboard and presses done.</summary>
		public static void StandInType( string text )
		{
			if( !visible ) throw new System.InvalidOperationException( "no on-screen keyboard is open" );
			_open.text = text ?? "";
			_open.status = Status.Done;
		}

		/// <summary>STAND-IN ONLY: the user cancels the open keyboard.</summary>
		public static void StandInCancel()
		{
			if( !visible ) throw new System.InvalidOperationException( "no on-screen keyboard is open" );
			_open.status = Status.Canceled;
		}
	}
}
