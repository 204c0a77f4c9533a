// Stand-in for the Unity engine: objects, components and messages, only as src/ calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static implicit operator bool ( Object o )
		{
			return (object)o != null;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class GameObject : Object
	{
		internal List<MonoBehaviour> components = new List<MonoBehaviour>();

		public GameObject ()
		{
			Host.objects.Add( this );
		}

		public T AddComponent<T> () where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add( component );
			return component;
		}

		public void SendMessage ( String methodName, object value = null )
		{
			SendMessage( methodName, value, SendMessageOptions.RequireReceiver );
		}

		internal void SendMessage ( String methodName, object value, SendMessageOptions options )
		{
			bool received = false;
			foreach ( MonoBehaviour component in components.ToArray() ) {
				received |= Call( component, methodName, value );
			}
			if ( !received && options == SendMessageOptions.RequireReceiver ) {
				Debug.LogError( "SendMessage " + methodName + " has no receiver!" );
			}
		}

		/// <summary>
		/// Calls the method of that name, public or not, passing the value when it takes one.
		/// </summary>
		internal static bool Call ( MonoBehaviour component, String methodName, object value )
		{
			for ( Type type = component.GetType(); type != typeof( MonoBehaviour ); type = type.BaseType ) {
				MethodInfo method = type.GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				if ( method != null ) {
					method.Invoke( component, method.GetParameters().Length == 0 ? null : new object[] { value } );
					return true;
				}
			}
			return false;
		}
	}

	public class MonoBehaviour : Object
	{
		internal List<IEnumerator> coroutines = new List<IEnumerator>();

		public GameObject gameObject { get; internal set; }

		public bool enabled { get; set; } = true;

		public void SendMessage ( String methodName, SendMessageOptions options )
		{
			gameObject.SendMessage( methodName, null, options );
		}

		/// <summary>
		/// Runs the routine to its first yield now; Host.Frame resumes it one step a frame.
		/// </summary>
		public void StartCoroutine ( IEnumerator routine )
		{
			if ( routine.MoveNext() ) {
				coroutines.Add( routine );
			}
		}
	}
}
