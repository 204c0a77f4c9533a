// Stand-in for the Unity engine: its immediate-mode GUI in the plainest working form. Controls are
// placed by their rects, react to the frame's Event.current and draw only their texts (Host.shown).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		Repaint,
		MouseDown,
		MouseUp,
		MouseDrag,
		KeyDown
	}

	public class Event
	{
		public static Event current = new Event();
		public EventType type;
		public Vector2 mousePosition;
		public char character;
	}

	public class Texture : Object
	{
	}

	public class GUIContent
	{
		public String text;

		/// <summary>
		/// The image is a blank placeholder and is not kept.
		/// </summary>
		public GUIContent ( String text, Texture image )
		{
			this.text = text;
		}
	}

	public class GUIStyle
	{
		/// <summary>
		/// Every row of this stand-in is one 32 pixel line.
		/// </summary>
		public float CalcHeight ( GUIContent content, float width )
		{
			return 32;
		}

		public static implicit operator GUIStyle ( String styleName )
		{
			return GUI.skin.GetStyle( styleName );
		}
	}

	public class GUISkin : Object
	{
		Dictionary<String, GUIStyle> styles = new Dictionary<String, GUIStyle>();

		public GUIStyle GetStyle ( String styleName )
		{
			if ( !styles.ContainsKey( styleName ) ) {
				styles[styleName] = new GUIStyle();
			}
			return styles[styleName];
		}
	}

	public class GUILayoutOption
	{
	}

	public static class GUI
	{
		public delegate void WindowFunction ( int id );

		public static GUISkin skin;
		public static int depth;
		public static bool enabled = true;
		internal static Rect? focused;
		/// <summary>
		/// The visible part of the current window, area or scroll view, in its own coordinates.
		/// Event.current.mousePosition is made local to the same coordinates.
		/// </summary>
		internal static Rect clip = new Rect( float.MinValue / 2, float.MinValue / 2, float.MaxValue, float.MaxValue );
		static Stack<KeyValuePair<Vector2, Rect>> outer = new Stack<KeyValuePair<Vector2, Rect>>();

		internal static void Enter ( Vector2 shift, Rect inner )
		{
			outer.Push( new KeyValuePair<Vector2, Rect>( Event.current.mousePosition, clip ) );
			Event.current.mousePosition = new Vector2( Event.current.mousePosition.x + shift.x, Event.current.mousePosition.y + shift.y );
			clip = inner;
		}

		internal static void Leave ()
		{
			KeyValuePair<Vector2, Rect> saved = outer.Pop();
			Event.current.mousePosition = saved.Key;
			clip = saved.Value;
		}

		internal static bool Clicked ( Rect position )
		{
			Vector2 mouse = Event.current.mousePosition;
			return enabled && Event.current.type == EventType.MouseUp && clip.Contains( mouse ) && position.Contains( mouse );
		}

		/// <summary>
		/// Calls func at once. Each window starts enabled, whatever the caller left GUI.enabled at.
		/// </summary>
		public static Rect Window ( int id, Rect clientRect, WindowFunction func, String text, GUIStyle style = null )
		{
			Host.shown.Add( text );
			bool wasEnabled = enabled;
			enabled = true;
			Enter( new Vector2( -clientRect.x, -clientRect.y ), new Rect( 0, 0, clientRect.width, clientRect.height ) );
			func( id );
			Leave();
			enabled = wasEnabled;
			return clientRect;
		}

		public static bool Button ( Rect position, String text )
		{
			Host.shown.Add( text );
			return Clicked( position );
		}

		/// <summary>
		/// A MouseDown inside takes the keyboard focus and one elsewhere drops it. While focused,
		/// each KeyDown's character is appended up to maxLength, and a backspace ('\b') removes
		/// the last one.
		/// </summary>
		public static String TextField ( Rect position, String text, int maxLength )
		{
			Event e = Event.current;
			if ( enabled && e.type == EventType.MouseDown ) {
				focused = clip.Contains( e.mousePosition ) && position.Contains( e.mousePosition ) ? position : (Rect?)null;
			}
			else if ( enabled && e.type == EventType.KeyDown && focused.Equals( position ) ) {
				if ( e.character == '\b' ) {
					text = text.Substring( 0, Math.Max( 0, text.Length - 1 ) );
				}
				else if ( e.character != 0 && text.Length < maxLength ) {
					text += e.character;
				}
			}
			Host.shown.Add( text );
			return text;
		}

		public static void Label ( Rect position, Texture image )
		{
		}

		public static void FocusWindow ( int windowID )
		{
		}

		public static void BringWindowToFront ( int windowID )
		{
		}

		public static void SetNextControlName ( String name )
		{
		}

		public static void FocusControl ( String name )
		{
		}
	}

	public static class GUILayout
	{
		public static void BeginArea ( Rect screenRect, String text, GUIStyle style )
		{
			GUI.Enter( new Vector2( -screenRect.x, -screenRect.y ), new Rect( 0, 0, screenRect.width, screenRect.height ) );
		}

		public static void EndArea ()
		{
			GUI.Leave();
		}

		/// <summary>
		/// Shows the content from scrollPosition on. Scrolling is left to the caller.
		/// </summary>
		public static Vector2 BeginScrollView ( Vector2 scrollPosition )
		{
			Rect visible = GUI.clip;
			GUI.Enter( scrollPosition, new Rect( visible.x + scrollPosition.x, visible.y + scrollPosition.y, visible.width, visible.height ) );
			return scrollPosition;
		}

		public static void EndScrollView ()
		{
			GUI.Leave();
		}

		/// <summary>
		/// One column of rows from the top, each as high as the style's CalcHeight. Returns the row
		/// under a MouseUp, else selected.
		/// </summary>
		public static int SelectionGrid ( int selected, GUIContent[] contents, int xCount, GUIStyle style, params GUILayoutOption[] options )
		{
			float rowHeight = style.CalcHeight( new GUIContent( " ", null ), 1 );
			for ( int i = 0; i < contents.Length; i++ ) {
				Host.shown.Add( contents[i].text );
				if ( GUI.Clicked( new Rect( GUI.clip.x, i * rowHeight, GUI.clip.width, rowHeight ) ) ) {
					selected = i;
				}
			}
			return selected;
		}

		public static GUILayoutOption MaxWidth ( float maxWidth )
		{
			return new GUILayoutOption();
		}

		public static void Space ( float pixels )
		{
		}

		public static void Label ( String text )
		{
			Host.shown.Add( text );
		}
	}
}
