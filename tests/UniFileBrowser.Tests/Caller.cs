using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// The caller's component on the browser's GameObject: records what it gets and answers the music
/// menu's requests.
/// </summary>
public class Receiver : MonoBehaviour
{
	public static List<String> got = new List<String>();

	void UpdateDirLabel ( String label )
	{
		got.Add( "label " + label );
	}

	void OpenFile ( String path )
	{
		got.Add( "OpenFile " + path );
	}

	void SaveFile ( String path )
	{
		got.Add( "SaveFile " + path );
	}

	void OpenFolder ( String path )
	{
		got.Add( "OpenFolder " + path );
	}

	void FileWindowClosed ()
	{
		got.Add( "FileWindowClosed" );
	}

	void FetchArtistsForLetter ( String letter )
	{
		gameObject.SendMessage( "DisplayArtists", new List<String> { letter + "1", letter + "2" } );
	}

	void FetchAlbumsForArtist ( String artist )
	{
		gameObject.SendMessage( "DisplayAlbums", new List<String> { artist + " album" } );
	}

	void FetchSongs ( String[] artistAndAlbum )
	{
		gameObject.SendMessage( "DisplaySongs", new List<String>[] { new List<String> { "Song" }, new List<String> { "/music/" + artistAndAlbum[1] + ".mp3" } } );
	}
}

/// <summary>
/// The engine's part and the caller's: a temporary folder, the browser set up as a scene would,
/// and frames with one mouse, touch or key event each, at the positions DrawFileWindow uses.
/// </summary>
public class Caller : IDisposable
{
	protected readonly String root = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
	protected readonly String docs;
	protected UniFileBrowser browser;

	public Caller ()
	{
		Host.Reset();
		Receiver.got.Clear();
		docs = Make( "docs/sub/c.txt", "docs/a.txt", "docs/b.txt", "proj/p.txt" ) + "/docs";
		Application.platform = RuntimePlatform.WindowsEditor;
		Application.dataPath = root + "/proj/Assets";
		Screen.width = 800;
		Screen.height = 480;
		Time.deltaTime = 0.05f;
	}

	public void Dispose ()
	{
		Directory.Delete( root, true );
	}

	/// <summary>
	/// Makes the files, and their folders, under root. Returns root.
	/// </summary>
	protected String Make ( params String[] files )
	{
		foreach ( String file in files ) {
			Directory.CreateDirectory( Path.GetDirectoryName( root + "/" + file ) );
			File.WriteAllText( root + "/" + file, file );
		}
		return root;
	}

	protected void Start ( Action<UniFileBrowser> inspector = null )
	{
		GameObject go = new GameObject();
		browser = go.AddComponent<UniFileBrowser>();
		browser.guiSkin = new GUISkin();
		browser.filterFileExtensions = new String[0];
		if ( inspector != null ) {
			inspector( browser );
		}
		go.AddComponent<Receiver>();
		browser.Awake();
	}

	protected void Open ( String folder, Action<UniFileBrowser> inspector = null )
	{
		Start( inspector );
		browser.SetPath( folder );
		browser.OpenFileWindow( String.Empty );
	}

	protected static String Win ( String path )
	{
		return path.Replace( "/", "\\" );
	}

	protected static String Last
	{
		get { return Receiver.got.Last(); }
	}

	/// <summary>
	/// Runs a frame with no input and returns what it drew, joined by "|".
	/// </summary>
	protected static String Shown ()
	{
		Host.Frame();
		return "|" + String.Join( "|", Host.shown ) + "|";
	}

	protected void Mouse ( EventType type, float x, float y )
	{
		Rect window = browser.GetFileWindowRect();
		Host.Frame( new Event { type = type, mousePosition = new Vector2( window.x + x, window.y + y ) } );
	}

	protected void Click ( float x, float y )
	{
		Mouse( EventType.MouseUp, x, y );
	}

	/// <summary>
	/// Rows start at y 135 in the window, each as high as the skin's row.
	/// </summary>
	protected void Row ( int row )
	{
		Click( 30, 136 + row * browser.guiSkin.GetStyle( "listScrollview" ).CalcHeight( new GUIContent( " ", null ), 1 ) );
	}

	protected void OpenButton ()
	{
		Rect window = browser.GetFileWindowRect();
		Click( window.width - 180, window.height - 50 );
	}

	protected void Pick ( int row )
	{
		Row( row );
		OpenButton();
	}

	/// <summary>
	/// A button of the message window, centred on the screen: x 140 is the first (Cancel), 200 is
	/// OK, 260 the second. One more frame lets a waiting coroutine go on.
	/// </summary>
	protected static void MessageButton ( float x )
	{
		Host.Frame( new Event { type = EventType.MouseUp, mousePosition = new Vector2( Screen.width / 2 - 200 + x, Screen.height / 2 + 20 ) } );
		Host.Frame();
	}

	/// <summary>
	/// Focuses the name field, then one KeyDown frame a character.
	/// </summary>
	protected void Type ( String keys )
	{
		Mouse( EventType.MouseDown, 120, 110 );
		foreach ( char key in keys ) {
			Host.Frame( new Event { type = EventType.KeyDown, character = key } );
		}
	}

	/// <summary>
	/// One frame with a single touch, whose mouse event lands on the list's first row.
	/// </summary>
	protected void Touch ( TouchPhase phase, float deltaY, float deltaTime )
	{
		Input.touches = new[] { new Touch { phase = phase, deltaPosition = new Vector2( 0, deltaY ), deltaTime = deltaTime } };
		Mouse( phase == TouchPhase.Began ? EventType.MouseDown : phase == TouchPhase.Ended ? EventType.MouseUp : EventType.MouseDrag, 30, 136 );
		Input.touches = new Touch[0];
	}
}
