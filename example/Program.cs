using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The caller's component on the browser's GameObject: prints each message it gets.
/// </summary>
public class Printer : MonoBehaviour
{
	void UpdateDirLabel ( String label )
	{
		Console.WriteLine( "UpdateDirLabel " + label );
	}

	void OpenFile ( String path )
	{
		Console.WriteLine( "OpenFile " + path );
	}

	void FileWindowClosed ()
	{
		Console.WriteLine( "FileWindowClosed" );
	}
}

/// <summary>
/// Opens the browser on FOLDER, then for each ROW (0 is the first: folders, then files) clicks
/// that row and then Open, a frame each, on the engine stand-in.
/// </summary>
public static class Program
{
	public static void Main ( String[] args )
	{
		if ( args.Length == 0 ) {
			Console.Error.WriteLine( "usage: FOLDER [ROW ...]" );
			return;
		}
		// The engine's part: the screen, the platform, a scene's inspector fields, then Awake.
		Screen.width = 800;
		Screen.height = 480;
		Application.platform = RuntimePlatform.WindowsEditor;
		Application.dataPath = Path.Combine( Directory.GetCurrentDirectory(), "Assets" );
		GameObject go = new GameObject();
		UniFileBrowser browser = go.AddComponent<UniFileBrowser>();
		browser.guiSkin = new GUISkin();
		browser.filterFileExtensions = new String[0];
		go.AddComponent<Printer>();
		browser.Awake();
		// The caller's part.
		browser.SetPath( args[0] );
		browser.OpenFileWindow( String.Empty );
		float rowHeight = browser.guiSkin.GetStyle( "listScrollview" ).CalcHeight( new GUIContent( " ", null ), 1 );
		for ( int i = 1; i < args.Length; i++ ) {
			Rect window = browser.GetFileWindowRect();
			// The list starts at y 135 in the window; the Open button is 190 from its right edge
			// and 58 from its bottom.
			Click( window.x + 30, window.y + 136 + int.Parse( args[i] ) * rowHeight );
			Click( window.x + window.width - 180, window.y + window.height - 50 );
		}
	}

	static void Click ( float x, float y )
	{
		Host.Frame( new Event { type = EventType.MouseUp, mousePosition = new Vector2( x, y ) } );
	}
}
