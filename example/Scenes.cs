// Builds the game's two scenes and their prefabs in code, as Unity loads them from the scene files,
// with only the objects and fields the scripts use. Art and sounds are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register has to run before any scene loads, because Host looks up each scene's builder by its
/// name and has no entry for a name that was never added.
/// </summary>
public static class Scenes
{
	public const string kFirst = "Loading";
	/// <summary>
	/// The order decides which popup each DiceManager field gets: index 0 goes to _goFarklePoUp,
	/// and so on up to index 4, which goes to _goChooseDice. Reordering or adding names means
	/// changing those assignments to match.
	/// </summary>
	public static readonly string[] kPopUps = { "Farkle", "FreeRoll", "CannotCollect", "Need300", "ChooseDice" };
	/// <summary>
	/// This is the parent of every screen and gameplay object. BuildGame sets it before Gameplay
	/// and Screen run, because Make with a null parent would leave those objects at the root.
	/// </summary>
	static GameObject sPrefabs;

	public static void Register()
	{
		Host.AddScene(kFirst, BuildLoading);
		Host.AddScene("GameScene", BuildGame);
	}

	static void BuildLoading()
	{
		// The loading tune's AudioSource sits on the camera object itself.
		MakeCamera().AddComponent<AudioSource>().clip = new AudioClip("LoadingTune");
		ProgressBar bar = Make("ProgressBar").AddComponent<ProgressBar>();
		bar._goProgressBar = Make("Bar", bar.gameObject);
		bar._goProgressBar.AddComponent<Renderer>();
		// LoadingScreen gets the bar's root object, not the Bar child that carries the Renderer.
		Make("LoadingScreen").AddComponent<LoadingScreen>()._goLoadingProgress = bar.gameObject;
		Make("UnityInteractor").AddComponent<UnityInteractor>()._fTimeGapForEachAd = 60;
	}

	static void BuildGame()
	{
		// ScreenPointToRay starts rays at the camera's z of -10 and aims them along +z. Top is
		// centred there and is 14 deep (z -17 to -3), so it contains those ray origins, and
		// Raycast passes over it for screen clicks.
		MakeCamera().transform.position = new Vector3(0, 0, -10);
		Box(Make("Top"), new Vector3(0, 0, -10), new Vector3(100, 100, 14));
		GameObject goSound = Make("SoundHandler");
		// The sound object starts at volume 0.
		goSound.AddComponent<AudioSource>().volume = 0;
		SoundHandler sound = goSound.AddComponent<SoundHandler>();
		sound._AudMenuBGsound = new AudioClip("MenuTune");
		sound._AudGameTune = new AudioClip("GameTune");
		sound._AudClick = new AudioClip("Click");
		sound._AudPopUp = new AudioClip("PopUp");
		sound._AudShake = new AudioClip("Shake");
		sound._AudDiceSelect = new AudioClip("DiceSelect");
		sound._AudRoll = new AudioClip[] { new AudioClip("Roll1"), new AudioClip("Roll2") };
		// Prefabs is switched off before anything is parented to it. At load its children are
		// therefore not active in the hierarchy and get no Awake or Start. Instantiate copies an
		// object with no parent, so a clone of one of these children is live.
		sPrefabs = Make("Prefabs");
		sPrefabs.SetActive(false);
		Make("GameHandler").AddComponent<GameHandler>()._goGameplayHandler = Gameplay();

		// Each Screen call takes a space-separated list of button names and a space-separated list
		// of text names.
		MainMenu menu = Screen<MainMenu>("NormalModeBtn BetModeBtn ChipsBtn HelpBtn LeaderBoardBtn MoreGamesBtn FreeChipsBtn", "ChipsTxt");
		menu._goSoundOn = Make("SoundOnBtn", menu.gameObject);
		menu._goSoundOff = Make("SoundOffBtn", menu.gameObject);
		HUDScreen hud = Screen<HUDScreen>("MenuBtn CollectBtn", "TotalScore TopScore");
		hud._goTurnScoreArray = new GameObject[10];
		// Index i holds the object named Turn(i+1), so Turn1 to Turn10 fill slots 0 to 9.
		for (int i = 0; i < 10; i++) hud._goTurnScoreArray[i] = Text(hud.gameObject, "Turn" + (i + 1));
		Shop shop = Screen<Shop>("Buy1 Buy2 Buy3 Buy4 Buy5 Buy6 Restore Back", "CoinText");
		shop._goRemoveAds = Text(shop.gameObject, "RemoveAdsBtn");
		shop._goRemoveAds.GetComponent<Text>().text = "Remove Ads";
		UIHandler ui = Make("UIHandler").AddComponent<UIHandler>();
		ui._lsUIList.AddRange(new GameObject[] { menu.gameObject, hud.gameObject, shop.gameObject,
			Screen<GameOver>("PlayAgain Home", "Score HighScore").gameObject,
			Screen<BetMenu>("BackBtn PlayBtn BetLeftArrowBtn BetRightArrowBtn ScoreLeftArrowBtn ScoreRightArrowBtn ChipsBtn", "BetChipsTxt BetScoreTxt ChipsTxt").gameObject,
			Screen<BetGameOver>("PlayAgain Home", "Score BetScore BetChips YouWon").gameObject,
			Screen<Instruction>("Back", "").gameObject });
	}

	static GameObject Gameplay()
	{
		GameplayHandler gameplay = Make("GameplayHandler", sPrefabs).AddComponent<GameplayHandler>();
		gameplay._goBg = Make("Background", sPrefabs);
		gameplay._goBg.transform.localScale = new Vector3(16, 9, 1);
		gameplay._goBg.AddComponent<AdjustSizeandPos>()._bAdjustSizeAccordingToScreenOnlyInX = true;

		gameplay._goDiceManager = Make("DiceManager", sPrefabs);
		gameplay._goDiceManager.AddComponent<RollManager>();
		gameplay._goDiceManager.AddComponent<ScoreHandler>();
		DiceManager dice = gameplay._goDiceManager.AddComponent<DiceManager>();
		// The die is a 0.8 box at the origin with a Rigidbody, so Physics.Step can move it and
		// Raycast can hit it.
		dice._goDice = Box(Make("Dice", sPrefabs), Vector3.zero, Vector3.one * 0.8f);
		dice._goDice.tag = "Dice";
		dice._goDice.AddComponent<Rigidbody>();
		dice._goDice.AddComponent<Dice>();
		// the roller stands clear of the tile board and of where the thrown dice land
		dice._goRoller = Make("Roller", sPrefabs);
		dice._goRoller.transform.position = new Vector3(10, 0, 0);
		dice._goRoller.AddComponent<DiceShaker>();
		dice._goRoller.AddComponent<ButtonBeat>();
		// The collider sits on a child, also named Roller, at the same place and 2 units across (x
		// 9 to 11, y -1 to 1). A ray that hits the roller therefore reports the child's transform,
		// not the object carrying DiceShaker.
		Box(Make("Roller", dice._goRoller), new Vector3(10, 0, 0), Vector3.one * 2);
		GameObject[] popUps = new GameObject[kPopUps.Length];
		for (int i = 0; i < popUps.Length; i++)
		{
			popUps[i] = Make(kPopUps[i], sPrefabs);
			popUps[i].AddComponent<SplashPopUp>();
		}
		dice._goFarklePoUp = popUps[0];
		dice._goFreeRoll = popUps[1];
		dice._goCannotCollect = popUps[2];
		dice._goNeed300 = popUps[3];
		dice._goChooseDice = popUps[4];

		gameplay._goTileManager = Make("TileManager", sPrefabs);
		TileManager tiles = gameplay._goTileManager.AddComponent<TileManager>();
		tiles._goTile = Make("Tile", sPrefabs);
		tiles._goTile.transform.position = new Vector3(0, 0, 2);
		tiles._goTile.AddComponent<Tile>();
		return gameplay.gameObject;
	}

	// a screen: a root with its script, one child per button, and one child with a Text per field _go<name>
	static T Screen<T>(string buttons, string texts) where T : MonoBehaviour, new()
	{
		// The root is named after the type, for example MainMenu, and is placed under Prefabs.
		T screen = Make(typeof(T).Name, sPrefabs).AddComponent<T>();
		// Buttons are split on single spaces without dropping empty entries, so an empty string
		// here makes one child with an empty name.
		foreach (string name in buttons.Split(' ')) Make(name, screen.gameObject);
		// For "ChipsTxt" this sets _goChipsTxt. An empty string gives no names and sets nothing,
		// as for Instruction.
		foreach (string name in texts.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
			typeof(T).GetField("_go" + name).SetValue(screen, Text(screen.gameObject, name));
		return screen;
	}

	static GameObject Text(GameObject parent, string name)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Text>();
		return go;
	}

	static GameObject MakeCamera()
	{
		GameObject go = Make("Main Camera");
		// Camera.main finds the camera by this tag and only while it is active.
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	static GameObject Box(GameObject go, Vector3 position, Vector3 size)
	{
		go.transform.position = position;
		go.transform.localScale = size;
		// The collider's extent comes from localScale, so size is the box's full width on each
		// axis.
		go.AddComponent<BoxCollider>();
		return go;
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// With no parent the object stays at the root, where the next scene load destroys it
		// unless DontDestroyOnLoad has marked it.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}
}
