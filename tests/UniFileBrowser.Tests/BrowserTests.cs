using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class Receiver : MonoBehaviour
{
	public List<String> got = new List<String>();

	void UpdateDirLabel ( String label )
	{
		got.Add( "UpdateDirLabel " + label );
	}
}

public class BrowserTests
{
	[Fact]
	public void OpeningAFolderSendsItsLabel ()
	{
		Host.Reset();
		Application.platform = RuntimePlatform.WindowsEditor;
		Screen.width = 800;
		Screen.height = 480;
		Application.dataPath = "/tmp/Assets";
		String folder = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
		Directory.CreateDirectory( folder );
		GameObject go = new GameObject();
		UniFileBrowser browser = go.AddComponent<UniFileBrowser>();
		browser.guiSkin = new GUISkin();
		browser.filterFileExtensions = new String[0];
		Receiver receiver = go.AddComponent<Receiver>();
		browser.Awake();
		browser.SetPath( folder );
		browser.OpenFileWindow( String.Empty );
		Assert.Contains( "UpdateDirLabel " + folder.Replace( "/", "\\" ), receiver.got );
	}
}
