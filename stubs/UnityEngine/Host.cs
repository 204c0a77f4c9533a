// Stand-in for the Unity engine: its player loop. The example and the tests run frames through it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();

		/// <summary>
		/// The texts the last frame drew: window titles, labels, buttons, text fields and list rows.
		/// </summary>
		public static List<String> shown = new List<String>();

		/// <summary>
		/// One frame, in the engine's order: Update on each enabled behaviour, one step of each
		/// coroutine started before this frame, then OnGUI with e (a Repaint when null).
		/// </summary>
		public static void Frame ( Event e = null )
		{
			Event.current = e ?? new Event();
			shown.Clear();
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach ( GameObject go in objects ) {
				behaviours.AddRange( go.components );
			}
			List<KeyValuePair<MonoBehaviour, IEnumerator>> running = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
			foreach ( MonoBehaviour behaviour in behaviours ) {
				foreach ( IEnumerator routine in behaviour.coroutines ) {
					running.Add( new KeyValuePair<MonoBehaviour, IEnumerator>( behaviour, routine ) );
				}
			}
			Run( behaviours, "Update" );
			foreach ( KeyValuePair<MonoBehaviour, IEnumerator> pair in running ) {
				if ( !pair.Value.MoveNext() ) {
					pair.Key.coroutines.Remove( pair.Value );
				}
			}
			Run( behaviours, "OnGUI" );
		}

		static void Run ( List<MonoBehaviour> behaviours, String methodName )
		{
			foreach ( MonoBehaviour behaviour in behaviours ) {
				if ( behaviour.enabled ) {
					GameObject.Call( behaviour, methodName, null );
				}
			}
		}

		/// <summary>
		/// Empties the scene, PlayerPrefs, touches and keyboard focus, as a new start of the player.
		/// </summary>
		public static void Reset ()
		{
			objects.Clear();
			PlayerPrefs.values.Clear();
			Input.touches = new Touch[0];
			GUI.focused = null;
		}
	}
}
