/*
 * A Unity IMGUI file browser that draws a resizable window for opening a file, saving a file or
 * picking a folder, and reports the choice by SendMessage ("OpenFile", "SaveFile", "OpenFolder")
 * to a chosen GameObject or to its own. Awake sets up styles and the start path and then disables
 * the component, so Update and OnGUI run only after one of the open methods has filled the listing
 * and enabled it. GetCurrentFileInfo rebuilds the shared lists: the selection grid indexes
 * fileDisplayList, which holds directories first and then files, and pathList holds the path parts
 * used for going up. SelectFile and DeleteFile are coroutines that pause on the message window,
 * polling showMessageWindow and then reading confirm. On Android the listing is instead a letters,
 * artists, albums and songs menu, fed through the Display methods in reply to Fetch messages sent
 * to its own GameObject.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class UniFileBrowser : MonoBehaviour
{
	public bool filterFiles = true;
	/// <summary>
	/// Awake puts a "." in front of any entry that lacks one. Each entry is compared with the
	/// lowercased file name.
	/// </summary>
	public String[] filterFileExtensions;
	public bool autoAddExtension;
	/// <summary>
	/// Awake puts a "." in front of this when autoAddExtension is set. It is appended to names
	/// chosen in Save mode.
	/// </summary>
	public String addedExtension;
	public bool useFilterButton;
	public bool useDeleteButton;
	/// <summary>
	/// When set, no directories or volumes are listed, so the list cannot be used to leave the
	/// folder.
	/// </summary>
	public bool limitToInitialFolder;
	/// <summary>
	/// Volume rows go at the front of dirList. They come from "/Volumes" on non-Windows systems and
	/// from the logical drives on Windows.
	/// </summary>
	public bool showVolumes;
	public bool allowAppBundleBrowsing;
	public bool showHiddenOSXFiles = true;
	/// <summary>
	/// Both IDs are passed to GUI.Window, so the file window and the message window need different
	/// values.
	/// </summary>
	public int fileWindowID = 50;
	public int messageWindowID = 51;
	/// <summary>
	/// AdjustForScreenAspect replaces this for the resolutions it knows.
	/// </summary>
	public Rect defaultFileWindowRect = new Rect( 400, 150, 500, 600 );
	/// <summary>
	/// Lower bounds for the window size. The upper bounds are 1600 by 1200, both in Awake and while
	/// resizing.
	/// </summary>
	public int minWindowWidth = 435;
	public int minWindowHeight = 300;
	public Vector2 messageWindowSize = new Vector2( 400, 160 );
	public Rect popupRect = new Rect( 25, 53, 300, 35 );
	/// <summary>
	/// Offsets of the select button from the window's right and bottom edges. The Delete button
	/// uses only the y value.
	/// </summary>
	public Vector2 buttonPosition = new Vector2( 190, 58 );
	public Vector2 buttonSize = new Vector2( 120, 50 );
	public int guiDepth = -1;
	public GUISkin guiSkin;
	public Texture windowTab;
	public Texture driveIcon;
	public Texture folderIcon;
	public Texture fileIcon;
	Vector2 scrollPos;
	/// <summary>
	/// Index into fileDisplayList, or -1 for no selection. oldSelectedFileNumber holds the last
	/// index handled, so fileName is updated only when the index changes.
	/// </summary>
	int selectedFileNumber = -1;
	int oldSelectedFileNumber = -1;
	/// <summary>
	/// Directory names, with volumes first, followed by file names. A grid index below
	/// dirList.Count is a directory row.
	/// </summary>
	List<String> dirList;
	List<String> fileList;
	GUIContent[] fileDisplayList;
	/// <summary>
	/// Height in pixels taken by controls outside the list. The list is this much shorter than the
	/// window.
	/// </summary>
	int windowControlsSpace = 205;
	GUIStyle scrollViewStyle;
	GUIStyle scrollViewStyleActive;
	GUIStyle popupListStyle;
	GUIStyle popupButtonStyle;
	GUIStyle popupBoxStyle;
	GUIStyle messageWindowStyle;
	String filePath;
	String fileName = String.Empty;
	/// <summary>
	/// False for the one frame after a listing rebuild, set by WaitForFrame. During that frame,
	/// selection changes and message buttons are ignored.
	/// </summary>
	bool frameDone = true;
	/// <summary>
	/// Parts of the current path, deepest folder first. The last entry is the root, such as "/" or
	/// "C:".
	/// </summary>
	GUIContent[] pathList;
	bool showPopup;
	int selectedPath = -1;
	/// <summary>
	/// Set to '\\' by SetDefaultPath on Windows. It is used both to split and to build paths.
	/// </summary>
	char pathChar = '/';
	bool windowsSystem;
	/// <summary>
	/// How many leading dirList entries are volumes. It is only meaningful while showVolumes is
	/// set.
	/// </summary>
	int numberOfVolumes;
	bool isRecentFiles;
	bool fileWindowOpen;
	Rect fileWindowRect;
	String windowTitle;
	/// <summary>
	/// Both arrays are indexed by (int)fileType, so their order follows the FileType values.
	/// </summary>
	String[] fileWindowTitles = { "Open file", "Save file", "Select folder" };
	String[] selectButtonText = { "Open", "Save", "Open" };
	FileType fileType = FileType.Open;
	/// <summary>
	/// Resize drag state. It holds the mouse position and window rect from when the bottom-right
	/// handle was pressed.
	/// </summary>
	bool handleClicked;
	Vector3 clickedPosition;
	Rect originalWindowRect;
	/// <summary>
	/// Set per platform in SetDefaultPath: the Command keys on macOS and the Control keys on
	/// Windows.
	/// </summary>
	int cmdKey1, cmdKey2;
	/// <summary>
	/// Taken inside DrawFileWindow, so it is in window-local coordinates. The same space is used by
	/// the resize handle rect and selectionAreaRect.
	/// </summary>
	Vector3 mousePos;
	int linePixelHeight;
	/// <summary>
	/// Blocks a second SelectFile or DeleteFile from starting while one is waiting on a confirm
	/// dialog.
	/// </summary>
	bool selectFileInProgress;
	bool arrowKeysDown;
	bool showFiles = true;
	GameObject objectToSendTo;
	/// <summary>
	/// Set when the listed directory is missing, so the next SetDefaultPath ignores the path stored
	/// in PlayerPrefs.
	/// </summary>
	bool resetPath;
	List<String> recentFilesDisplayNames;
	List<FileInfo> recentFileInfos;
	int recentFileSelectedFile = -1;
	List<String> lettersDisplayNames;
	List<String> artistsDisplayNames;
	List<String> albumsDisplayNames;
	List<String> songsDisplayNames;
	List<String> songsPaths;
	MenuLevels currentMenuLevel;
	String currentLetter;
	String currentArtist;
	String currentAlbum;
	/// <summary>
	/// Touch state for Update. touchedFileNumber is the row that a touch may tap. tapTimer counts
	/// down from tapTimerStart, and movement after it runs out turns the tap into a scroll.
	/// scrollVelocity keeps a fling moving after release.
	/// </summary>
	int touchedFileNumber = -1;
	float scrollVelocity;
	float timeTouchPhaseEnded;
	float previousDelta;
	float inertiaDuration = .7f;
	float minSlideTime = 2.0f;
	float tapTimerStart = .1f;
	float tapTimer;
	Rect selectionAreaRect;
	MessageWindowType messageWindowType;
	String button1Text;
	String button2Text;
	String message;
	bool showMessageWindow;
	String messageWindowTitle;
	Rect messageWindowRect;
	/// <summary>
	/// Result of the last message window. It is true only when the second button was pressed.
	/// </summary>
	bool confirm = true;
	bool messageWindowDelay;

	/// <summary>
	/// Turns itself off when no skin is assigned, because every style below comes from the skin.
	/// </summary>
	public virtual void Awake ()
	{
		if ( !guiSkin )
		{
			Debug.LogError ( "GUI skin missing" );
			enabled = false;
			return;
		}
		// Android opens on the letters menu with no artist or album chosen.
		if ( Application.platform == RuntimePlatform.Android )
		{
			currentMenuLevel = MenuLevels.Letters;
			currentLetter = String.Empty;
			currentArtist = String.Empty;
			currentAlbum = String.Empty;
		}
		AdjustForScreenAspect ();
		SetDefaultPath ();
		fileWindowRect = defaultFileWindowRect;
		// For example, a default width of 300 becomes 435, and 2000 becomes 1600.
		fileWindowRect.width = Mathf.Clamp ( fileWindowRect.width, minWindowWidth, 1600 );
		fileWindowRect.height = Mathf.Clamp ( fileWindowRect.height, minWindowHeight, 1200 );
		// Centers the message window. On a 1024 by 768 screen with a 400 by 160 window, the corner
		// is at (312, 304).
		messageWindowRect = new Rect ( Screen.width / 2 - messageWindowSize.x / 2, Screen.height / 2 - messageWindowSize.y / 2, messageWindowSize.x, messageWindowSize.y );
		scrollViewStyle = guiSkin.GetStyle ( "listScrollview" );
		scrollViewStyleActive = guiSkin.GetStyle ( "listScrollviewActive" );
		popupListStyle = guiSkin.GetStyle ( "popupList" );
		popupButtonStyle = guiSkin.GetStyle ( "popupButton" );
		popupBoxStyle = guiSkin.GetStyle ( "popupBox" );
		messageWindowStyle = guiSkin.GetStyle ( "messageWindow" );
		// Turns, for example, "txt" into ".txt", writing in place through a separate index.
		var i = 0;
		foreach (String item in filterFileExtensions) {
			if ( !item.StartsWith ( "." ) ) {
				filterFileExtensions [i] = "." + item;
			}
			i++;
		}
		if ( autoAddExtension && !addedExtension.StartsWith ( "." ) ) {
			addedExtension = "." + addedExtension;
		}
		// Height of one list row, measured with the folder icon in the list style.
		linePixelHeight = (int)scrollViewStyle.CalcHeight ( new GUIContent ( " ", folderIcon ), 1 );
		// Stays disabled until OpenFileWindow, SaveFileWindow, OpenFolderWindow,
		// OpenRecentFilesWindow or DisplayLetters enables it.
		this.enabled = false;
	}

	/// <summary>
	/// Picks a preset window rect for an exact screen size only. 800 by 480 keeps the inspector
	/// value, and any other size logs an error and also keeps it. Some presets have negative
	/// offsets, so the window starts partly off screen.
	/// </summary>
	public virtual void AdjustForScreenAspect ()
	{
		if ( Screen.width == 320 && Screen.height == 240 ) {
			defaultFileWindowRect = new Rect ( -26, -62, 366, 373 );
		}
		else if ( Screen.width == 400 && Screen.height == 240 ) {
			defaultFileWindowRect = new Rect ( -26, -62, 447, 373 );
		}
		else if ( Screen.width == 432 && Screen.height == 240 ) {
			defaultFileWindowRect = new Rect ( -10, -62, 447, 373 );
		}
		else if ( Screen.width == 480 && Screen.height == 320 ) {
			defaultFileWindowRect = new Rect ( -26, -37, 526, 427 );
		}
		else if ( Screen.width == 640 && Screen.height == 480 ) {
			defaultFileWindowRect = new Rect ( -24, 15, 682, 535 );
		}
		else if ( Screen.width == 800 && Screen.height == 480 ) {
			return;
		}
		else if ( Screen.width == 854 && Screen.height == 480 ) {
			defaultFileWindowRect = new Rect ( 3, 15, 842, 535 );
		}
		else if ( Screen.width == 960 && Screen.height == 640 ) {
			defaultFileWindowRect = new Rect ( -22, 66, 997, 640 );
		}
		else if ( Screen.width == 1024 && Screen.height == 600 ) {
			defaultFileWindowRect = new Rect ( -8, 53, 1034, 615 );
		}
		else if ( Screen.width == 1024 && Screen.height == 768 ) {
			defaultFileWindowRect = new Rect ( -20, 107, 1057, 725 );
		}
		else if ( Screen.width == 1280 && Screen.height == 768 ) {
			defaultFileWindowRect = new Rect ( -20, 107, 1312, 725 );
		}
		else if ( Screen.width == 1280 && Screen.height == 720 ) {
			defaultFileWindowRect = new Rect ( 19, 92, 1238, 693 );
		}
		else if ( Screen.width == 1280 && Screen.height == 800 ) {
			defaultFileWindowRect = new Rect ( -14, 117, 1303, 748 );
		}
		else {
			Debug.LogError ( "Resolution not supported! (" + Screen.width + "x" + Screen.height + ") File browser will not work properly." );
		}
	}

	public virtual void Update ()
	{
		// With no single touch, a fling slows down. Each frame the velocity loses deltaTime times
		// itself and moves the list, and it stops below 100. For example, 1000 at a deltaTime of
		// 0.02 becomes 980 and scrolls 19.6 pixels.
		if ( Input.touchCount != 1 ) {
			touchedFileNumber = -1;
			if ( scrollVelocity != 0 ) {
				scrollVelocity -= Time.deltaTime * scrollVelocity;
				scrollPos.y += scrollVelocity * Time.deltaTime;
				if ( Mathf.Abs ( scrollVelocity ) < 100 ) {
					scrollVelocity = 0;
				}
			}
		}
		else {
			// The tap timer runs only while a row is a tap candidate.
			if ( touchedFileNumber > -1 ) {
				tapTimer -= Time.deltaTime;
			}
			Touch touch = Input.touches[0];
			if ( touch.phase == TouchPhase.Began ) {
				// The row the grid currently has selected becomes the tap candidate, and any fling
				// stops.
				touchedFileNumber = selectedFileNumber;
				tapTimer = tapTimerStart;
				previousDelta = 0;
				scrollVelocity = 0;
			}
			else if ( touch.phase == TouchPhase.Canceled ) {
				touchedFileNumber = -1;
				previousDelta = 0;
			}
			else if ( touch.phase == TouchPhase.Moved ) {
				if ( tapTimer < 0 ) {
					touchedFileNumber = -1;
				}
				previousDelta = touch.deltaPosition.y;
				// Dragging scrolls four pixels per pixel of finger movement.
				scrollPos.y += touch.deltaPosition.y * 4;
			}
			else if ( touch.phase == TouchPhase.Ended ) {
				tapTimer = tapTimerStart;
				// A release counts as a tap only for a candidate row, inside the list area, with
				// the last movement under 200 pixels per second. Otherwise the last movement speed
				// becomes the fling velocity.
				if ( touchedFileNumber > -1 && selectionAreaRect.Contains ( mousePos ) && Mathf.Abs ( previousDelta / touch.deltaTime ) < 200 ) {
					StartCoroutine ( SelectFile() );
				}
				else {
					scrollVelocity = previousDelta / touch.deltaTime;
					timeTouchPhaseEnded = Time.time;
				}
			}
		}
	}

	/// <summary>
	/// Picks the starting folder: the path saved by CloseFileWindow, or a platform default when
	/// nothing is stored or resetPath is set. It also sets the separator and command keys per
	/// platform. Called from Awake and from HandleError.
	/// </summary>
	public virtual void SetDefaultPath ()
	{
		if ( !resetPath ) {
			filePath = PlayerPrefs.GetString ( "filePath" );
		}
		else {
			filePath = "";
		}
		resetPath = false;
		switch ( Application.platform ) {
			case RuntimePlatform.OSXEditor:
				if ( filePath.Length < 1 ) {
					filePath = Application.dataPath;
				}
				else {
					// A stored path already ends in a separator, so this keeps the same folder.
					// "/a/b/" stays "/a/b/".
					filePath = filePath.Substring ( 0, filePath.LastIndexOf ( pathChar ) ) + pathChar;
				}
				cmdKey1 = (int)KeyCode.LeftCommand;
				cmdKey2 = (int)KeyCode.RightCommand;
				break;
			case RuntimePlatform.WindowsEditor:
				if ( filePath.Length < 1 ) {
					filePath = Application.dataPath;
				}
				pathChar = '\\';
				// For example, a dataPath of "C:/proj/Assets" becomes "C:\proj\Assets" and then
				// "C:\proj\". A stored "C:\a\b\" stays "C:\a\b\".
				filePath = filePath.Replace ( "/", "\\" );
				filePath = filePath.Substring ( 0, filePath.LastIndexOf ( pathChar ) ) + pathChar;
				cmdKey1 = (int)KeyCode.LeftControl;
				cmdKey2 = (int)KeyCode.RightControl;
				windowsSystem = true;
				break;
			case RuntimePlatform.OSXPlayer:
				// dataPath ends in the app's Contents folder, so a fresh start drops it and one more
				// level, and opens the folder that holds the app.
				if ( filePath.Length < 1 ) {
					filePath = Application.dataPath;
					filePath = filePath.Substring ( 0, filePath.LastIndexOf ( pathChar ) );
				}
				filePath = filePath.Substring ( 0, filePath.LastIndexOf ( pathChar ) ) + pathChar;
				cmdKey1 = (int)KeyCode.LeftCommand;
				cmdKey2 = (int)KeyCode.RightCommand;
				break;
			case RuntimePlatform.WindowsPlayer:
				if ( filePath.Length < 1 ) {
					filePath = Application.dataPath;
				}
				pathChar = '\\';
				filePath = filePath.Replace ( "/", "\\" );
				filePath = filePath.Substring ( 0, filePath.LastIndexOf ( pathChar ) ) + pathChar;
				cmdKey1 = (int)KeyCode.LeftControl;
				cmdKey2 = (int)KeyCode.RightControl;
				windowsSystem = true;
				break;
			case RuntimePlatform.IPhonePlayer:
			case RuntimePlatform.Android:
				if ( filePath.Length < 1 ) {
					// On mobile, the process's current directory is used as it is, with no
					// trimming and no separator added.
					filePath = Directory.GetCurrentDirectory();
				}
				break;
			default:
				Debug.LogError ( "You are not using a supported platform" );
				// Any other platform logs an error and quits.
				Application.Quit ();
				break;
		}
	}

	public virtual bool FileWindowOpen()
	{
		return fileWindowOpen;
	}

	public virtual Rect GetFileWindowRect()
	{
		return fileWindowRect;
	}

	/// <summary>
	/// Draws with the browser's skin and restores the caller's skin at the end. While no message
	/// window is shown, focus is kept on the file window; otherwise the message window is drawn and
	/// brought to the front over it.
	/// </summary>
	public virtual void OnGUI()
	{
		GUISkin backupSkin = GUI.skin;
		GUI.skin = guiSkin;
		GUI.depth = guiDepth;
		fileWindowRect = GUI.Window( fileWindowID, fileWindowRect, windowID => DrawFileWindow(), windowTitle );
		if ( !showMessageWindow ) {
			GUI.FocusWindow( fileWindowID );
		}
		else if ( !messageWindowDelay || !messageWindowRect.Contains( Event.current.mousePosition ) ) {
			GUI.Window( messageWindowID, messageWindowRect, windowID => MessageWindow(), messageWindowTitle, messageWindowStyle );
			GUI.BringWindowToFront( messageWindowID );
		}
		messageWindowDelay = false;
		// Deal with resizing window
		if ( Event.current.type == EventType.MouseDown ) {
			// The resize handle is the 25 by 25 pixel square at the window's bottom-right corner,
			// tested in window-local coordinates.
			if ( new Rect( fileWindowRect.width - 25, fileWindowRect.height - 25, 25, 25 ).Contains( mousePos ) ) {
				handleClicked = true;
				clickedPosition = mousePos;
				originalWindowRect = fileWindowRect;
			}
		}
		if ( handleClicked ) {
			if ( Event.current.type == EventType.MouseDrag ) {
				// The new size is the size at press time plus the mouse offset, clamped. A 500
				// pixel wide window dragged 60 pixels right becomes 560.
				fileWindowRect.width = Mathf.Clamp ( originalWindowRect.width + (mousePos.x - clickedPosition.x), minWindowWidth, 1600 );
				fileWindowRect.height = Mathf.Clamp ( originalWindowRect.height + (mousePos.y - clickedPosition.y),minWindowHeight, 1200 );
			}
			else if ( Event.current.type == EventType.MouseUp ) {
				handleClicked = false;
			}
		}
		GUI.skin = backupSkin;
	}

	/// <summary>
	/// Window function for the file window. While a message window is shown, every control here is
	/// disabled.
	/// </summary>
	void DrawFileWindow()
	{
		mousePos = Event.current.mousePosition;
		if ( showMessageWindow ) {
			GUI.enabled = false;
		}
		// In Folder mode the Select button closes the window and sends the current folder path,
		// and nothing else is drawn for that event.
		if ( fileType == FileType.Folder && GUI.Button( new Rect( fileWindowRect.width - 100, popupRect.y, 78, popupRect.height ), "Select" ) ) {
			if ( objectToSendTo == null ) {
				objectToSendTo = gameObject;
			}
			CloseFileWindow();
			objectToSendTo.SendMessage( "OpenFolder", filePath );
		}
		else {
			// Filename
			if ( fileType != FileType.Save ) {
				GUI.enabled = false;
			}
			if ( fileType != FileType.Folder ) {
				fileName = GUI.TextField( new Rect( 115, 100, fileWindowRect.width - 140, 30 ), fileName, 60 );
			}
			if ( !showMessageWindow ) {
				GUI.enabled = true;
			}
			// Files
			selectionAreaRect = new Rect( 25, 135, fileWindowRect.width - 50, fileWindowRect.height - windowControlsSpace );
			if ( arrowKeysDown ) {
				GUI.SetNextControlName( "Area" );
			}
			GUILayout.BeginArea( selectionAreaRect, String.Empty, "box" );
			scrollPos = GUILayout.BeginScrollView( scrollPos );
			if ( touchedFileNumber == -1 ) {
				// One-column grid. The active style marks a row that a touch may select.
				selectedFileNumber = GUILayout.SelectionGrid( selectedFileNumber, fileDisplayList, 1, scrollViewStyle, GUILayout.MaxWidth( 1600 ) );
			}
			else {
				selectedFileNumber = GUILayout.SelectionGrid( selectedFileNumber, fileDisplayList, 1, scrollViewStyleActive, GUILayout.MaxWidth( 1600 ) );
			}
			recentFileSelectedFile = selectedFileNumber;
			// Maps a new index to a name. With 3 directories, index 5 gives fileList[2]. A
			// directory row clears the name. In Save mode the extension is appended when
			// autoAddExtension is set.
			if ( selectedFileNumber != oldSelectedFileNumber && frameDone ) {
				oldSelectedFileNumber = selectedFileNumber;
				if ( selectedFileNumber >= dirList.Count && selectedFileNumber - dirList.Count < fileList.Count ) {
					fileName = fileList[selectedFileNumber - dirList.Count];
				}
				else {
					fileName = String.Empty;
				}
				if ( fileType == FileType.Save && autoAddExtension && !fileName.EndsWith( addedExtension ) ) {
					fileName += addedExtension;
				}
			}
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			if ( arrowKeysDown ) {
				GUI.FocusControl( "Area" );
			}
			if ( useFilterButton ) {
				GUI.Label( new Rect ( 40, fileWindowRect.height - 76, 120, 50 ), windowTab );
				// Toggling the filter lists the folder again with the new setting.
				if ( GUI.Button( new Rect( 50, fileWindowRect.height - 66, 80, 33 ), !filterFiles ? "Filter" : "Show all" ) ) {
					filterFiles = !filterFiles;
					GetCurrentFileInfo();
				}
			}
			// Delete is disabled with no name, and in Save mode also when the name is only the
			// added extension.
			if ( useDeleteButton && fileType != FileType.Folder ) {
				if ( fileType == FileType.Open ) {
					if ( fileName == String.Empty ) {
						GUI.enabled = false;
					}
				}
				else {
					if ( fileName == String.Empty || ( autoAddExtension && fileName == addedExtension ) ) {
						GUI.enabled = false;
					}
				}
				if ( GUI.Button( new Rect ( 150, fileWindowRect.height - buttonPosition.y, buttonSize.x, buttonSize.y ), "Delete" ) ) {
					StartCoroutine ( DeleteFile() );
				}
			}
			if ( !showMessageWindow ) {
				GUI.enabled = true;
			}
			// Open mode needs any row, and a directory row opens that directory. Folder mode needs
			// a directory row. Save mode needs a name that is more than the added extension.
			if ( fileType == FileType.Open ) {
				if ( selectedFileNumber == -1 ) {
					GUI.enabled = false;
				}
			}
			else if ( fileType == FileType.Folder ) {
				if ( selectedFileNumber == -1 || selectedFileNumber >= dirList.Count ) {
					GUI.enabled = false;
				}
			}
			else if ( fileName == String.Empty || (autoAddExtension && fileName == addedExtension ) ) {
				GUI.enabled = false;
			}
			if ( GUI.Button( new Rect( fileWindowRect.width - buttonPosition.x, fileWindowRect.height - buttonPosition.y, buttonSize.x, buttonSize.y ), selectButtonText[(int)fileType] ) ) {
				StartCoroutine ( SelectFile() );
			}
			if ( !showMessageWindow ) {
				GUI.enabled = true;
			}
		}
	}

	/// <summary>
	/// Shows an error dialog with one OK button and clears the typed name.
	/// </summary>
	void ShowError ( String msg )
	{
		message = msg;
		messageWindowTitle = "Error";
		showMessageWindow = true;
		messageWindowType = MessageWindowType.Error;
		fileName = String.Empty;
	}

	/// <summary>
	/// The caller waits while showMessageWindow is true and then reads confirm. b1Text gives false
	/// and b2Text gives true.
	/// </summary>
	void ShowConfirmMessage ( String title, String msg, String b1Text, String b2Text )
	{
		message = msg;
		button1Text = b1Text;
		button2Text = b2Text;
		messageWindowTitle = title;
		showMessageWindow = true;
		messageWindowType = MessageWindowType.Confirm;
	}

	void MessageWindow()
	{
		GUILayout.Space( 32 );
		GUILayout.Label( message );
		if ( messageWindowType == MessageWindowType.Error ) {
			// Buttons are ignored during the frame after a listing rebuild. In a 400 pixel wide
			// window, the confirm buttons span x 90 to 190 and 210 to 310.
			if ( GUI.Button( new Rect( messageWindowSize.x / 2 - 25, messageWindowSize.y - ( buttonSize.y + 15 ), 50, buttonSize.y ), "OK" )
				&& frameDone )
			{
				CloseMessageWindow ( false );
			}
		}
		else if ( messageWindowType == MessageWindowType.Confirm ) {
			if ( GUI.Button( new Rect( messageWindowSize.x / 2 - 110, messageWindowSize.y - ( buttonSize.y + 15 ), 100, buttonSize.y ), button1Text )
				&& frameDone )
			{
				CloseMessageWindow ( false );
			}
			if ( GUI.Button( new Rect( messageWindowSize.x / 2 + 10, messageWindowSize.y - ( buttonSize.y + 15 ), 100, buttonSize.y ), button2Text ) 
				&& frameDone )
			{
				CloseMessageWindow ( true );
			}
		}
	}

	void CloseMessageWindow ( bool isConfirmed )
	{
		showMessageWindow = false;
		confirm = isConfirmed;
	}

	/// <summary>
	/// Clears the selection, waits one frame, and clears it again, with frameDone false in between.
	/// </summary>
	protected virtual IEnumerator WaitForFrame()
	{
		frameDone = false;
		selectedFileNumber = -1;
		yield return null;
		frameDone = true;
		selectedFileNumber = -1;
	}

	/// <summary>
	/// Rebuilds filePath from the root (the last entry) down to pathEntry, then lists it. Entry 0
	/// gives the current folder, and entry 1 gives its parent.
	/// </summary>
	void BuildPathList ( int pathEntry )
	{
		filePath = "";
		for (int i = pathList.Length - 1; i >= pathEntry; i--) {
			filePath += pathList[i].text;
			// A root element that is the separator itself, such as "/", gets no second one. A
			// Windows drive such as "C:" needs one. For example, ["Docs","home","/"] with entry 1
			// gives "/home/".
			if ( i < pathList.Length - 1 || pathList[i].text != pathChar.ToString() ) {
				filePath += pathChar;
			}
		}
		selectedPath = -1;
		GetCurrentFileInfo();
	}

	/// <summary>
	/// Stores the letters and, unlike the other Display methods, also lists them and opens the
	/// window.
	/// </summary>
	protected virtual void DisplayLetters ( List<String> letters )
	{
		lettersDisplayNames = letters;
		currentMenuLevel = MenuLevels.Letters;
		isRecentFiles = false;
		GetCurrentFileInfo ();
		ShowFileWindow();
	}

	/// <summary>
	/// Stores the list only. It is shown the next time GetCurrentFileInfo runs.
	/// </summary>
	protected virtual void DisplayArtists ( List<String> artists )
	{
		artistsDisplayNames = artists;
	}

	protected virtual void DisplayAlbums ( List<String> albums )
	{
		albumsDisplayNames = albums;
	}

	/// <summary>
	/// songs[0] holds display names and songs[1] holds file paths, matched by index.
	/// </summary>
	protected virtual void DisplaySongs ( List<String>[] songs )
	{
		songsDisplayNames = songs[0];
		songsPaths = songs[1];
	}

	protected virtual void FetchRecentFilesNames ( List<String> displayNames )
	{
		recentFilesDisplayNames = displayNames;
	}

	protected virtual void FetchRecentFilesInfos ( List<FileInfo> fileInfos )
	{
		recentFileInfos = fileInfos;
	}

	/// <summary>
	/// Rebuilds dirList, fileList, fileDisplayList and pathList for the current mode and path,
	/// resets selection and scroll, and refreshes the path label. Errors go to HandleError or
	/// HandleAccessError.
	/// </summary>
	void GetCurrentFileInfo()
	{
		// A click carried over to the new listing is not taken as a choice.
		StartCoroutine( WaitForFrame() );
		dirList = new List<String>();
		fileList = new List<String>();
		int i;
		if ( isRecentFiles ) {
			if ( showFiles && recentFileInfos.Count > 0 ) {
				for (i = 0; i < recentFileInfos.Count; i++) {
					fileList.Add ( recentFileInfos[i].Name );
				}
			}
			// Recent files use the display names, matched by index to recentFileInfos.
			fileDisplayList = new GUIContent[recentFilesDisplayNames.Count];
			for (i = 0; i < fileList.Count; i++) {
				fileDisplayList[i] = new GUIContent ( recentFilesDisplayNames[i], fileIcon );
			}
			selectedFileNumber = oldSelectedFileNumber = -1;
			scrollPos = Vector2.zero;
		}
		else {
			if ( Application.platform != RuntimePlatform.Android )
			{
				DirectoryInfo dir = new DirectoryInfo( filePath );
				if ( !dir.Exists ) {
					resetPath = true;
					// resetPath makes the recovery in HandleError fall back to the platform
					// default path rather than the stored one.
					HandleError( "The directory \"" + filePath + "\" does not exist" );
				}
				else {
					FileInfo[] fileArray;
					DirectoryInfo[] dirArray;
					try {
						fileArray = dir.GetFiles();
						dirArray = dir.GetDirectories();
					}
					catch ( Exception err ) {
						if ( err is UnauthorizedAccessException ) {
							HandleAccessError( err.Message );
						}
						else {
							HandleError( err.Message );
						}
						// Leaves the listing shown before this call on screen.
						return;
					}
					if ( !limitToInitialFolder ) {
						if ( dirArray.Length > 0 ) {
							for (i = 0; i < dirArray.Length; i++) {
								if ( dirArray[i].Name.EndsWith( ".app" ) && !allowAppBundleBrowsing ) {
									continue;
								}
								else if ( dirArray[i].Name.StartsWith( "." ) && !showHiddenOSXFiles ) {
									continue;
								}
								dirList.Add ( dirArray[i].Name );
							}
							// Volumes are inserted after sorting, so they stay ahead of the sorted
							// folders.
							dirList.Sort();
						}
						if ( showVolumes ) {
							if ( !windowsSystem ) {
								try {
									dir = new DirectoryInfo( "/Volumes" );
									dirArray = dir.GetDirectories();
									numberOfVolumes = dirArray.Length;
									for (i = 0; i < numberOfVolumes; i++) {
										dirList.Insert ( i, dirArray[i].Name );
									}
								}
								catch ( Exception err ) {
									HandleError( err.Message );
								}
							}
							else {
								String[] vols = Directory.GetLogicalDrives();
								for (i = 0; i < vols.Length; i++) {
									// Drops the trailing separator, so "C:\" is listed as "C:".
									dirList.Insert ( i, vols[i].Substring( 0, vols[i].Length - 1 ) );
								}
								numberOfVolumes = vols.Length;
							}
						}
					}
					if ( showFiles ) {
						if ( fileArray.Length > 0 ) {
							for (i = 0; i < fileArray.Length; i++) {
								if ( fileArray[i].Name.StartsWith( "." ) && !showHiddenOSXFiles ) {
									continue;
								}
								if ( filterFiles && filterFileExtensions.Length > 0 ) {
									// Files that match no extension are skipped. File names are
									// lowercased before the comparison.
									bool noExtensionMatched = true;
									for (int j = 0; j < filterFileExtensions.Length; j++) {
										if ( fileArray[i].Name.ToLower().EndsWith( filterFileExtensions[j] ) ) {
											noExtensionMatched = false;
											break;
										}
									}
									if ( noExtensionMatched ) {
										continue;
									}
								}
								fileList.Add ( fileArray[i].Name );
							}
							fileList.Sort();
						}
					}
					// Directories first, then files, which is why grid indexes are offset by
					// dirList.Count.
					fileDisplayList = new GUIContent[dirList.Count + fileList.Count];
					for (i = 0; i < dirList.Count; i++) {
						if ( showVolumes && i < numberOfVolumes ) {
							fileDisplayList[i] = new GUIContent ( dirList[i], driveIcon );
						}
						else {
							fileDisplayList[i] = new GUIContent ( dirList[i], folderIcon );
						}
					}
					for (i = 0; i < fileList.Count; i++) {
						fileDisplayList[i + dirList.Count] = new GUIContent ( fileList[i], fileIcon );
					}
					// The last split piece, after the trailing separator, is dropped, and empty
					// pieces become the separator. "/home/me/" gives "/", "home", "me", reversed
					// to "me", "home", "/". "C:\Users\" gives "Users", "C:".
					var pathListAsSystemPath = filePath.Split ( pathChar );
					List<String> pathListForDisplayAsList = new List<String>();
					for (i = 0; i < pathListAsSystemPath.Length - 1; i++) {
						if ( pathListAsSystemPath[i] == String.Empty ) {
							pathListForDisplayAsList.Add ( pathChar.ToString() );
						}
						else {
							pathListForDisplayAsList.Add ( pathListAsSystemPath[i] );
						}
					}
					pathListForDisplayAsList.Reverse();
					pathList = new GUIContent[pathListForDisplayAsList.Count];
					for (i = 0; i < pathList.Length; i++) {
						pathList[i] = new GUIContent ( pathListForDisplayAsList[i], folderIcon );
					}
					selectedFileNumber = oldSelectedFileNumber = -1;
					scrollPos = Vector2.zero;
					// A fresh Save listing starts with just the extension in the name field.
					if ( autoAddExtension && fileType == FileType.Save ) {
						fileName = addedExtension;
					}
					else {
						fileName = String.Empty;
					}
					UpdateDirectoryLabel();
				}
			}
			else {
				if ( currentMenuLevel == MenuLevels.Letters && lettersDisplayNames.Count > 0 ) {
					fileDisplayList = new GUIContent[lettersDisplayNames.Count];
					for (i = 0; i < lettersDisplayNames.Count; i++) {
					  fileDisplayList[i] = new GUIContent ( lettersDisplayNames[i], fileIcon );
					}
				}
				else if ( currentMenuLevel == MenuLevels.Artist && artistsDisplayNames.Count > 0 ) {
					fileDisplayList = new GUIContent[artistsDisplayNames.Count];
					for (i = 0; i < artistsDisplayNames.Count; i++) {
					  fileDisplayList[i] = new GUIContent ( artistsDisplayNames[i], fileIcon );
					}
				}
				else if ( currentMenuLevel == MenuLevels.Album && albumsDisplayNames.Count > 0 ) {
					fileDisplayList = new GUIContent[albumsDisplayNames.Count];
					for (i = 0; i < albumsDisplayNames.Count; i++) {
					  fileDisplayList[i] = new GUIContent ( albumsDisplayNames[i], fileIcon );
					}
				}
				else if ( currentMenuLevel == MenuLevels.Song && songsDisplayNames.Count > 0 ) {
					// At the song level, fileList holds the song paths, one per displayed name.
					for (i = 0; i < songsPaths.Count; i++) {
					  fileList.Add ( songsPaths[i] );
					}
					fileDisplayList = new GUIContent[songsDisplayNames.Count];
					for (i = 0; i < songsDisplayNames.Count; i++) {
					  fileDisplayList[i] = new GUIContent ( songsDisplayNames[i], fileIcon );
					}
				}
				UpdateDirectoryLabel();
				selectedFileNumber = oldSelectedFileNumber = -1;
				scrollPos = Vector2.zero;
			}
		}
	}

	/// <summary>
	/// pathList still describes the last folder listed successfully, so entry 0 returns there.
	/// </summary>
	void HandleAccessError ( String errorMessage )
	{
		ShowError( errorMessage );
		BuildPathList( 0 );
	}

	/// <summary>
	/// Goes back to the default path, shows an empty listing and then lists the default path, in the
	/// open window or by reopening it.
	/// </summary>
	void HandleError ( String errorMessage )
	{
		ShowError( errorMessage );
		SetDefaultPath();
		fileDisplayList = new GUIContent[0];
		pathList = new GUIContent[0];
		if ( fileWindowOpen ) {
			GetCurrentFileInfo();
		}
		else {
			OpenFileWindow( filePath );
		}
	}

	/// <summary>
	/// Separators are converted only once SetDefaultPath has flagged Windows. A trailing separator
	/// is always added, so "C:/data" becomes "C:\data\".
	/// </summary>
	public virtual void SetPath ( String thisPath )
	{
		filePath = thisPath;
		if ( windowsSystem ) {
			filePath = filePath.Replace( "/", "\\" );
		}
		if ( !filePath.EndsWith( pathChar.ToString() ) ) {
			filePath += pathChar;
		}
	}

	/// <summary>
	/// Receiver for OpenFile, SaveFile, OpenFolder and UpdateDirLabel. When it is null, the
	/// component's own GameObject is used.
	/// </summary>
	public virtual void SetGameObject ( GameObject go )
	{
		objectToSendTo = go;
	}

	public virtual void OpenRecentFilesWindow()
	{
		// Each open method does nothing while a window is already open.
		if ( fileWindowOpen ) {
			return;
		}
		isRecentFiles = true;
		showFiles = true;
		fileType = FileType.Open;
		ShowFileWindow();
	}

	public virtual void OpenFileWindow( String path )
	{
		if ( fileWindowOpen ) {
			return;
		}
		// An empty path keeps the current filePath.
		if ( path != String.Empty ) {
			filePath = path;
		}
		isRecentFiles = false;
		showFiles = true;
		fileType = FileType.Open;
		ShowFileWindow();
	}

	public virtual void OpenFolderWindow( bool showFiles )
	{
		if ( fileWindowOpen ) {
			return;
		}
		isRecentFiles = false;
		this.showFiles = showFiles;
		fileType = FileType.Folder;
		ShowFileWindow();
	}

	public virtual void SaveFileWindow()
	{
		if ( fileWindowOpen ) {
			return;
		}
		isRecentFiles = false;
		showFiles = true;
		fileType = FileType.Save;
		ShowFileWindow();
	}

	/// <summary>
	/// Updates the label, lists the folder, sets the title for fileType and enables the component,
	/// so OnGUI and Update start running.
	/// </summary>
	void ShowFileWindow()
	{
		if ( !isRecentFiles ) {
			UpdateDirectoryLabel();
		}
		GetCurrentFileInfo();
		windowTitle = fileWindowTitles[(int)fileType];
		fileWindowOpen = true;
		enabled = true;
	}

	/// <summary>
	/// Refused while a message window is open. The saved path is what SetDefaultPath reads next
	/// time. FileWindowClosed goes to this component's own GameObject, and a missing receiver is
	/// allowed.
	/// </summary>
	public virtual void CloseFileWindow()
	{
		if ( showMessageWindow ) {
			return;
		}
		PlayerPrefs.SetString ( "filePath", filePath );
		fileWindowOpen = false;
		selectedFileNumber = oldSelectedFileNumber = -1;
		fileName = String.Empty;
		SendMessage( "FileWindowClosed", SendMessageOptions.DontRequireReceiver );
		enabled = false;
	}

	/// <summary>
	/// Same as CloseFileWindow but without sending FileWindowClosed.
	/// </summary>
	public virtual void CloseFileWindowTab()
	{
		if ( showMessageWindow ) {
			return;
		}
		PlayerPrefs.SetString( "filePath", filePath );
		fileWindowOpen = false;
		selectedFileNumber = oldSelectedFileNumber = -1;
		fileName = String.Empty;
		enabled = false;
	}

	/// <summary>
	/// Unlike the other close methods, this does not store the path.
	/// </summary>
	public virtual void CloseRecentFilesWindowTab()
	{
		if ( showMessageWindow ) {
			return;
		}
		fileWindowOpen = false;
		selectedFileNumber = oldSelectedFileNumber = -1;
		fileName = String.Empty;
		enabled = false;
	}

	/// <summary>
	/// ShowFileWindow replaces this title on the next open.
	/// </summary>
	public virtual void SetWindowTitle( String title )
	{
		windowTitle = title;
	}

	/// <summary>
	/// Deletes the named file in the current folder after the second button is confirmed. It does
	/// nothing for directory rows, for a name with no existing file, or while another dialog or
	/// selection is running. The folder is listed again whether or not the delete fails.
	/// </summary>
	IEnumerator DeleteFile()
	{
		if ( showMessageWindow || selectFileInProgress ) {
			yield break;
		}
		if ( selectedFileNumber >= 0 && selectedFileNumber < dirList.Count ) {
		  yield break;
		}
		selectFileInProgress = true;
		if ( File.Exists( filePath + fileName ) ) {
			ShowConfirmMessage( "Warning", "Are you sure you want to delete \"" + fileName + "\"?", "Cancel", "Delete" );
			while ( showMessageWindow ) {
				yield return null;
			}
			if ( !confirm ) {
				selectFileInProgress = false;
				yield break;
			}
		}
		else {
			selectFileInProgress = false;
			yield break;
		}
		try {
			File.Delete( filePath + fileName );
		}
		catch ( Exception e ) {
			ShowError( e.Message );
		}
		GetCurrentFileInfo();
		selectFileInProgress = false;
	}

	/// <summary>
	/// Acts on the current row or name. A directory row navigates into it. Open and Save close the
	/// window and message the receiver. On Android it steps down the music menu.
	/// </summary>
	IEnumerator SelectFile ()
	{
		if ( showMessageWindow || selectFileInProgress ) {
			yield break;
		}
		if ( Application.platform != RuntimePlatform.Android )
		{
			if ( selectedFileNumber >= 0 && selectedFileNumber < dirList.Count ) {
				// A volume row replaces the path instead. "Disk" becomes "/Volumes/Disk/", and on
				// Windows "D:" becomes "D:\".
				filePath = filePath + dirList[selectedFileNumber] + pathChar;
				if ( showVolumes && selectedFileNumber < numberOfVolumes ) {
					if ( !windowsSystem ) {
						filePath = "/Volumes/" + dirList[selectedFileNumber] + pathChar;
					}
					else {
						filePath = dirList[selectedFileNumber] + pathChar;
					}
				}
				GetCurrentFileInfo();
				yield break;
			}
			else if ( fileName == String.Empty ||
					( fileType == FileType.Save && autoAddExtension && fileName == addedExtension ) ) {
				yield break;
			}
			selectFileInProgress = true;
			String thisFileName = fileName;
			if ( fileType == FileType.Save ) {
				if ( autoAddExtension && !thisFileName.EndsWith( addedExtension ) ) {
					thisFileName += addedExtension;
				}
				// Only names already listed in this folder trigger the replace warning.
				for ( int i = 0; i < fileList.Count; i++ ) {
					if ( fileList[i] == thisFileName ) {
						ShowConfirmMessage( "Warning", "A file with that name already exists. " +
				"Are you sure you want to replace it?", "Cancel", "Replace" );
						// Puts the name being saved back into the field each frame while waiting
						// for the answer.
						while ( showMessageWindow ) {
							fileName = thisFileName;
							yield return null;
						}
						if ( !confirm ) {
							selectFileInProgress = false;
							yield break;
						}
					}
				}
			}
			if ( objectToSendTo == null ) {
				objectToSendTo = gameObject;
			}
			if ( fileType == FileType.Open ) {
				// The window is closed, and its path stored, before the receiver is messaged.
				CloseFileWindow();
				if ( isRecentFiles ) {
					// The recent-files path comes from the row index recorded during the last
					// draw.
					objectToSendTo.SendMessage( "OpenFile", recentFileInfos[recentFileSelectedFile].FullName );
				}
				else {
				  objectToSendTo.SendMessage( "OpenFile", filePath + thisFileName );
				}
			}
			else if ( fileType == FileType.Save ) {
				CloseFileWindow();
				objectToSendTo.SendMessage( "SaveFile", filePath + thisFileName );
				GetCurrentFileInfo();
			}
			selectFileInProgress = false;
		}
		else {
			int tempFileNumber;
			if ( isRecentFiles ) {
				tempFileNumber = selectedFileNumber;
				CloseFileWindow();
				gameObject.SendMessage( "OpenFile", recentFileInfos[tempFileNumber].FullName );
			}
			else if ( currentMenuLevel == MenuLevels.Letters ) {
				// Each level records the choice, asks its own GameObject to fetch the next level,
				// and lists again.
				currentMenuLevel = MenuLevels.Artist;
				currentLetter = lettersDisplayNames[selectedFileNumber];
				currentArtist = String.Empty;
				gameObject.SendMessage( "FetchArtistsForLetter", lettersDisplayNames[selectedFileNumber] );
				GetCurrentFileInfo();
			}
			else if ( currentMenuLevel == MenuLevels.Artist ) {
				currentMenuLevel = MenuLevels.Album;
				currentAlbum = String.Empty;
				currentArtist = artistsDisplayNames[selectedFileNumber];
				gameObject.SendMessage( "FetchAlbumsForArtist", artistsDisplayNames[selectedFileNumber] );
				GetCurrentFileInfo();
			}
			else if ( currentMenuLevel == MenuLevels.Album ) {
				currentMenuLevel = MenuLevels.Song;
				currentAlbum = albumsDisplayNames[selectedFileNumber];
				String[] args = new String[] { currentArtist, albumsDisplayNames[selectedFileNumber] };
				gameObject.SendMessage( "FetchSongs", args );
				GetCurrentFileInfo();
			}
			else if ( currentMenuLevel == MenuLevels.Song ) {
				tempFileNumber = selectedFileNumber;
				CloseFileWindow();
				gameObject.SendMessage( "OpenFile", songsPaths[tempFileNumber] );
			}
		}
	}
	
	/// <summary>
	/// On desktop, moves to the parent folder unless only the root is left. On Android, moves back
	/// one menu level and fetches it again. Going back to letters lists nothing here, because
	/// DisplayLetters does that.
	/// </summary>
	protected virtual void FolderUp ()
	{
		if ( Application.platform != RuntimePlatform.Android )
		{
			if ( pathList.Length > 1 ) {
				BuildPathList( 1 );
				UpdateDirectoryLabel();
			}
		}
		else
		{
			if ( currentMenuLevel == MenuLevels.Song ) {
				currentMenuLevel = MenuLevels.Album;
				currentAlbum = String.Empty;
				gameObject.SendMessage( "FetchAlbumsForArtist", currentArtist );
				GetCurrentFileInfo();
			}
			else if ( currentMenuLevel == MenuLevels.Album ) {
				currentMenuLevel = MenuLevels.Artist;
				currentAlbum = String.Empty;
				currentArtist = String.Empty;
				gameObject.SendMessage( "FetchArtistsForLetter", currentLetter );
				GetCurrentFileInfo();
			}
			else if ( currentMenuLevel == MenuLevels.Artist ) {
				currentMenuLevel = MenuLevels.Letters;
				currentAlbum = String.Empty;
				currentArtist = String.Empty;
				currentLetter = String.Empty;
				gameObject.SendMessage( "FetchLetters" );
			}
		}
	}

	/// <summary>
	/// Builds a shortened path label and sends it as UpdateDirLabel. On Android it sends a fixed
	/// prompt per menu level.
	/// </summary>
	void UpdateDirectoryLabel ()
	{
		if ( Application.platform != RuntimePlatform.Android )
		{
			String[] folderArray;
			String newPath = null;
			
			int maxPathLength = 55;  //the max path length that will display on the label.  Plus 3 for the ellipsis.
			int spaceLeft;
			int displayPathCount = 1;  //the number of elements that will display
			
			folderArray = filePath.Split(pathChar);
			spaceLeft = maxPathLength - folderArray[folderArray.Length - 1].Length; //Get the amount of space left
			
			// Works from the deepest folder toward the root, adding parts while they fit. Setting
			// i to 0 ends the loop at the first part that does not fit. "/home/me/" gives
			// "//home/me", and with every part kept the leading separator is cut to "/home/me".
			for ( int i = folderArray.Length - 2; i > -1; i-- ) {
				if (folderArray[i].Length < spaceLeft) {
					newPath = pathChar + folderArray[i] + newPath;
					spaceLeft -= folderArray[i].Length + 1;
					displayPathCount++;
				}
				else {
					i = 0;
				}
			}
			// Add ellipsis
			if ( displayPathCount < folderArray.Length ) {
				newPath = "..." + newPath;
			}
			else {
				newPath = newPath.Substring(1);
				// A root-only path such as "C:\" splits into two pieces and would shrink to "C:",
				// so the separator is put back. "/" works the same way.
				if ( folderArray.Length == 2 )
					newPath = newPath + pathChar;
			}
			if ( newPath.Length > maxPathLength + 6 ) {  //extra chars for added "..." + separator
				// A label still longer than 61 characters is cut to 55 characters followed by
				// "...".
				newPath = newPath.Substring(0, maxPathLength) + "...";
			}
			
			if ( objectToSendTo == null ) {
				objectToSendTo = gameObject;
			}
			objectToSendTo.SendMessage( "UpdateDirLabel", newPath );
		}
		else
		{
			if ( currentMenuLevel == MenuLevels.Letters ) {
				gameObject.SendMessage( "UpdateDirLabel", "Select artists by alphabetical order" );
			}
			else if ( currentMenuLevel == MenuLevels.Artist ) {
				gameObject.SendMessage( "UpdateDirLabel", "Select Artist" );
			}
			else if ( currentMenuLevel == MenuLevels.Album ) {
				gameObject.SendMessage( "UpdateDirLabel", "Select album by artist " + currentArtist );
			}
			else if ( currentMenuLevel == MenuLevels.Song ) {
				gameObject.SendMessage( "UpdateDirLabel", "Select song from album " + currentAlbum + " by artist " + currentArtist );
			}
		}
	}

	public virtual void Main ()
	{
	}
}
