/*
 * Builds the whole scene in code and fills each component's public fields with the objects it
 * needs. The scene holds three cameras, a sound holder, the menu and level pages, a screen manager
 * with ten GUI screen prefabs, the gameplay object with boards, texts, timer and hint bar, and
 * four room prefabs. Make creates and parents plain objects, Prefab marks objects that the frame
 * loop leaves alone, and Picture, Item and Screen layer GUI components on top of them. Art only
 * creates empty named assets, so every texture, clip and material is a blank named after its role.
 * Every object is made before any field is set to it, and the room grid takes its names from the
 * game's own listOfNames table.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the scene's part of Unity: builds the game's objects in code with the real components,
/// wires their public fields, and makes the screen and room prefabs. Art is blank placeholders.
/// </summary>
public class GameScene
{
	public readonly Camera MainCamera, HintCamera, GuiCamera;
	public readonly GameObject Sounds, MenuPage, LevelPage, Loading, GamePlay, Ready, Go, HintArrow, Background;
	public readonly ScreenManagerHandler Handler;
	public readonly ScreenManager Screens;
	public readonly ScreenAdjust Adjust;
	public readonly labelManager Manager;
	public readonly TimeCount Timer;
	public readonly TextMesh TimeText, CountText, LevelText;
	public readonly label[] Boards = new label[5];
	public readonly GameObject[] Rooms = new GameObject[4];

	public GameScene()
	{
		// Placed at (33, 3, 16) and turned a half turn about Y with a 14 degree downward tilt, so
		// it looks along negative z.
		MainCamera = Make("Main Camera", null, 33, 3, 16).AddComponent<Camera>();
		// Camera.main, which CommandRunner.Find uses, finds the camera by this tag.
		MainCamera.tag = "MainCamera";
		MainCamera.fieldOfView = 75;
		MainCamera.transform.rotation = Quaternion.Euler(14.0f, -180.0f, 0);
		HintCamera = Make("Hint Camera", null).AddComponent<Camera>();
		HintCamera.fieldOfView = 75;
		GuiCamera = Make("GUI Camera", null).AddComponent<Camera>();
		// Only the GUI camera sets orthographicSize; it is also the reference camera given to
		// ScreenAdjust below.
		GuiCamera.orthographicSize = 7;

		Sounds = Make("Sounds", null);
		// The AudioSource sits on the same object as sounds, and every clip below is an empty
		// asset named for its event.
		Sounds.AddComponent<AudioSource>();
		sounds soundClips = Sounds.AddComponent<sounds>();
		soundClips._audioTimer = Art<AudioClip>("timer tick");
		soundClips._audioLevelBoardChange = Art<AudioClip>("board change");
		soundClips._audioCorrectSelection = Art<AudioClip>("correct selection");
		soundClips._audioLevelWorngSelection = Art<AudioClip>("wrong selection");
		soundClips._audioHint = Art<AudioClip>("hint");
		soundClips._audioLevelComplete = Art<AudioClip>("level complete");
		soundClips._audioTimeOut = Art<AudioClip>("time out");
		soundClips._audioClicked = Art<AudioClip>("click");

		// These objects are made only for their components; no field here refers to them.
		Make("ExternalInterfaceHandler", null).AddComponent<ExternalInterfaceHandler>();
		Make("FPS", null).AddComponent<FPS>();
		GameObject inApp = Make("InAppHandler", null);
		MenuPage = Make("MenuPage", null);
		LevelPage = Make("LevelSelectionPage", null);
		Loading = Make("Loading", null);
		// Loading and GamePlay start inactive, so nothing under GamePlay runs until something
		// activates it.
		Loading.SetActive(false);
		GamePlay = Make("GamePlay", null);
		GamePlay.SetActive(false);

		menus menu = MenuPage.AddComponent<menus>();
		menu._InAppHandler = inApp;
		menu.sound = Sounds;
		menu.musicOn = Art<Texture2D>("music on");
		menu.musicOff = Art<Texture2D>("music off");
		menu._levelSelection = LevelPage.transform;

		levelSelection levels = LevelPage.AddComponent<levelSelection>();
		levels._GamePlay = GamePlay;
		levels._menuPage = MenuPage.transform;
		levels._loadingScreen = Loading.transform;
		levels.sound = Sounds;
		// Four Clicked markers on the level page, each with a renderer that starts hidden.
		levels.Clicked = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			levels.Clicked[i] = Make("Clicked" + i, LevelPage.transform).transform;
			levels.Clicked[i].gameObject.AddComponent<Renderer>().enabled = false;
		}
		levels._BedRoom = Make("BedRoomIcon", LevelPage.transform).transform;
		levels._StoreRoom = Make("StoreRoomIcon", LevelPage.transform).transform;
		levels._OfficeRoom = Make("OfficeRoomIcon", LevelPage.transform).transform;
		// The three room icons start inactive.
		foreach (Transform icon in new[] { levels._BedRoom, levels._StoreRoom, levels._OfficeRoom })
			icon.gameObject.SetActive(false);

		InAppHandler inAppHandler = inApp.AddComponent<InAppHandler>();
		inAppHandler._menus = MenuPage.transform;
		inAppHandler._lableMng = GamePlay.transform;
		inAppHandler._levelSelectionManager = LevelPage.transform;

		Handler = Make("ScreenManagerHandler", null).AddComponent<ScreenManagerHandler>();
		// The ScreenManager is a child of its handler and also holds the handler in
		// _ScreenManagerHandler.
		Screens = Make("ScreenManager", Handler.transform).AddComponent<ScreenManager>();
		Screens._ScreenManagerHandler = Handler;
		Screens._ScreenManagerGroup = "Main";
		// The screens are prefabs, not scene objects; CommandRunner reads the one shown from
		// mcurGUIItemsManager.
		Screens._Screens = BuildScreens();

		// The gameplay object and what it shows: boards, texts, countdown, timer and hint bar.
		Manager = GamePlay.AddComponent<labelManager>();
		GamePlay.AddComponent<listOfNames>();
		progressBar bar = GamePlay.AddComponent<progressBar>();
		threeDimessionView view = GamePlay.AddComponent<threeDimessionView>();
		// The time and count texts sit at the top right and the level text at the top left, in
		// GamePlay's local units.
		TimeText = Text("TimeText", 4, 6);
		CountText = Text("CountText", 6, 6);
		LevelText = Text("LevelText", -6, 6);
		// Ready and Go share the spot (0, 1), and both start hidden.
		Ready = Make("Ready", GamePlay.transform, 0, 1);
		Ready.SetActive(false);
		Go = Make("Go", GamePlay.transform, 0, 1);
		Go.SetActive(false);
		Timer = Make("Timer", GamePlay.transform).AddComponent<TimeCount>();
		Timer.timeText = TimeText.gameObject;
		Timer.sound = Sounds;
		// The hint bar is a chain: HintProgress, then Anchor, then Bar. Only Bar carries a
		// renderer, and HintProgress starts hidden.
		GameObject hintProgress = Make("HintProgress", GamePlay.transform, -6, -6);
		hintProgress.SetActive(false);
		bar._HintProgress = hintProgress.transform;
		bar._AnchorBar = Make("Anchor", hintProgress.transform).transform;
		bar._bar = Make("Bar", bar._AnchorBar).transform;
		bar._bar.gameObject.AddComponent<Renderer>().material = Art<Material>("hint bar");
		// The hint arrow is a root object outside GamePlay, with its renderer off; Show prints its
		// position only while that renderer is enabled.
		HintArrow = Make("HintArrow", null);
		HintArrow.AddComponent<Renderer>().enabled = false;
		GameObject[] boards = new GameObject[Boards.Length];
		for (int i = 0; i < Boards.Length; i++)
		{
			// Boards sit 3 units apart along y = -5: x is -6, -3, 0, 3 and 6 for i = 0 to 4.
			boards[i] = Make("Board" + (i + 1), GamePlay.transform, -6 + 3 * i, -5);
			Boards[i] = boards[i].AddComponent<label>();
			// Front is child 0 and Back is child 1, the order CommandRunner.Face relies on; each
			// gets a TextMesh.
			Boards[i].childs = new GameObject[] { Make("Front", boards[i].transform), Make("Back", boards[i].transform) };
			foreach (GameObject face in Boards[i].childs)
				face.AddComponent<TextMesh>();
			boards[i].AddComponent<labelToFind>();
		}

		Manager._InAppHandler = inApp;
		// The chained assignments give labelManager and threeDimessionView the same two cameras.
		Manager._mainCamera = view._mainCamera = MainCamera;
		Manager._hintCamera = view._hintCamera = HintCamera;
		view._levelManager = GamePlay;
		Manager._HintProgress = hintProgress.transform;
		Manager._HintArrow = HintArrow.transform;
		Manager._menuPage = MenuPage.transform;
		Manager._levelSelPage = LevelPage.transform;
		Manager._loadingScreen = Loading.transform;
		Manager.targetText = CountText.gameObject;
		Manager.levelText = LevelText.gameObject;
		Manager.timeText = TimeText.gameObject;
		Manager._Ready = Ready;
		Manager._Go = Go;
		Manager._timeGamePlay = Timer.gameObject;
		// labels takes the board objects, while Boards holds their label components.
		Manager.labels = boards;
		Manager.frizzematerial = Art<Material>("frozen");
		// The firework emitters sit on prefabs, so the frame loop never runs them directly.
		Manager.firework = Prefab("Firework").AddComponent<ParticleEmitter>();
		Manager.FinishFirework = Prefab("FinishFirework").AddComponent<ParticleEmitter>();
		Manager.sound = Sounds;
		Manager._ScreenMag = Screens;
		Manager._menuTune = Art<AudioClip>("menu tune");
		Manager._GameplayTune = Art<AudioClip>("gameplay tune");
		// Names is read once, and the same array feeds all four rooms, so every room holds the
		// same set of objects.
		string[] roomNames = { "Garden", "BedRoom", "StoreRoom", "Office" }, names = Names();
		for (int i = 0; i < 4; i++)
			Rooms[i] = BuildRoom(roomNames[i], names);
		// levelPrefabs keeps the order Garden, BedRoom, StoreRoom, Office.
		Manager.levelPrefabs = Rooms;

		Background = Make("Background", null);
		Background.AddComponent<Renderer>().material = Art<Material>("background");
		// ScreenAdjust gets its objects grouped by edge: the level and time texts up, boards down,
		// the hint bar left, the count right, Ready and Go centred, the bar scaled, and the
		// background scaled in Y and tiled.
		Adjust = Make("ScreenAdjust", null).AddComponent<ScreenAdjust>();
		Adjust._ReferenceCamera = GuiCamera;
		Adjust._CameraArray = new Camera[] { GuiCamera };
		Adjust._GameObjectArrayUp = new GameObject[] { LevelText.gameObject, TimeText.gameObject };
		Adjust._GameObjectArrayDown = boards;
		Adjust._GameObjectArrayLeft = new GameObject[] { hintProgress };
		Adjust._GameObjectArrayRight = new GameObject[] { CountText.gameObject };
		Adjust._GameObjectArrayCenter = new GameObject[] { Ready, Go };
		Adjust._GameObjectScaleCenter = new GameObject[] { bar._bar.gameObject };
		Adjust._GameObjectScaleYAndSetTile = new GameObject[] { Background };
	}

	GameObject[] BuildScreens()
	{
		// Each screen is a prefab carrying one GUIItemsManager subclass. Items are placed by
		// viewport fraction, so (0.5, 0.55) is just above the centre.
		GameObject mainMenu = Screen<GuiMainMenu>("GuiMainMenu");
		Item<GUIItem>(mainMenu, "Play", 0.5f, 0.55f);
		Item<GUIItem>(mainMenu, "Store", 0.5f, 0.4f);
		Item<GUIItem>(mainMenu, "On", 0.35f, 0.25f);
		Item<GUIItem>(mainMenu, "Off", 0.65f, 0.25f);
		// RemoveAds is the only main-menu item that is also stored in a field.
		mainMenu.GetComponent<GuiMainMenu>()._RemoveAds = Item<GUIItem>(mainMenu, "RemoveAds", 0.5f, 0.1f).gameObject;

		GameObject levelSelection = Screen<GuiLevelSelection>("GuiLevelSelection");
		GuiLevelSelection selection = levelSelection.GetComponent<GuiLevelSelection>();
		Item<GUIItem>(levelSelection, "Home", 0.08f, 0.92f);
		Item<GUIItem>(levelSelection, "Reset", 0.92f, 0.92f);
		// The room buttons are GUIItemButton, whose disabled flag can be set. GardenRoom is not
		// stored; the other three are.
		Item<GUIItemButton>(levelSelection, "GardenRoom", 0.3f, 0.6f);
		selection._BedRoom = Item<GUIItemButton>(levelSelection, "BedRoom", 0.7f, 0.6f);
		selection._StoreRoom = Item<GUIItemButton>(levelSelection, "StoreRoom", 0.3f, 0.3f);
		selection._OfficeRoom = Item<GUIItemButton>(levelSelection, "OfficeRoom", 0.7f, 0.3f);

		GameObject reset = Screen<GuiReset>("GuiReset");
		Item<GUIItem>(reset, "Yes", 0.35f, 0.4f);
		Item<GUIItem>(reset, "No", 0.65f, 0.4f);

		GameObject instruction = Screen<GuiInstruction>("GuiInstruction");
		PostEntryMove move = Item<GUIItem>(instruction, "Start", 0.5f, 0.15f).gameObject.AddComponent<PostEntryMove>();
		// The curve rises from 0 to 1 and falls back to 0 over two time units, and _MoveDifference
		// is a small upward step.
		move._Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1), new Keyframe(2, 0));
		move._MoveDifference = new Vector3(0, 0.01f, 0);

		GameObject gamePlay = Screen<GuiGamePlay>("GuiGamePlay");
		GuiGamePlay play = gamePlay.GetComponent<GuiGamePlay>();
		Item<GUIItem>(gamePlay, "Home", 0.08f, 0.92f);
		Item<GUIItem>(gamePlay, "Hint", 0.92f, 0.92f);
		// QuickHint and QuickHintDisable share one spot, and the screen holds both.
		play._QuickHint = Item<GUIItem>(gamePlay, "QuickHint", 0.92f, 0.08f).gameObject;
		play._QuickHintDisable = Item<GUIItem>(gamePlay, "QuickHintDisable", 0.92f, 0.08f).gameObject;
		// HintCount is a plain text next to them, not an item, so Tap cannot reach it.
		play._HintCount = Make("HintCount", gamePlay.transform, 0.84f, 0.08f).AddComponent<GUIText>();

		GameObject levelComplete = Screen<GuiLevelComplete>("GuiLevelComplete");
		GuiLevelComplete complete = levelComplete.GetComponent<GuiLevelComplete>();
		// Stars gives four textures: index 0 to 3 for zero to three stars.
		complete._ListStars = Stars();
		complete._Stars = Picture(levelComplete, "Stars", 0.5f, 0.6f);
		PostEntryScale scale = complete._Stars.gameObject.AddComponent<PostEntryScale>();
		scale._Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		Item<GUIItem>(levelComplete, "Home", 0.3f, 0.2f);
		Item<GUIItem>(levelComplete, "Retry", 0.5f, 0.2f);
		Item<GUIItem>(levelComplete, "Next", 0.7f, 0.2f);

		GameObject roomComplete = Screen<GuiRoomComplete>("GuiRoomComplete");
		GuiRoomComplete room = roomComplete.GetComponent<GuiRoomComplete>();
		room._ListStars = Stars();
		room._Stars = Picture(roomComplete, "Stars", 0.5f, 0.6f);
		// Four unlock pictures: one for each room after the first, and a final one.
		room._ListRespectiveRoom = new Texture[] { Art<Texture2D>("bedroom unlocked"), Art<Texture2D>("store room unlocked"), Art<Texture2D>("office unlocked"), Art<Texture2D>("all rooms done") };
		room._RoomUnlockTexture = Picture(roomComplete, "RoomUnlock", 0.5f, 0.4f);
		room._Title = Picture(roomComplete, "Title", 0.5f, 0.85f).gameObject;
		room._finalTitle = Picture(roomComplete, "FinalTitle", 0.5f, 0.85f).gameObject;
		// The final title starts hidden at the same spot as the normal title.
		room._finalTitle.SetActive(false);
		GUIText counter = Make("LevelsDone", roomComplete.transform, 0.8f, 0.6f).AddComponent<GUIText>();
		counter.text = "0";
		// The counter text starts at 0, and PostEntryCountUp is given 10 as its final value.
		counter.gameObject.AddComponent<PostEntryCountUp>()._FinalValue = 10;
		Item<GUIItem>(roomComplete, "Home", 0.3f, 0.2f);
		Item<GUIItem>(roomComplete, "Retry", 0.5f, 0.2f);
		Item<GUIItem>(roomComplete, "LevelSelection", 0.7f, 0.2f);

		GameObject timeUp = Screen<GuiTimesUp>("GuiTimeUp");
		GuiTimesUp times = timeUp.GetComponent<GuiTimesUp>();
		Item<GUIItem>(timeUp, "Home", 0.2f, 0.2f);
		times._RetryBtn = Item<GUIItemButton>(timeUp, "Retry", 0.4f, 0.2f);
		times._LevelSelectionBtn = Item<GUIItemButton>(timeUp, "levelSelection", 0.6f, 0.2f);
		times._RecoverNow = Item<GUIItemButton>(timeUp, "RecoverNow", 0.8f, 0.2f);
		// TimeExtension is stored as a GameObject rather than as an item.
		times._TimeExtension = Item<GUIItem>(timeUp, "TimeExtension", 0.5f, 0.5f).gameObject;

		GameObject store = Screen<GuiStore>("GuiStore");
		GuiStore shop = store.GetComponent<GuiStore>();
		shop._BG = Picture(store, "BG", 0.5f, 0.5f);
		// The store background gets its own texture in place of the one Picture named BG.
		shop._BG.texture = Art<Texture2D>("store background");
		shop._GamePlayBg = Art<Texture2D>("gameplay store background");
		shop._Buy1 = Item<GUIItemButton>(store, "Buy1", 0.5f, 0.7f);
		Item<GUIItem>(store, "Buy2", 0.5f, 0.5f);
		Item<GUIItem>(store, "Buy3", 0.5f, 0.3f);
		Item<GUIItem>(store, "Back", 0.08f, 0.92f);

		// Ten screens in this order; GuiEmpty has no items, so Show lists only its name.
		return new GameObject[] { mainMenu, levelSelection, reset, instruction, gamePlay, levelComplete, roomComplete, timeUp, store, Screen<GuiEmpty>("GuiEmpty") };
	}

	// One object per number the level tables draw (COINS twice, for 22 and 31), in a grid facing the
	// main camera, at the spot labelManager places the room.
	GameObject BuildRoom(string roomName, string[] names)
	{
		GameObject room = Prefab(roomName);
		int slot = 0;
		// Numbers 0 to 47, except 40, give 47 objects, so names needs at least 48 entries.
		for (int number = 0; number < 48; number++)
		{
			// slot is not advanced for 40, so the grid has no gap.
			if (number == 40) continue;
			// Eight objects per row, 1.1 apart across and 0.9 apart up. Slot 9 goes to x = (1 -
			// 3.5) × 1.1 = -2.75 and y = 1 × 0.9 + 0.4 = 1.3. The last, slot 46, is at x = 2.75 on
			// row 5, at y = 4.9.
			GameObject thing = Make(names[number], room.transform, (slot % 8 - 3.5f) * 1.1f, slot / 8 * 0.9f + 0.4f);
			thing.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			// The Id keeps the table name, which Find matches after upper-casing the typed name.
			thing.AddComponent<Id>()._id = names[number];
			// The collider gives each object a shape that a ray can hit.
			thing.AddComponent<BoxCollider>();
			// These three show a child mesh rather than their own renderer.
			bool childMesh = names[number] == "FAN" || names[number] == "BOOKS" || names[number] == "BULLET";
			(childMesh ? Make("Mesh", thing.transform) : thing).AddComponent<Renderer>().material = Art<Material>(names[number]);
			slot++;
		}
		return room;
	}

	// The names come from the game's own table, which listOfNames fills in its Start.
	static string[] Names()
	{
		// The table is made with new rather than added as a component, and its non-public Start is
		// called through reflection.
		listOfNames table = new listOfNames();
		typeof(listOfNames).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, null);
		// ObjNam holds whatever Start filled in.
		return table.ObjNam;
	}

	static Texture[] Stars()
	{
		return new Texture[] { Art<Texture2D>("0 stars"), Art<Texture2D>("1 star"), Art<Texture2D>("2 stars"), Art<Texture2D>("3 stars") };
	}

	/// <summary>
	/// A TextMesh under GamePlay, with a Renderer on the same object.
	/// </summary>
	TextMesh Text(string name, float x, float y)
	{
		GameObject go = Make(name, GamePlay.transform, x, y);
		go.AddComponent<Renderer>();
		return go.AddComponent<TextMesh>();
	}

	static GameObject Screen<T>(string name) where T : GUIItemsManager, new()
	{
		GameObject screen = Prefab(name);
		screen.AddComponent<T>();
		return screen;
	}

	// A GUITexture centred on the viewport point (vx, vy), 120 by 50 pixels.
	static GUITexture Picture(GameObject screen, string name, float vx, float vy)
	{
		GUITexture picture = Make(name, screen.transform, vx, vy).AddComponent<GUITexture>();
		// The texture is an empty asset named like the object, and that name is what Show prints
		// for a plain picture.
		picture.texture = Art<Texture2D>(name);
		picture.pixelInset = new Rect(-60, -25, 120, 50);
		return picture;
	}

	static T Item<T>(GameObject screen, string name, float vx, float vy) where T : GUIItem, new()
	{
		// The GUIItem goes on the same object as its picture, which Tap reads for the screen
		// rectangle.
		return Picture(screen, name, vx, vy).gameObject.AddComponent<T>();
	}

	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		// Marked prefabs stay out of the frame loop until cloned.
		EngineStandIn.MarkPrefab(prefab);
		return prefab;
	}

	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the root. The position is local, so for a child it is
		// relative to the parent.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Art<T>(string name) where T : Object, new()
	{
		// Creates an empty asset with only a name; no file is loaded.
		return new T { name = name };
	}
}
