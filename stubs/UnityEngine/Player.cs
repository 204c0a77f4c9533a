// Stand-in for the Unity engine: the player's values, which the host sets, and its small services.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static String dataPath;

		/// <summary>
		/// The host decides when the player stops, so this does nothing.
		/// </summary>
		public static void Quit ()
		{
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public static class Time
	{
		/// <summary>
		/// Unity advances deltaTime and time every frame. Here they keep whatever the host last
		/// set, because Host.Frame never changes them.
		/// </summary>
		public static float deltaTime;
		public static float time;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
		public float deltaTime;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}
	}

	public enum KeyCode
	{
		LeftCommand,
		RightCommand,
		LeftControl,
		RightControl
	}

	/// <summary>
	/// Kept in memory for as long as the process runs.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<String, String> values = new Dictionary<String, String>();

		public static String GetString ( String key )
		{
			String value;
			return values.TryGetValue( key, out value ) ? value : String.Empty;
		}

		public static void SetString ( String key, String value )
		{
			values[key] = value;
		}
	}

	public static class Debug
	{
		public static void LogError ( object message )
		{
			Console.Error.WriteLine( message );
		}
	}

	public static class Mathf
	{
		public static float Clamp ( float value, float min, float max )
		{
			return Math.Max( min, Math.Min( max, value ) );
		}

		public static float Abs ( float f )
		{
			return Math.Abs( f );
		}
	}

	public struct Vector2
	{
		public static readonly Vector2 zero = new Vector2( 0, 0 );
		public float x;
		public float y;

		public Vector2 ( float x, float y )
		{
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Unity's Vector3 also has a z. This one has only x and y, so both conversions copy just those
	/// two.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;

		public static implicit operator Vector3 ( Vector2 v )
		{
			return new Vector3 { x = v.x, y = v.y };
		}

		public static implicit operator Vector2 ( Vector3 v )
		{
			return new Vector2( v.x, v.y );
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect ( float x, float y, float width, float height )
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains ( Vector2 point )
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
}
