// Builds the game's scenes in code, as the scene files would hold them; art is blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using Com.Cyvotix.FlipTheBoard.BoardView;
using Com.Cyvotix.FlipTheBoard.InputHandlers;
using Com.Cyvotix.FlipTheBoard.Integration;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.FlipTheBoard.Storage;
using Com.Cyvotix.FlipTheBoard.Tutorial;
using Com.Cyvotix.FlipTheBoard.UI;
using Com.Cyvotix.Framework;
using UnityEngine;
using AudioType = Com.Cyvotix.Framework.AudioType;

public static class Scene
{
	public static GameObject Board, Wheel, UiRoot, Dialogs, Backgrounds;
	static GameObject _prefabs;
	static List<GameObject> _roots;

	public static void Build(string scene, RuntimePlatform platform, string dataDir, bool flipRotator)
	{
		// Creating a folder that already exists is not an error, so a run can reuse the data of an
		// earlier one.
		Directory.CreateDirectory(dataDir);
		Player.Platform = platform;
		Player.PersistentDataPath = dataDir;
		// The player is reset before any object is made, so objects from a previous build are not
		// carried over.
		Player.Reset();
		// The shared references are cleared first, so a scene that does not build the board,
		// dialogs or UI leaves them null; Commands.Show and Commands.Elements test for that.
		Board = Wheel = UiRoot = Dialogs = Backgrounds = null;
		_roots = new List<GameObject>();
		// The prefab holder must be the first root, made right after the root list is renewed,
		// because Prefab parents every template to it.
		_prefabs = Root("Prefabs");
		if (scene == "tests") Root("TestRunner").AddComponent<Unity3D_TestRunner>();
		else if (scene == "iad") Root("iAdExample").AddComponent<iAdExample>();
		else if (scene == "p2p")
		{
			// In the p2p scene the camera is flat: orthographic, at z −10 and unrotated, so it
			// looks along +z.
			Camera flat = MainCamera().GetComponent<Camera>();
			flat.orthographic = true;
			flat.transform.position = new Vector3(0f, 0f, -10f);
			flat.transform.rotation = Quaternion.identity;
			Root("PTPGameController").AddComponent<PTPGameController>();
			Root("ClickManager").AddComponent<ClickManager>();
		}
		else if (scene == "game") BuildGame(flipRotator);
		else throw new ArgumentException("unknown scene " + scene);
		// The holder is taken out of the list before waking, so it stays inactive and its
		// templates never run; only their clones do.
		_roots.Remove(_prefabs);
		foreach (GameObject root in _roots) root.SetActive(true);
		// One frame after waking lets every component run its start-up once before Build returns.
		Player.Frame();
	}

	// ---------------------------------------------------------------- game scene
	static void BuildGame(bool flipRotator)
	{
		GameObject camera = MainCamera();
		camera.AddComponent<BubbleConnectorMouseInput>();

		// The board is tagged "Board" and its elements become its children; Commands.Elements
		// reads them from there.
		Board = Root("Board", "Board");
		BoardRotator rotator = Board.AddComponent<BoardRotator>();
		rotator.rotationSpeed = 10f;
		// With the flip rotator the old BoardRotator stays on the board but disabled, and the
		// RotationInput on the managers is disabled as well, so only one rotation path takes
		// input.
		if (flipRotator)
		{
			rotator.enabled = false;
			NewBoardRotator flip = Board.AddComponent<NewBoardRotator>();
			flip.flipRotationSpeed = 3f;
			flip.fallBackRotationSpeed = 10f;
			flip.followFingerRotationSpeed = 10f;
			Board.AddComponent<RotationInputManager>();
		}
		Wheel = Root("Wheel");
		Wheel.AddComponent<WheelController>().boardParent = Board.transform;
		GameObject steam = Root("Steam");
		// The steam controller gets its two particle systems, the left one first.
		steam.AddComponent<SteamController>().steamSources = new List<ParticleSystem>
		{
			Go("SteamLeft", steam).AddComponent<ParticleSystem>(), Go("SteamRight", steam).AddComponent<ParticleSystem>()
		};
		GameObject backgrounds = Backgrounds = Root("Backgrounds");

		GameObject m = Root("Managers");
		m.AddComponent<StoryManager>();
		// Every manager shares one object; the board constructor is wired to the game manager only
		// after it has been added further down.
		m.AddComponent<GameManager>().boardParent = Board;
		MoveManager moveManager = m.AddComponent<MoveManager>();
		moveManager.moveHighlighter = m.AddComponent<MoveHighlighter>();
		moveManager.moveHighlighter.highlightSound = Clip("pair");
		moveManager.connectionsPainter = m.AddComponent<ConnectionsPainter>();
		UIManager ui = m.AddComponent<UIManager>();
		ui.winSound = Clip("win");
		ui.loseSound = Clip("lose");
		m.AddComponent<AchievementManager>().moveClip = Clip("move");
		m.AddComponent<AchievementsCreator>();
		ExternalAchievementManager external = m.AddComponent<ExternalAchievementManager>();
		InputValidator input = m.AddComponent<InputValidator>();
		// The validator always gets the plain BoardRotator, even when the flip rotator replaces
		// it.
		input.boardRotator = rotator;
		TutorialManager tutorial = input.tutorialManager = m.AddComponent<TutorialManager>();
		Phrases(m.AddComponent<PhrasesStorage>());
		Materials(m.AddComponent<MaterialStorage>());
		m.AddComponent<TubeStorage>();
		Tubes(m.AddComponent<TubesPool>());
		m.AddComponent<MoveStorage>();
		m.AddComponent<PathFinder>();
		m.AddComponent<AdsManager>();
		m.AddComponent<AnalyticsManager>();
		m.AddComponent<QualityManager>();
		m.AddComponent<AndroidBonusManager>();
		m.AddComponent<BackButtonAction>();
		RotationInput rotationInput = m.AddComponent<RotationInput>();
		rotationInput.enabled = !flipRotator;
		BoardParts(m.AddComponent<BoardConstructor>());
		m.GetComponent<GameManager>().boardConstructor = m.GetComponent<BoardConstructor>();
		m.AddComponent<SoundManager>().backgroundMusic = Clip("music");
		GameBackgroundController background = m.AddComponent<GameBackgroundController>();
		// Only the menu background starts active; the three pack backgrounds start hidden and are
		// switched by the background controller.
		background.menuBackground = Go("MenuBackground", backgrounds);
		background.cityBackground = Go("CityBackground", backgrounds, false);
		background.factoryBackground = Go("FactoryBackground", backgrounds, false);
		background.labBackground = Go("LabBackground", backgrounds, false);
		ui.backgroundController = background;

		// NGUI: the root, its camera and the seven panels under a shaking container; the UI stands
		// behind the main camera so board raycasts never meet its colliders.
		UiRoot = Root("UI Root");
		UiRoot.transform.position = new Vector3(0f, 0f, 1000f);
		// NGUI scales the UI so that the screen height counts as 1920 virtual pixels.
		UiRoot.AddComponent<UIRoot>().manualHeight = 1920;
		GameObject uiCamera = Go("Camera", UiRoot);
		uiCamera.AddComponent<Camera>();
		uiCamera.AddComponent<UICamera>();
		// The tag lets other code find this container by tag rather than by reference.
		GameObject shake = Go("ShakePanel", uiCamera);
		shake.tag = "ShakePanel";

		// Main menu
		ui.mainMenuPanel = Panel("PanelMainMenu", shake, true);
		// The main menu is the only panel built active; every other panel starts hidden until the
		// UI manager shows it.
		GameObject menu = ui.mainMenuPanel.gameObject;
		menu.AddComponent<QuitButtonAction>();
		Label("LabelTitle", menu, "Flip the Board");
		Button<ButtonPlay>("ButtonPlay", menu, "Play");
		Button<ButtonToSettings>("ButtonToSettings", menu, "Settings");
		external.achievementsButton = Button<ButtonShowAch>("ButtonShowAch", menu, "Achievements").gameObject;
		external.leaderboardsButton = Button<ButtonShowLB>("ButtonShowLB", menu, "Leaderboard").gameObject;
		// The achievement and leaderboard buttons start hidden; the external achievement manager
		// holds them to show later.
		external.achievementsButton.SetActive(false);
		external.leaderboardsButton.SetActive(false);
		GameObject bobHead = Prefab("BobHead");
		bobHead.AddComponent<UISprite>();
		bobHead.AddComponent<BobHeadAnimationController>();
		// The menu does not hold the head itself: InstantiateOnStart makes a copy from the
		// template when the scene wakes.
		Go("Bob", menu).AddComponent<InstantiateOnStart>().prefab = bobHead;

		// Level packs list
		ui.levelPacksListPanel = Panel("PanelLevelPacks", shake);
		GameObject packs = ui.levelPacksListPanel.gameObject;
		LevelPackManager packManager = packs.AddComponent<LevelPackManager>();
		Label("LabelChoosePack", packs, "Choose a pack");
		// Each pack's star-count label is written straight into the pack manager's field through
		// the out parameter; only the Laboratory button is kept as well.
		Pack("PackCity", "City", packs, out packManager.labelCollectedStarsCity);
		Pack("PackFactory", "Factory", packs, out packManager.labelCollectedStarsFactory);
		packManager.labButton = Pack("PackLaboratory", "Laboratory", packs, out packManager.labelCollectedStarsLab);
		Button<ButtonToMainMenu>("ButtonToMainMenu", packs, "Menu");

		// Settings and about
		ui.settingsPanel = Panel("PanelSettings", shake);
		GameObject settings = ui.settingsPanel.gameObject;
		Label("LabelSettings", settings, "Settings");
		// Each toggle starts with its "on" text as caption and switches to the other text when its
		// audio type is turned off.
		Toggle("ButtonSound", settings, AudioType.Sound, "Sound: on", "Sound: off");
		Toggle("ButtonMusic", settings, AudioType.Music, "Music: on", "Music: off");
		Button<ButtonResetProgress>("ButtonResetProgress", settings, "Reset progress");
		Button<ButtonToAbout>("ButtonToAbout", settings, "About");
		Button<ButtonToMainMenu>("ButtonToMainMenu", settings, "Menu");
		ui.aboutPanel = Panel("PanelAbout", shake);
		Label("LabelAbout", ui.aboutPanel.gameObject, "Join the pipes of three towns.");
		Button<ButtonToMainMenu>("ButtonToMainMenu", ui.aboutPanel.gameObject, "Menu");

		// Level pack grid
		ui.levelPackGridPanel = Panel("PanelLevelPackGrid", shake);
		GridPanel(ui.levelPackGridPanel.gameObject);

		// In game
		ui.gameUIPanel = Panel("PanelGameUI", shake);
		GameObject game = ui.gameUIPanel.gameObject;
		GameUiPanelController gameUi = game.AddComponent<GameUiPanelController>();
		gameUi.levelNameLabel = Label("LabelLevelName", game, "Level");
		gameUi.timerLabel = Label("LabelTimer", game, "Time: 0");
		// The timer label gets a 3-second warning clip with no event, which does not play by
		// itself.
		Anim(gameUi.timerLabel.gameObject, "TimerWarning", 3f, null);
		gameUi.timerIsOutLabel = Label("LabelTimeIsOut", game, "Time is out!");
		gameUi.timerIsOutLabel.gameObject.SetActive(false);
		gameUi.pairsLabel = Label("LabelPairs", game, "Pairs: 0 of 0");
		gameUi.movesLabel = Label("LabelMoves", game, "Moves: 0");
		Button<ButtonReloadCurrentLevel>("ButtonReloadCurrentLevel", game, "Reload").tutorialManager = tutorial;
		Button<ButtonBackToCurrentLevelPackGrid>("ButtonBackToCurrentLevelPackGrid", game, "Levels");
		// The slide area anchors the slide label and the two arrows below the board, and the
		// tutorial also points at it.
		GameObject slide = Go("SlideArea", game);
		tutorial.slideArea = slide.AddComponent<UIAnchor>();
		SliderPositionSetUp slider = slide.AddComponent<SliderPositionSetUp>();
		slider.SlideLabel = Label("LabelSlide", slide, "Slide here to flip the board").transform;
		// The arrows sit 300 px left and right of centre and tween outwards to 360 px once their
		// tweens are enabled.
		slider.SlideArrows = new[] { Arrow("ArrowLeft", slide, -300f), Arrow("ArrowRight", slide, 300f) };
		tutorial.uiRoot = UiRoot.GetComponent<UIRoot>();
		// The finger and the two point markers start hidden and are shown only by the tutorial.
		tutorial.fingerGO = Go("Finger", game, false);
		tutorial.fingerGO.AddComponent<UISprite>();
		tutorial.fingerGO.AddComponent<TweenPosition>();
		tutorial.pointFromGO = Go("PointFrom", game, false);
		tutorial.pointFromGO.AddComponent<UISprite>();
		tutorial.pointToGO = Go("PointTo", game, false);
		tutorial.pointToGO.AddComponent<UISprite>();

		// Win screen
		ui.levelCompletePanel = Panel("PanelLevelComplete", shake);
		GameObject win = ui.levelCompletePanel.gameObject;
		Label("LabelLevelComplete", win, "Level complete!");
		GameObject items = Go("Achievements", win);
		ShowLevelCompleteController complete = ui.levelCompleteController = items.AddComponent<ShowLevelCompleteController>();
		// Four slots: three for stars and a fourth for the perfect mark, the order Commands.Show
		// relies on when it prints "*" or "+".
		complete.achievementItemParents = new List<GameObject> { Go("Star1", items), Go("Star2", items), Go("Star3", items), Go("Super", items) };
		complete.achievementStar = Achievement("AchievementStar", "star");
		complete.achievementSuper = Achievement("AchievementSuper", "super");
		UILabel praise = Label("LabelPraise", win, "");
		// The praise label is both the plain label and the controller that fills it; the
		// controller gets a reference back to the label.
		complete.praiseLabel = praise.gameObject.AddComponent<PraiseLabelController>();
		complete.praiseLabel.label = praise;
		Anim(praise.gameObject, "PraiseAppear", 0.5f, null);
		win.AddComponent<PanelLevelCompleteController>().buttonNext = Button<ButtonLoadNextLevel>("ButtonLoadNextLevel", win, "Next").gameObject;
		Button<ButtonToGridFromWinningScreen>("ButtonToGridFromWinningScreen", win, "Levels");
		Button<ButtonReloadCurrentLevel>("ButtonReloadCurrentLevel", win, "Replay").tutorialManager = tutorial;

		// Dialogs live as the only children of the dialog manager's object.
		Dialogs = Go("Dialogs", uiCamera);
		DialogPrefabs(Dialogs.AddComponent<DialogManager>());
	}

	static GameObject MainCamera()
	{
		// The camera is tagged "MainCamera", which is what Camera.main finds.
		GameObject camera = Root("Main Camera", "MainCamera");
		camera.AddComponent<Camera>().fieldOfView = 60f;
		// Standing at z 10 and turned 180° about y, the camera looks along −z towards the board at
		// the origin.
		camera.transform.position = new Vector3(0f, 0f, 10f);
		camera.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		return camera;
	}

	static void Phrases(PhrasesStorage p)
	{
		// Each praise list offers two lines; the four tutorial descriptions follow the order of
		// the steps named in tutStepNames.
		p.noStarPraises = new List<string> { "Done. The water runs, somehow.", "Finished, with room to improve." };
		p.oneStarPraises = new List<string> { "Not bad!", "One star, a fair start." };
		p.twoStarPraises = new List<string> { "Good job!", "Nearly spotless work." };
		p.allStarPraises = new List<string> { "Great work!", "Three stars, well earned." };
		p.perfectPraises = new List<string> { "Perfect! Not a drop wasted.", "Flawless piping!" };
		p.unhappyShouts = new List<string> { "Hold on!", "Not yet!" };
		p.notAllTilesOccupiedText = "Every tile needs a pipe before the level is done.";
		p.unlockLabPackTitle = "Laboratory unlocked";
		p.unlockLabPackText = "You have earned enough stars to open the Laboratory.";
		p.resetProgressTitle = "Reset progress";
		p.resetProgressText = "Forget every level and star you have won?";
		p.startCityStory = "The city's water mains are in a mess. Join the hydrants!";
		p.startFactoryStory = "The factory's pipes leak everywhere. Time to fix them.";
		p.startLabStory = "The laboratory needs very careful plumbing.";
		p.endCityStory = "The city has water again. On to the factory!";
		p.endFactoryStory = "The factory hums along. Well done.";
		p.endLabStory = "Every pipe is joined. The job is done!";
		p.tutStepNames = new List<string> { "Step 1", "Step 2", "Step 3", "Step 4" };
		p.tutStepDescriptions = new List<string>
		{
			"Drag from a green hydrant to the other one.",
			"Drag from the red hydrant into the hole.",
			"Slide below the board to flip it over.",
			"Drag from the hole to the red hydrant."
		};
	}

	static void Materials(MaterialStorage s)
	{
		// Every material shares the one shader found by name; each pack gets one tile texture and
		// one hole texture.
		s.tileShader = Shader.Find("Diffuse");
		s.cityTileTexture = Tex("CityTile");
		s.cityHoleTexture = Tex("CityHole");
		s.factoryTileTexture = Tex("FactoryTile");
		s.factoryHoleTexture = Tex("FactoryHole");
		s.labTileTexture = Tex("LabTile");
		s.labHoleTexture = Tex("LabHole");
		s.defaultTintColor = Color.white;
		s.redTintColor = new Color(1f, 0.4f, 0.4f);
		s.greenTintColor = new Color(0.4f, 1f, 0.4f);
		s.blueTintColor = new Color(0.4f, 0.4f, 1f);
		s.brownTintColor = new Color(0.7f, 0.5f, 0.3f);
		s.magentaTintColor = new Color(1f, 0.4f, 1f);
		s.yellowTintColor = new Color(1f, 1f, 0.4f);
		// The brown material reuses the brown tint colour, while the other materials use Unity's
		// named colours.
		s.defaultMaterial = Mat("Default", s.tileShader, Color.grey);
		s.obstacleMaterial = Mat("Obstacle", s.tileShader, Color.black);
		s.redMaterial = Mat("Red", s.tileShader, Color.red);
		s.greenMaterial = Mat("Green", s.tileShader, Color.green);
		s.blueMaterial = Mat("Blue", s.tileShader, Color.blue);
		s.brownMaterial = Mat("Brown", s.tileShader, s.brownTintColor);
		s.magentaMaterial = Mat("Magenta", s.tileShader, Color.magenta);
		s.yellowMaterial = Mat("Yellow", s.tileShader, Color.yellow);
	}

	// The pool's 44 tube prefabs, one per TubeTypes name, in its public fields of the same names.
	static void Tubes(TubesPool pool)
	{
		foreach (TubeTypes type in Enum.GetValues(typeof(TubeTypes)))
		{
			// The prefab is named after the enum value and tagged "TurnTube" when the name starts
			// with "Turn", "StraightTube" otherwise.
			string name = type.ToString();
			GameObject tube = Prefab(name);
			tube.tag = name.StartsWith("Turn") ? "TurnTube" : "StraightTube";
			tube.AddComponent<Renderer>();
			Go("Pipe", tube).AddComponent<Renderer>();
			tube.AddComponent<TubeApplied>().type = type;
			// The matching pool field is found by lowering the name's first letter: a type named
			// "Xy" fills the field "xy".
			typeof(TubesPool).GetField(char.ToLower(name[0]) + name.Substring(1)).SetValue(pool, tube.transform);
		}
	}

	static void BoardParts(BoardConstructor c)
	{
		c.boardParent = Board.transform;
		GameObject marker = Prefab("FingerPositionMarker");
		// Commands.Swipe looks up this tag to start its swipe at the finger-position marker.
		marker.tag = "SlidePositionMarker";
		c.markerPrefab = marker.transform;
		c.emptyTilePrefab = Element("Tile", ElementTypes.EmptyBubble);
		c.holePrefab = Element("Hole", ElementTypes.Connector);
		c.cityObstaclePrefab = Element("CityObstacle", ElementTypes.Obstacle);
		c.factoryObstaclePrefab = Element("FactoryObstacle", ElementTypes.Obstacle);
		c.labObstaclePrefab = Element("LabObstacle", ElementTypes.Obstacle);
		c.hydrantPrefab = Element("Hydrant", ElementTypes.ColorfulBubble);
		// A hydrant template gets four exits, Up, Down, ToLeft and ToRight, each a child object
		// with its own renderer that can be shown or hidden on its own.
		HydrantExitsController exits = c.hydrantPrefab.gameObject.AddComponent<HydrantExitsController>();
		exits.exits = new List<HydrantExit>();
		foreach (MoveDirections d in new[] { MoveDirections.Up, MoveDirections.Down, MoveDirections.ToLeft, MoveDirections.ToRight })
		{
			GameObject exit = Go("Exit" + d, c.hydrantPrefab.gameObject);
			exit.AddComponent<Renderer>();
			exits.exits.Add(new HydrantExit { name = d.ToString(), direction = d, exitGO = exit });
		}
		// The border list is indexed by board size: 3×3, then 4×4, then 5×5.
		c.borders = new List<Transform> { Prefab("Border3x3").transform, Prefab("Border4x4").transform, Prefab("Border5x5").transform };
	}

	// A board element faces its local +y; its box lies a little along +y so the face turned to the
	// camera is hit first.
	static Transform Element(string name, ElementTypes type)
	{
		GameObject e = Prefab(name);
		e.AddComponent<Renderer>();
		BoxCollider box = e.AddComponent<BoxCollider>();
		// The box spans y 0 to 0.1 and 1×1 across, and Commands.Drag aims at its centre.
		box.center = new Vector3(0f, 0.05f, 0f);
		box.size = new Vector3(1f, 0.1f, 1f);
		e.AddComponent<BoardElementApplied>().type = type;
		return e.transform;
	}

	static void GridPanel(GameObject panel)
	{
		LevelPackGridConstructor grid = panel.AddComponent<LevelPackGridConstructor>();
		// The loading animation starts hidden; the grid constructor shows it while it builds
		// pages.
		grid.loadingAnimation = Go("LoadingAnimation", panel, false);
		grid.loadingAnimation.AddComponent<UISprite>();
		GameObject draggable = Go("DraggablePanel", panel);
		grid.draggable = draggable.AddComponent<UIDraggablePanel>();
		grid.gridParent = Go("Grid", draggable);
		// Each page is one cell 1080 virtual pixels wide, and UICenterOnChild snaps the dragged
		// grid to the nearest page.
		grid.gridParent.AddComponent<UIGrid>().cellWidth = 1080f;
		grid.centerOnChild = grid.gridParent.AddComponent<UICenterOnChild>();
		grid.paginatorParent = Go("Paginator", panel);
		// The paginator dots sit 800 virtual pixels below the centre, 40 apart; each dot's PageOn
		// child is what Commands.Show reads as the current page.
		grid.paginatorParent.transform.localPosition = new Vector3(0f, -800f, 0f);
		grid.paginatorParent.AddComponent<UIGrid>().cellWidth = 40f;
		PaginatorController paginator = grid.paginatorParent.AddComponent<PaginatorController>();
		paginator.swipeSound = Clip("swipe");
		paginator.grid = grid.centerOnChild;
		paginator.paginationItemPrefab = Prefab("PaginatorItem");
		PaginatorItemController item = paginator.paginationItemPrefab.AddComponent<PaginatorItemController>();
		item.pageOn = Go("PageOn", item.gameObject);
		item.pageOn.AddComponent<UISprite>();
		item.pageOff = Go("PageOff", item.gameObject, false);
		item.pageOff.AddComponent<UISprite>();

		grid.levelSetPrefab = Prefab("LevelSet");
		LevelSetController set = grid.levelSetPrefab.AddComponent<LevelSetController>();
		set.label = Label("LabelSetName", grid.levelSetPrefab, "");
		set.levelsTable = Go("Table", grid.levelSetPrefab).AddComponent<UITable>();

		grid.levelTilePrefab = Prefab("LevelTile");
		grid.levelTilePrefab.AddComponent<BoxCollider>();
		grid.levelTilePrefab.AddComponent<ButtonLevelTile>();
		DisplayAchievementController tile = grid.levelTilePrefab.AddComponent<DisplayAchievementController>();
		// All the tile sprites start hidden, since Sprite makes them inactive, and the grey and
		// blue number labels are hidden too; the tile controller shows those that apply.
		tile.locked = Sprite("Locked", tile.gameObject);
		tile.greyStar1 = Sprite("GreyStar1", tile.gameObject);
		tile.greyStar2 = Sprite("GreyStar2", tile.gameObject);
		tile.greyStar3 = Sprite("GreyStar3", tile.gameObject);
		tile.goldStar1 = Sprite("GoldStar1", tile.gameObject);
		tile.goldStar2 = Sprite("GoldStar2", tile.gameObject);
		tile.goldStar3 = Sprite("GoldStar3", tile.gameObject);
		tile.superAchievement = Sprite("Super", tile.gameObject);
		tile.greyLabel = Label("LabelGrey", tile.gameObject, "");
		tile.blueLabel = Label("LabelBlue", tile.gameObject, "");
		tile.greyLabel.gameObject.SetActive(false);
		tile.blueLabel.gameObject.SetActive(false);

		GameObject names = Go("PackName", panel);
		DIsplayPackNameController packName = names.AddComponent<DIsplayPackNameController>();
		packName.cityName = Label("LabelCityName", names, "City").gameObject;
		packName.factoryName = Label("LabelFactoryName", names, "Factory").gameObject;
		packName.labName = Label("LabelLaboratoryName", names, "Laboratory").gameObject;
		Button<ButtonToLevelPacksListFromGrid>("ButtonToLevelPacksListFromGrid", panel, "Packs");
	}

	static void DialogPrefabs(DialogManager d)
	{
		// The dismissable dialog carries its own collider, a lose sound and both a sad and a happy
		// head sprite.
		GameObject dismiss = d.dismissableDialogPrefab = Prefab("DialogDismissable");
		dismiss.AddComponent<BoxCollider>();
		DismissDialogController controller = dismiss.AddComponent<DismissDialogController>();
		controller.loseSound = Clip("lose");
		controller.title = Label("LabelTitle", dismiss, "");
		controller.description = Label("LabelDescription", dismiss, "");
		controller.bobHeadSad = Sprite("BobHeadSad", dismiss);
		controller.bobHeadHappy = Sprite("BobHeadHappy", dismiss);
		d.storyTellerDialogPrefabBig = Story("DialogStoryBig");
		d.storyTellerDialogPrefabSmall = Story("DialogStorySmall");
		d.tutorialDialogPrefab = Simple("DialogTutorial");
		GameObject reset = d.confirmResetProgressAndroidPrefab = Simple("DialogResetProgress");
		// The confirmation and cancel buttons are added to the reset dialog itself, so
		// Commands.Click can reach them once it is shown.
		Button<ButtonConfirmResetProgress>("ButtonConfirmResetProgress", reset, "Yes");
		Button<ButtonCancelResetProgress>("ButtonCancelResetProgress", reset, "No");
	}

	static GameObject Story(string name)
	{
		GameObject dialog = Prefab(name);
		StoryTellerDialogController story = dialog.AddComponent<StoryTellerDialogController>();
		story.titleLabel = Label("LabelTitle", dialog, "");
		story.textLabel = Label("LabelText", dialog, "");
		story.bubble = Sprite("Bubble", dialog);
		// The speech bubble is turned back on after Sprite made it inactive, so it shows with the
		// dialog.
		story.bubble.gameObject.SetActive(true);
		UIButtonMessage ok = Button<UIButtonMessage>("ButtonOk", dialog, "OK");
		// The OK button sends OnOkClicked to the dialog object itself.
		ok.target = dialog;
		ok.functionName = "OnOkClicked";
		return dialog;
	}

	static GameObject Simple(string name)
	{
		GameObject dialog = Prefab(name);
		SimpleDialogController simple = dialog.AddComponent<SimpleDialogController>();
		simple.title = Label("LabelTitle", dialog, "");
		simple.descripton = Label("LabelDescription", dialog, "");
		return dialog;
	}

	// The win screen's star: ShowLevelCompleteController plays its animation as it appears, which calls PlaySound on the way.
	static GameObject Achievement(string name, string sound)
	{
		GameObject star = Prefab(name);
		star.AddComponent<UISprite>();
		// The clip's event fires at half its 0.5 s length, calling PlaySound on the star's
		// components.
		Anim(star, name + "Appear", 0.5f, "PlaySound");
		star.AddComponent<AchievementBehaviour>().sound = Clip(sound);
		Go("Sparks", star).AddComponent<ParticleSystem>();
		return star;
	}

	static ButtonToSpecificLevelPack Pack(string name, string packName, GameObject parent, out UILabel stars)
	{
		UILabel caption;
		ButtonToSpecificLevelPack pack = Button<ButtonToSpecificLevelPack>(name, parent, packName, out caption);
		pack.levelPackName = packName;
		pack.levelPackIconEnabled = Sprite("IconEnabled", pack.gameObject).gameObject;
		pack.levelPackIconEnabled.SetActive(true);
		pack.levelPackIconDisabled = Sprite("IconLocked", pack.gameObject).gameObject;
		pack.levelPackAdditionalInfo = Label("LabelInfo", pack.levelPackIconDisabled, "");
		stars = Label("LabelStars", pack.gameObject, "");
		return pack;
	}

	static void Toggle(string name, GameObject parent, AudioType type, string on, string off)
	{
		UILabel label;
		ToggleButtonController toggle = Button<ToggleButtonController>(name, parent, on, out label);
		toggle.label = label;
		toggle.disabledSprite = Sprite("SpriteDisabled", toggle.gameObject);
		toggle.audioType = type;
		toggle.enabledText = on;
		toggle.disabledText = off;
	}

	static Transform Arrow(string name, GameObject parent, float x)
	{
		GameObject arrow = Go(name, parent);
		arrow.AddComponent<UISprite>();
		TweenPosition tween = arrow.AddComponent<TweenPosition>();
		tween.from = new Vector3(x, 0f, 0f);
		tween.to = new Vector3(x * 1.2f, 0f, 0f);
		tween.enabled = false;
		return arrow.transform;
	}

	// ---------------------------------------------------------------- helpers
	// Roots are built inactive and woken together once the whole scene is in place.
	static GameObject Root(string name, string tag = null)
	{
		GameObject go = new GameObject(name);
		// Each root is switched off before anything is added to it, so no component starts until
		// Build wakes all the roots at once.
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		_roots.Add(go);
		return go;
	}

	// Prefabs sit under an inactive holder, so only their clones wake.
	static GameObject Prefab(string name)
	{
		// Any object made with this helper is a template under the holder, to be copied by the
		// game at run time.
		return Go(name, _prefabs);
	}

	static GameObject Go(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		// An object requested as inactive is switched off before it is parented, so it never runs
		// under an active parent.
		if (!active) go.SetActive(false);
		go.transform.parent = parent.transform;
		// Setting the local position after parenting puts every child at its parent's origin.
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static UIPanel Panel(string name, GameObject parent, bool active = false)
	{
		return Go(name, parent, active).AddComponent<UIPanel>();
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Go(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent)
	{
		// Sprites are made inactive, so the code that uses them decides when they show.
		return Go(name, parent, false).AddComponent<UISprite>();
	}

	// A button: a sprite with a collider, a label, and its script.
	static T Button<T>(string name, GameObject parent, string caption) where T : Component
	{
		UILabel label;
		return Button<T>(name, parent, caption, out label);
	}

	static T Button<T>(string name, GameObject parent, string caption, out UILabel label) where T : Component
	{
		GameObject go = Go(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>();
		// The caption child is always named "Label", the name Commands.Show replaces with the
		// button's own name.
		label = Label("Label", go, caption);
		return go.AddComponent<T>();
	}

	static void Anim(GameObject go, string clip, float length, string eventMethod)
	{
		Animation animation = go.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = clip, length = length };
		// With an event method, the event fires at half the clip's length; every clip is created
		// not to play automatically.
		if (eventMethod != null) animation.clip.AddEvent(new AnimationEvent { time = length / 2f, functionName = eventMethod });
		animation.playAutomatically = false;
	}

	static AudioClip Clip(string name)
	{
		// A named empty clip; components that hold it can be wired and run without sound data.
		return new AudioClip { name = name };
	}

	static Texture Tex(string name)
	{
		return new Texture { name = name };
	}

	static Material Mat(string name, Shader shader, Color color)
	{
		// The material takes its colour directly rather than from a texture.
		return new Material(shader) { name = name, color = color };
	}
}
