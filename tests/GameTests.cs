/*
 * Every game test plays the game through Program.Run as typed commands and checks the text that
 * comes back: the shown screen, the dice, and the lines the game printed along the way, such as
 * sounds, pop-ups and requests to the phone. Before each throw, Roll seeds UnityEngine.Random, so
 * the faces listed beside the seed constants come up every time. Turn and Game build on Roll to
 * play whole turns and whole games. All tests share one scene and PlayerPrefs, so the constructor
 * resets them and restarts the game first.
 */
using System.Linq;
using com.bratelingames.unityandroid;
using UnityEngine;
using Xunit;

// Each test plays from the start as a user would; the seeds throw known dice from a fresh turn.
public class GameTests
{
	const int kFarkle = 23;        // nothing scores
	const int kStraight = 17;      // 2 1 4 5 3 6
	const int kThreePairs = 600;   // 1 1 2 2 5 5
	const int kFourSixes = 7;      // 6 6 6 6 5 3
	const int kFourOnes = 59;      // 1 1 1 1 5 5
	const int kThreeOnes = 4;      // 6 5 6 1 1 1
	const int kSingleOne = 1;      // 1 3 6 3 4 4

	/// <summary>
	/// xUnit creates a new instance for each test, so every test starts on the main menu with empty
	/// PlayerPrefs and billing that answers unpaid.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Interactor.Paid = false;
		Program.Start();
	}

	/// <summary>
	/// Runs the lines in order and joins their outputs, so one assertion can find text printed at
	/// any of the steps.
	/// </summary>
	static string Do(params string[] lines) { return string.Concat(lines.Select(Program.Run)); }

	static string Roll(int seed)
	{
		// Seeding just before the roll sets the faces, because the dice take their random values
		// only after the roller has shaken, as the roller test shows by seeding after ten frames.
		UnityEngine.Random.InitState(seed);
		return Program.Run("roll");
	}

	/// <summary>
	/// Plays one turn: a roll, a tap on each die listed, then a collect. With kThreeOnes and "4 5
	/// 6", dice 4 to 6 are the three ones.
	/// </summary>
	static string Turn(int seed, string taps) { return Roll(seed) + Do(taps.Split(' ').Select(t => "tap " + t).ToArray()) + Do("CollectBtn"); }

	/// <summary>
	/// Plays the ten turns of a game. A farkle seed only rolls, because a farkle ends the turn with
	/// nothing to collect.
	/// </summary>
	static string Game(int seed, string taps) { return string.Concat(Enumerable.Range(0, 10).Select(i => seed == kFarkle ? Roll(kFarkle) : Turn(seed, taps))); }

	static GameObject DiceManager { get { return GameObject.Find("DiceManager(Clone)"); } }

	[Fact]
	public void LoadingStoresTheDefaultsFillsTheBarAndLoadsTheGame()
	{
		// The constructor has already started the game, so the prefs are cleared again and Start
		// rewrites the defaults that are checked below.
		PlayerPrefs.DeleteAll();
		string shown = Program.Start();
		Assert.Contains("Sound: LoadingTune", shown);
		Assert.Contains("== MainMenu\nChipsTxt: 2000", shown);
		Assert.Equal(new[] { 2000, 1, 1000, 5000, 1, 4 }, new[] { "ChipsCount", "GameMode", "BetChips", "BetScore", "Sound", "RateCount" }.Select(PlayerPrefs.GetInt));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("Multiplier"));
		// Boots again without Play's 180 frames, so the loading screen can be stepped through one
		// frame at a time.
		Host.Boot(Scenes.kFirst);
		Transform bar = GameObject.Find("ProgressBar").transform;
		Material texture = GameObject.Find("Bar").GetComponent<Renderer>().material;
		while (GameObject.Find("UIHandler") == null) Host.Frame();
		Assert.Equal(0.9f, bar.localScale.x);
		Assert.Equal(0.9f, texture.mainTextureScale.x);
		Assert.Null(GameObject.Find("LoadingScreen"));
		Host.Boot(Scenes.kFirst);
		// Right after Boot no screen is shown, so button names are rejected.
		Assert.Equal("no such command here: NormalModeBtn\n", Program.Run("NormalModeBtn"));
	}

	[Fact]
	public void MainMenuTogglesSoundShowsHelpReachesThePhoneAndQuitsOnTheSecondEscape()
	{
		// After sound is turned off, SoundOnBtn takes the place of SoundOffBtn in the button list.
		Assert.Contains("buttons: NormalModeBtn BetModeBtn ChipsBtn HelpBtn LeaderBoardBtn MoreGamesBtn FreeChipsBtn SoundOnBtn", Do("SoundOffBtn"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Contains("SoundOffBtn", Do("SoundOnBtn"));
		Assert.Contains("== Instruction", Do("HelpBtn"));
		Assert.Contains("== MainMenu", Do("Back"));
		Assert.Contains("Android: eSHOW_SCORE", Do("LeaderBoardBtn"));
		Assert.Contains("Android: eMORE_GAMES", Do("MoreGamesBtn"));
		// The first Escape on the main menu only asks the phone to quit, and Host.quit stays
		// false. The second Escape sets it, and Describe then prints "quit".
		Assert.Contains("Android: eAPP_QUIT", Do("back"));
		Assert.False(Host.quit);
		Assert.EndsWith("quit\n", Do("back"));
	}

	[Fact]
	public void NormalModeLoadsPlayAndTheHud()
	{
		string shown = Do("NormalModeBtn");
		Assert.Contains("== HUDScreen\nTopScore: Best: 0\nbuttons: MenuBtn CollectBtn\ndice (* set aside): - - - - - -", shown);
		Assert.NotNull(GameObject.Find("TileManager(Clone)"));
		Assert.Contains("== MainMenu", Do("MenuBtn"));
		Assert.Null(DiceManager);
	}

	[Fact]
	public void TappingTheRollerShakesItAndThrowsTheDice()
	{
		Do("NormalModeBtn");
		// Clicks directly instead of using "roll", so the frames can be counted: after 10 frames
		// the roller is tilted, and after 130 the half-second shake has ended and the tilt is back
		// to zero.
		Host.Click(GameObject.Find("Roller(Clone)").transform.position);
		for (int i = 0; i < 10; i++) Host.Frame();
		Assert.NotEqual(0, GameObject.Find("Roller(Clone)").transform.eulerAngles.z);
		UnityEngine.Random.InitState(kStraight);
		for (int i = 0; i < 120; i++) Host.Frame();
		Assert.Equal(0, GameObject.Find("Roller(Clone)").transform.eulerAngles.z);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, DiceManager.GetComponent<DiceManager>().mgoDiceArray.Select(d => d.GetComponent<Dice>().GetDiceNo()).OrderBy(f => f));
	}

	[Fact]
	public void AFarkleLosesTheTurnAndThreeInARowCost500()
	{
		Do("NormalModeBtn");
		string shown = Roll(kFarkle);
		Assert.Contains("popup: Farkle", shown);
		Assert.Contains("Android: eSHOW_FULL_SCREEN_AD", shown);
		Assert.Contains("Turn1: Farkle\n", shown);
		Assert.Equal(1, DiceManager.GetComponent<RollManager>().GetTurnNo());
		// After three farkles in a row the third costs 500, so the total goes from 0 to -500.
		shown = Roll(kFarkle) + Roll(kFarkle);
		Assert.Contains("TotalScore: -500\n", shown);
		Assert.Contains("Turn3: Farkle -500\n", shown);
	}

	[Theory]
	[InlineData(kStraight, "1 2 3 4 5 6", 1500)]
	[InlineData(kThreePairs, "1 2 3 4 5 6", 750)]
	[InlineData(kFourSixes, "1 2 3 4", 1200)]
	[InlineData(kFourOnes, "1 2 3 4", 2000)]
	[InlineData(kSingleOne, "1", 100)]
	public void SetAsideDiceScoreByTheRules(int seed, string taps, int score)
	{
		Do("NormalModeBtn");
		Roll(seed);
		string shown = Do(taps.Split(' ').Select(t => "tap " + t).ToArray());
		Assert.Contains("TotalScore: " + score + "\n", shown);
		// The tap string "1 2 3 4 5 6" is 11 characters long. Only when all six dice are set aside
		// does the FreeRoll pop-up appear and every die go back to unthrown.
		Assert.Equal(taps.Length == 11, shown.Contains("popup: FreeRoll"));
		Assert.Equal(taps.Length == 11, DiceManager.GetComponent<DiceManager>().mgoDiceArray.All(d => d.GetComponent<Dice>().GetDiceNo() < 1));
	}

	[Fact]
	public void TappingASetAsideDieAgainPutsItBack()
	{
		Do("NormalModeBtn");
		Roll(kSingleOne);
		// Records where die 1 came to rest, to check that tapping it a second time moves it back
		// to the same spot.
		Vector3 settled = DiceManager.GetComponent<DiceManager>().mgoDiceArray[0].transform.position;
		Assert.Contains("dice (* set aside): 1* 3 6 3 4 4", Do("tap 1"));
		Assert.Contains("TotalScore: 0\n", Do("tap 1"));
		Assert.Equal(settled, DiceManager.GetComponent<DiceManager>().mgoDiceArray[0].transform.position);
		// With no die set aside, a roll only brings up ChooseDice, and collecting a score of 0 is
		// refused.
		Assert.Contains("popup: ChooseDice", Do("roll"));
		Assert.Contains("popup: CannotCollect", Do("CollectBtn"));
	}

	[Fact]
	public void CollectBanks300OrMoreAndRefusesLessOrMidRoll()
	{
		Do("NormalModeBtn");
		Assert.Contains("popup: CannotCollect", Do("CollectBtn"));
		string shown = Turn(kThreeOnes, "4 5 6");
		// The kThreeOnes throw is 6 5 6 1 1 1, so tapping dice 4 to 6 sets aside three ones for
		// 1000. After the collect, all dice are unthrown again.
		Assert.Contains("TotalScore: 1000\nTopScore: Best: 0\nTurn1: 1000\n", shown);
		Assert.EndsWith("dice (* set aside): - - - - - -\n", shown);
		// A single one scores 100, which is below 300, so the collect is refused with Need300.
		Assert.Contains("popup: Need300", Turn(kSingleOne, "1"));
	}

	[Fact]
	public void TenTurnsEndTheGameKeepTheBestScoreAndAskForARatingEveryFourthGame()
	{
		Do("NormalModeBtn");
		// Ten turns of 1000 each end at 10000, which becomes the best score and is sent to the
		// leaderboard.
		string shown = Game(kThreeOnes, "4 5 6");
		Assert.Contains("== GameOver\nScore: 10000\nHighScore: Best: 10000\n", shown);
		Assert.Contains("Android: eSUBMIT_SCORE 1 10000", shown);
		Assert.Contains("Android: eSHOW_RATE_POPUP", shown);
		Assert.Contains("TopScore: Best: 10000", Do("PlayAgain"));
		// Ten farkles in a row lose 500 on the 3rd, 6th and 9th, for -1500. The best score stays
		// 10000, and this second game asks for no rating.
		shown = Game(kFarkle, "");
		Assert.Contains("== GameOver\nScore: -1500\nHighScore: Best: 10000\n", shown);
		Assert.DoesNotContain("eSHOW_RATE_POPUP", shown);
		Assert.Equal(2, PlayerPrefs.GetInt("RateCount"));
		Assert.Contains("== MainMenu", Do("Home"));
	}

	[Fact]
	public void BetMenuStepsAndWrapsTheLevelsAndPlayPaysTheBetOrOpensTheShop()
	{
		// Bet levels wrap around: a left arrow from the default 1000 goes to the top level of
		// 100000, and a right arrow from there goes back to 1000.
		Assert.Contains("BetChipsTxt: 100000\n", Do("BetModeBtn", "BetLeftArrowBtn"));
		Assert.Contains("BetChipsTxt: 1000\n", Do("BetRightArrowBtn"));
		Assert.Contains("BetChipsTxt: 2000\n", Do("BetRightArrowBtn"));
		// Score levels also wrap around: left from 5000 goes to 10000 at 20X, and right from there
		// goes back to 5000 at 1.5X. One more step to 6000 saves a multiplier of 2.
		Assert.Contains("BetScoreTxt: <b>10000</b>  pts   20X\n", Do("ScoreLeftArrowBtn"));
		Assert.Contains("BetScoreTxt: <b>5000</b>  pts   1.5X\n", Do("ScoreRightArrowBtn"));
		Assert.Contains("BetScoreTxt: <b>6000</b>  pts   2X\n", Do("ScoreRightArrowBtn"));
		Assert.Equal(2.0f, PlayerPrefs.GetFloat("Multiplier"));
		// One more bet step up brings up the shop instead of the game. The play after coming back
		// from the shop charges 1000 chips against a target of 5000, not the levels picked before.
		Assert.Contains("== Shop", Do("BetRightArrowBtn", "PlayBtn"));
		Assert.Contains("== BetMenu", Do("Back"));
		Assert.Contains("TopScore: Target: 5000", Do("PlayBtn"));
		Assert.Equal(1000, PlayerPrefs.GetInt("ChipsCount"));
	}

	[Fact]
	public void BetGameOverPaysBetTimesMultiplierOnReachingTheTargetElseTheBetIsLost()
	{
		// A 1000 bet from 2000 chips leaves 1000. Reaching the target pays 1000 × 1.5 = 1500,
		// which brings the chips to 2500.
		string shown = Do("BetModeBtn", "PlayBtn") + Game(kThreeOnes, "4 5 6");
		Assert.Contains("== BetGameOver\nScore: Your Score:10000\nBetScore: Bet Score: 5000\nBetChips: Bet Chips: 1000\nYouWon: You Won: 1500\n", shown);
		Assert.Equal(2500, PlayerPrefs.GetInt("ChipsCount"));
		// The next bet takes 1000 of the 2500, and missing the target returns nothing, which
		// leaves 1500.
		shown = Do("PlayAgain", "PlayBtn") + Game(kFarkle, "");
		Assert.Contains("YouWon: You Lost: 1000\n", shown);
		Assert.Equal(1500, PlayerPrefs.GetInt("ChipsCount"));
		Assert.Contains("== MainMenu", Do("Home"));
	}

	[Fact]
	public void ShopGoesToBillingAndOnlyAPaidAnswerAddsChipsOrRemovesAds()
	{
		// While unpaid, Buy1 sends item id 2 and nothing changes. LastIndexOf("==") picks out the
		// last screen shown, which still reads 2000 coins and Remove Ads.
		string shown = Do("ChipsBtn", "Buy1", "RemoveAdsBtn", "Restore");
		Assert.Contains("Android: eIN_APP_PURCHASE 2", shown);
		Assert.Contains("Android: eIN_APP_RESTORE", shown);
		Assert.Contains("CoinText: 2000\nRemoveAdsBtn: Remove Ads\n", shown.Substring(shown.LastIndexOf("==")));
		Interactor.Paid = true;
		// A paid Buy1 raises the coins from 2000 to 5000, and it also sets RemoveAds to 1.
		Assert.Contains("CoinText: 5000\n", Do("Buy1"));
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		Assert.Contains("ChipsTxt: 5000", Do("Back"));
	}

	[Fact]
	public void RemoveAdsStopsBannersAndFullScreenAds()
	{
		Interactor.Paid = true;
		Do("ChipsBtn");
		Assert.DoesNotContain("RemoveAdsBtn: Remove Ads", Do("RemoveAdsBtn"));
		Assert.Equal(2000, PlayerPrefs.GetInt("ChipsCount"));
		string shown = Do("Back", "NormalModeBtn") + Roll(kFarkle);
		// With ads removed, no request containing "_AD" is sent, whether banner or full screen,
		// but analytics requests still go out.
		Assert.DoesNotContain("_AD", shown);
		Assert.Contains("eGOOGLE_ANALYTICS", shown);
	}

	[Fact]
	public void ShopBackReturnsToTheScreenThatOpenedIt()
	{
		Assert.Contains("== BetMenu", Do("BetModeBtn", "ChipsBtn", "Back"));
		Assert.Contains("== BetMenu", Do("ChipsBtn", "back"));
		// Back returns to the screen that opened the shop, whether pressed as a button or as
		// Escape. BackBtn on the bet menu leads to the main menu.
		Assert.Contains("== MainMenu", Do("BackBtn", "ChipsBtn", "Back"));
	}

	[Fact]
	public void FreeChipsVideoAdAdds1000Chips()
	{
		// The video ad is always answered as watched, so 2000 chips become 3000.
		Assert.Contains("ChipsTxt: 3000", Do("FreeChipsBtn"));
		Assert.Equal(3000, PlayerPrefs.GetInt("ChipsCount"));
	}

	[Fact]
	public void BannersShowAndFullScreenAdsWaitForTheGap()
	{
		string shown = Do("NormalModeBtn") + Roll(kFarkle) + Roll(kFarkle);
		Assert.Contains("Android: eSHOW_BANNER_BOTTOM_AD", shown);
		Assert.Contains("Android: eGOOGLE_ANALYTICS  Game Play", shown);
		// Two farkles bring only one full-screen ad. After 3600 more frames the gap has passed,
		// and the next farkle shows one again.
		Assert.Single(shown.Split("eSHOW_FULL_SCREEN_AD").Skip(1));
		for (int i = 0; i < 3600; i++) Host.Frame();
		Assert.Contains("eSHOW_FULL_SCREEN_AD", Roll(kFarkle));
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOn()
	{
		string shown = Do("NormalModeBtn") + Roll(kFourOnes) + Do("tap 1", "CollectBtn");
		foreach (string sound in new[] { "Click", "GameTune", "Shake", "Roll", "DiceSelect", "PopUp" }) Assert.Contains("Sound: " + sound, shown);
		Assert.Contains("Sound: MenuTune", Do("MenuBtn"));
		Do("SoundOffBtn");
		// With sound off, no "Sound:" line is printed at all, not even the tunes.
		Assert.DoesNotContain("Sound:", Do("NormalModeBtn") + Roll(kFourOnes) + Do("tap 1", "CollectBtn"));
	}

	[Fact]
	public void ScreenHelpersFitTheBackgroundBeatTheRollerAndSplashThePopUp()
	{
		Do("NormalModeBtn");
		// 1280/720 ≈ 1.778, times 16 ≈ 28.44, divided by 1.3334 ≈ 21.33 for the background's width
		// scale.
		Assert.Equal(16 * (1280f / 720) / 1.3334f, GameObject.Find("Background(Clone)").transform.localScale.x, 3);
		// The roller's scale rises and falls between 1 and 1.1 as time passes.
		Assert.Equal(1 + Mathf.PingPong(Time.time / 10, 0.1f), GameObject.Find("Roller(Clone)").transform.localScale.x, 3);
		// Sends the click message directly, without the click sound, to time the pop-up from this
		// frame.
		GameObject.Find("HUDScreen(Clone)").SendMessage("OnBtnClicked", GameObject.Find("CollectBtn"));
		for (int i = 0; i < 14; i++) Host.Frame();
		// The pop-up has grown to 1.2 after 14 frames, has shrunk to 0 after 105 more, and is gone
		// 3 frames later.
		Assert.Equal(1.2f, GameObject.Find("CannotCollect(Clone)").transform.localScale.x, 3);
		for (int i = 0; i < 105; i++) Host.Frame();
		Assert.Equal(0, GameObject.Find("CannotCollect(Clone)").transform.localScale.x);
		for (int i = 0; i < 3; i++) Host.Frame();
		Assert.Null(GameObject.Find("CannotCollect(Clone)"));
	}
}
