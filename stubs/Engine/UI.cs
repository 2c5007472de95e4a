// Stand-in for Unity's UI and event system (UnityEngine.UI, .Events, .EventSystems, and
// UnityEngine.TextAnchor): the widgets store what is set and draw nothing; pointer events reach the
// objects through ExecuteEvents. Also Unity IAP's receipt-data Obfuscator
// (UnityEngine.Purchasing.Security), which refuses to decode.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>( T0 arg0 );

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
		public void AddListener( UnityAction<T0> call ){ _listeners.Add( call ); }
		public void Invoke( T0 arg ){ foreach( UnityAction<T0> a in _listeners.ToArray() ) a( arg ); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown( PointerEventData eventData ); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp( PointerEventData eventData ); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick( PointerEventData eventData ); }

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
	}

	public class BaseEventData
	{
		public BaseEventData( EventSystem eventSystem ){ }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData( EventSystem eventSystem ) : base( eventSystem ){ }
		public Vector2 position { get; set; }
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>( T1 handler, BaseEventData eventData );

		public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = ( h, d ) => h.OnPointerDown( (PointerEventData)d );
		public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = ( h, d ) => h.OnPointerUp( (PointerEventData)d );
		public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = ( h, d ) => h.OnPointerClick( (PointerEventData)d );

		/// <summary>Calls the handler on each enabled component of the object that has it; true if any did.</summary>
		public static bool Execute<T>( GameObject target, BaseEventData eventData, EventFunction<T> functor ) where T : IEventSystemHandler
		{
			bool handled = false;
			foreach( Component c in target.GetComponents<Component>() ){
				if( c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled) ){
					functor( (T)(object)c, eventData );
					handled = true;
				}
			}
			return handled;
		}

		/// <summary>Sends to the object or, if it has no handler, to the nearest parent that has one.</summary>
		public static GameObject ExecuteHierarchy<T>( GameObject root, BaseEventData eventData, EventFunction<T> functor ) where T : IEventSystemHandler
		{
			for( Transform t = root.transform; t != null; t = t.parent ){
				if( Execute( t.gameObject, eventData, functor ) ) return t.gameObject;
			}
			return null;
		}
	}
}

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}
	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		private string _text = "";
		public string text { get { return _text; } set { _text = value ?? ""; } }
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; } = 14;
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; } = true;
		public bool alignByGeometry { get; set; }
		/// <summary>No font is drawn: half the font size a character, on the longest line.</summary>
		public float preferredWidth
		{
			get {
				int longest = 0;
				foreach( string line in _text.Split( '\n' ) ) longest = Math.Max( longest, line.Length );
				return longest * fontSize * 0.5f;
			}
		}
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}

	public class Selectable : Behaviour { }

	public class InputField : Selectable
	{
		public class SubmitEvent : Events.UnityEvent<string> { }
		private string _text = "";
		public string text
		{
			get { return _text; }
			set { _text = value ?? ""; }
		}
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
	}

	public class BaseMeshEffect : Behaviour { }
	public class Shadow : BaseMeshEffect
	{
		public Vector2 effectDistance { get; set; } = new Vector2( 1f, -1f );
		public Color effectColor { get; set; } = new Color( 0f, 0f, 0f, 0.5f );
	}
	public class Outline : Shadow { }
}

namespace UnityEngine.Purchasing.Security
{
	/// <summary>
	/// Stand-in for Unity IAP's receipt-data obfuscator. It refuses: the receipt-validation data
	/// is never decoded in this build.
	/// </summary>
	public static class Obfuscator
	{
		public static byte[] DeObfuscate( byte[] data, int[] order, int key )
		{
			throw new InvalidOperationException( "receipt validation data is not decoded in this build" );
		}
	}
}
