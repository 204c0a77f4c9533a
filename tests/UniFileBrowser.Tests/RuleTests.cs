/*
 * Checks single rules the browser keeps, one per test. These cover how bad setup is reported,
 * which entries the extension and hidden-file filters keep, how a long path is shortened, where
 * FolderUp stops, that Cancel leaves files alone, how a tap differs from a drag, and the resize
 * limits.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Caller
{
	[Fact]
	public void UnsupportedScreenAndMissingSkinAreReported ()
	{
		// Debug.LogError writes to Console.Error, so the errors are captured in a StringWriter,
		// and the stream is restored in finally.
		TextWriter standardError = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError( errors );
		try {
			Screen.width = 1000;
			Start();
			Assert.Contains( "Resolution not supported! (1000x480)", errors.ToString() );
			// A 1000 by 480 screen is only reported, and the window keeps its default rect.
			Assert.Equal( new Rect( 400, 150, 500, 600 ), browser.GetFileWindowRect() );
			Start( b => b.guiSkin = null );
			Assert.Contains( "GUI skin missing", errors.ToString() );
			// Without a skin the component disables itself.
			Assert.False( browser.enabled );
		}
		finally {
			Console.SetError( standardError );
		}
	}

	[Fact]
	public void ExtensionFilterMatchesWholeExtensionsOfAnyCase ()
	{
		Make( "docs/B.TXT", "docs/atxt", "docs/c.md", "docs/d.log" );
		Open( docs, b => b.filterFileExtensions = new[] { "txt", ".md" } );
		// Extensions match with or without the dot and in any case, but only whole extensions, so
		// atxt and d.log are left out.
		Assert.Contains( "|sub|a.txt|b.txt|B.TXT|c.md|Open|", Shown() );
	}

	[Fact]
	public void HiddenFilesAndAppFoldersCanBeLeftOut ()
	{
		Make( "docs/.hidden", "docs/.git/x", "docs/X.app/x" );
		Open( docs, b => b.showHiddenOSXFiles = false );
		// .hidden, the .git folder and the X.app folder are all left out.
		Assert.Contains( "||sub|a.txt|b.txt|Open|", Shown() );
	}

	[Fact]
	public void LongPathLabelKeepsTheDeepestFoldersAfterAnEllipsis ()
	{
		String deep = "/" + new String( 'l', 30 ) + "/" + new String( 'm', 30 );
		Make( "docs" + deep + "/x" );
		Open( docs + deep );
		// The label keeps only the deepest folder after "...\".
		Assert.Equal( "label ...\\" + new String( 'm', 30 ), Last );
	}

	[Fact]
	public void FolderUpStopsAtTheRoot ()
	{
		Open( docs + "/" );
		Assert.Equal( "label " + Win( docs ), Last );
		for ( int i = 0; i < 10; i++ ) {
			browser.gameObject.SendMessage( "FolderUp" );
		}
		// Ten steps go past the top, and the label stops at the root, whose listing holds tmp.
		Assert.Equal( "label \\", Last );
		Assert.Contains( "|tmp|", Shown() );
	}

	[Fact]
	public void CancelKeepsTheFileOnReplaceAndOnDelete ()
	{
		Open( docs, b => { b.useDeleteButton = true; b.autoAddExtension = true; b.addedExtension = ".txt"; } );
		browser.CloseFileWindow();
		browser.SaveFileWindow();
		Row( 1 );
		OpenButton();
		// Picking the existing a.txt asks before replacing it, and x 140 is Cancel.
		Assert.Contains( "|A file with that name already exists. Are you sure you want to replace it?|Cancel|Replace|", Shown() );
		MessageButton( 140 );
		Click( 160, browser.GetFileWindowRect().height - 50 );
		Assert.Contains( "|Cancel|Delete|", Shown() );
		MessageButton( 140 );
		// After both Cancels, a.txt is still there and no SaveFile was sent.
		Assert.True( File.Exists( docs + "/a.txt" ) );
		Assert.DoesNotContain( Receiver.got, message => message.StartsWith( "SaveFile" ) );
		Assert.True( browser.FileWindowOpen() );
	}

	[Fact]
	public void TapOpensTheSelectedRowButADragDoesNot ()
	{
		Open( docs );
		Row( 0 );
		// A press and release on row 0 without movement is a tap, which opens the selected sub.
		Touch( TouchPhase.Began, 0, 0.05f );
		Touch( TouchPhase.Ended, 0, 0.05f );
		Assert.Equal( "label " + Win( docs + "/sub" ), Last );
		// The tap's own click landed on the new listing, so nothing is selected there.
		OpenButton();
		Assert.True( browser.FileWindowOpen() );
		Row( 0 );
		Touch( TouchPhase.Began, 0, 0.05f );
		for ( int i = 0; i < 3; i++ ) {
			// Moves of 1 px make this a drag, so the release opens nothing.
			Touch( TouchPhase.Moved, 1, 0.05f );
		}
		Touch( TouchPhase.Ended, 1, 0.05f );
		Assert.True( browser.FileWindowOpen() );
		Touch( TouchPhase.Began, 0, 0.05f );
		Touch( TouchPhase.Ended, 0, 0.05f );
		Assert.Equal( "OpenFile " + Win( docs + "/sub/c.txt" ), Last );
	}

	[Fact]
	public void ResizeIsClampedToTheLimits ()
	{
		Open( docs );
		Mouse( EventType.MouseDown, 490, 590 );
		Mouse( EventType.MouseDrag, -2000, -2000 );
		// The size is held between 435 by 300 and 1600 by 1200, and the position stays at 400,
		// 150.
		Assert.Equal( new Rect( 400, 150, 435, 300 ), browser.GetFileWindowRect() );
		Mouse( EventType.MouseDrag, 5000, 5000 );
		Assert.Equal( new Rect( 400, 150, 1600, 1200 ), browser.GetFileWindowRect() );
	}
}
