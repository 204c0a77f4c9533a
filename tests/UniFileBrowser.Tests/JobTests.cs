/*
 * Drives the browser through whole tasks as a user would. Each test builds a fresh temporary
 * folder and scene through Caller, sends frames of clicks, touches or keys at window-relative
 * positions, and then checks the messages Receiver collects and the texts the next frame draws.
 * Host, PlayerPrefs and Receiver.got are static and shared. The Caller constructor resets them for
 * each test, and the assembly runs tests one at a time so they never overlap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of JOBS.md, in its order.
/// </summary>
public class JobTests : Caller
{
	[Fact]
	public void SetUpFitsTheWindowAndStartsInTheDataFoldersParent ()
	{
		// At 640 by 480 the window is expected at x -24 and 682 wide, so it reaches past both
		// screen edges (-24 + 682 = 658).
		Screen.width = 640;
		Start();
		browser.OpenFileWindow( String.Empty );
		Assert.Equal( new Rect( -24, 15, 682, 535 ), browser.GetFileWindowRect() );
		// On WindowsEditor the labels use backslashes, hence Win. The data folder root/proj/Assets
		// gives root/proj.
		Assert.Equal( "label " + Win( root + "/proj" ), Last );
		// A Mac player starts in the folder that holds the app, then in the saved folder.
		Application.platform = RuntimePlatform.OSXPlayer;
		Application.dataPath = root + "/proj/App.app/Contents";
		// Reset clears the scene and PlayerPrefs, so the Mac run starts with no saved folder, and
		// its labels keep forward slashes.
		Host.Reset();
		Start();
		browser.OpenFileWindow( String.Empty );
		browser.CloseFileWindow();
		Start();
		browser.OpenFileWindow( String.Empty );
		Assert.Equal( "label " + root + "/proj", Last );
		Assert.Contains( "|p.txt|", Shown() );
	}

	[Fact]
	public void OpenAFile ()
	{
		Open( docs );
		// Folders come before files, so the rows are sub 0, a.txt 1 and b.txt 2.
		Assert.Contains( "|sub|a.txt|b.txt|", Shown() );
		// Picking a folder row moves into it and updates the label instead of sending OpenFile.
		Pick( 0 );
		Assert.Equal( "label " + Win( docs + "/sub" ), Last );
		browser.gameObject.SendMessage( "FolderUp" );
		Assert.Equal( "label " + Win( docs ), Last );
		Pick( 2 );
		// FileWindowClosed arrives just before OpenFile.
		Assert.Equal( new[] { "FileWindowClosed", "OpenFile " + Win( docs + "/b.txt" ) }, Receiver.got.GetRange( Receiver.got.Count - 2, 2 ) );
		Assert.False( browser.FileWindowOpen() );
		// PlayerPrefs survive until Host.Reset, so a new browser reopens in the last folder.
		Start();
		browser.OpenFileWindow( String.Empty );
		Assert.Equal( "label " + Win( docs ), Last );
	}

	[Fact]
	public void SaveAFile ()
	{
		Open( docs, b => { b.autoAddExtension = true; b.addedExtension = "txt"; } );
		browser.CloseFileWindow();
		browser.SaveFileWindow();
		// The name field starts as ".txt", so four backspaces empty it before "notes" is typed,
		// and the extension is added back on save.
		Assert.Contains( "|Save file|.txt|", Shown() );
		Type( "\b\b\b\bnotes" );
		OpenButton();
		Assert.Contains( "SaveFile " + Win( docs + "/notes.txt" ), Receiver.got );
	}

	[Fact]
	public void SelectAFolder ()
	{
		Start();
		browser.SetPath( docs );
		browser.OpenFolderWindow( false );
		// Only folders are listed, so row 0 is sub and no files appear.
		Assert.Equal( "|Select folder|Select|sub|Open|", Shown() );
		Pick( 0 );
		Assert.Equal( "label " + Win( docs + "/sub" ), Last );
		Rect window = browser.GetFileWindowRect();
		// The Select button is 90 px in from the right edge at y 60. The folder it sends ends with
		// a separator.
		Click( window.width - 90, 60 );
		Assert.Equal( "OpenFolder " + Win( docs + "/sub/" ), Last );
	}

	[Fact]
	public void DeleteAFile ()
	{
		Open( docs, b => b.useDeleteButton = true );
		Rect window = browser.GetFileWindowRect();
		// Delete (160 px in, 50 up from the bottom) asks nothing for the folder in row 0. It asks
		// about a.txt in row 1.
		Row( 0 );
		Click( 160, window.height - 50 );
		Assert.DoesNotContain( "Are you sure", Shown() );
		Row( 1 );
		Click( 160, window.height - 50 );
		Assert.Contains( "|Are you sure you want to delete \"a.txt\"?|Cancel|Delete|", Shown() );
		// x 260 is the dialog's second button, Delete. The extra frame lets the delete finish and
		// the list refresh.
		MessageButton( 260 );
		Assert.False( File.Exists( docs + "/a.txt" ) );
		Assert.Contains( "|sub|b.txt|", Shown() );
	}

	[Fact]
	public void FilterButtonTogglesTheFilter ()
	{
		Make( "docs/d.log" );
		Open( docs, b => { b.useFilterButton = true; b.filterFileExtensions = new[] { ".txt" }; } );
		Assert.Contains( "|sub|a.txt|b.txt|Show all|", Shown() );
		// The filter button reads "Show all" while filtering and "Filter" once d.log is shown.
		Click( 60, browser.GetFileWindowRect().height - 60 );
		Assert.Contains( "|sub|a.txt|b.txt|d.log|Filter|", Shown() );
	}

	[Fact]
	public void RecentFiles ()
	{
		Open( docs );
		browser.CloseFileWindow();
		// Names and file infos come as two parallel lists, and row 0 of each belongs together.
		browser.gameObject.SendMessage( "FetchRecentFilesNames", new List<String> { "Recent b" } );
		browser.gameObject.SendMessage( "FetchRecentFilesInfos", new List<FileInfo> { new FileInfo( docs + "/b.txt" ) } );
		browser.OpenRecentFilesWindow();
		Assert.Contains( "|Recent b|Open|", Shown() );
		Pick( 0 );
		// The path comes back as given, without Win's backslashes.
		Assert.Equal( "OpenFile " + docs + "/b.txt", Last );
		UniFileBrowser first = browser;
		// The first browser moves to sub and closes by its tab. A new browser still opens in docs,
		// yet the first one keeps sub and lists c.txt.
		first.SetPath( docs + "/sub" );
		first.OpenRecentFilesWindow();
		first.CloseRecentFilesWindowTab();
		Start();
		browser.OpenFileWindow( String.Empty );
		Assert.Equal( "label " + Win( docs ), Last );
		browser.CloseFileWindow();
		first.SaveFileWindow();
		Assert.Contains( "|c.txt|", Shown() );
	}

	[Fact]
	public void MusicMenu ()
	{
		// On Android the rows come from DisplayLetters and from Receiver's answers to each Fetch
		// request, not from a folder.
		Application.platform = RuntimePlatform.Android;
		Start();
		browser.gameObject.SendMessage( "DisplayLetters", new List<String> { "A", "B" } );
		Assert.Equal( "label Select artists by alphabetical order", Last );
		// Row 1 is B, so Receiver sends B1 and B2. Row 1 again is B2, whose only album is "B2
		// album".
		Pick( 1 );
		Assert.Equal( "label Select Artist", Last );
		Assert.Contains( "|B1|B2|", Shown() );
		Pick( 1 );
		Assert.Equal( "label Select album by artist B2", Last );
		Pick( 0 );
		Assert.Equal( "label Select song from album B2 album by artist B2", Last );
		// FolderUp steps back from songs to albums. Two picks then reach the only song, whose path
		// Receiver built from the album name.
		browser.gameObject.SendMessage( "FolderUp" );
		Assert.Equal( "label Select album by artist B2", Last );
		Pick( 0 );
		Pick( 0 );
		Assert.Equal( "OpenFile /music/B2 album.mp3", Last );
	}

	[Fact]
	public void TouchScrollingSwipesAndFlings ()
	{
		for ( int i = 0; i < 14; i++ ) {
			Make( "many/f" + i.ToString( "00" ) );
		}
		Open( root + "/many" );
		Time.deltaTime = 0.5f;
		Touch( TouchPhase.Began, 0, 0.5f );
		// 8 px moves the list 32 px, one row. The release at 800 px/s then flings it 200, 100,
		// 50 and 25 px, and it stops under 100 px/s: 407 px in all.
		Touch( TouchPhase.Moved, 8, 0.5f );
		Touch( TouchPhase.Ended, 8, 0.01f );
		for ( int i = 0; i < 10; i++ ) {
			Host.Frame();
		}
		// After a 407 px scroll, the click 1 px below the list top lands at 408, which is row 12
		// (408 / 32 = 12.75), f12.
		Pick( 0 );
		Assert.Equal( "OpenFile " + Win( root + "/many/f12" ), Last );
	}

	[Fact]
	public void ResizeFollowsTheDrag ()
	{
		Open( docs );
		// 490, 590 is 10 px inside the 500 by 600 window's bottom-right corner. Dragging by +50,
		// +30 gives 550 by 630.
		Mouse( EventType.MouseDown, 490, 590 );
		Mouse( EventType.MouseDrag, 540, 620 );
		Mouse( EventType.MouseUp, 540, 620 );
		// A drag after the MouseUp changes nothing.
		Mouse( EventType.MouseDrag, 600, 700 );
		Assert.Equal( new Rect( 400, 150, 550, 630 ), browser.GetFileWindowRect() );
	}

	[Fact]
	public void MissingFolderShowsAnErrorAndFallsBack ()
	{
		Open( root + "/missing" );
		Assert.Equal( "label " + Win( root + "/proj" ), Last );
		String shown = Shown();
		Assert.Contains( "|Error|The directory \"" + Win( root + "/missing/" ) + "\" does not exist|OK|", shown );
		// While the error shows, a pick opens nothing.
		Pick( 0 );
		Assert.True( browser.FileWindowOpen() );
		// x 200 is the single OK button. Afterwards, row 0 of proj is p.txt, the only entry made
		// there.
		MessageButton( 200 );
		Assert.DoesNotContain( "Error", Shown() );
		Pick( 0 );
		Assert.Equal( "OpenFile " + Win( root + "/proj/p.txt" ), Last );
	}

	[Fact]
	public void WindowStateAndClosing ()
	{
		Start();
		browser.SetPath( docs );
		browser.SaveFileWindow();
		Assert.True( browser.FileWindowOpen() );
		Assert.StartsWith( "|Save file|", Shown() );
		browser.SetWindowTitle( "Export" );
		Assert.StartsWith( "|Export|", Shown() );
		Assert.Equal( new Rect( 400, 150, 500, 600 ), browser.GetFileWindowRect() );
		// Closing by the tab draws nothing and sends no FileWindowClosed, unlike CloseFileWindow.
		browser.CloseFileWindowTab();
		Assert.False( browser.FileWindowOpen() );
		Assert.Equal( "||", Shown() );
		Assert.DoesNotContain( "FileWindowClosed", Receiver.got );
		// A new browser reopens in docs, titled "Open file" rather than "Export".
		Start();
		browser.OpenFileWindow( String.Empty );
		Assert.Equal( "label " + Win( docs ), Last );
		Assert.StartsWith( "|Open file|", Shown() );
		browser.CloseFileWindow();
		Assert.Equal( "FileWindowClosed", Last );
	}
}
