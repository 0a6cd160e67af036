/*
 * Ends a non-bet round. Start reads the total from the ScoreHandler on DiceManager(Clone), shows
 * it, raises HighScore if it was beaten, submits the score through UnityInteractor and shows the
 * best value. It shares the RateCount counter with BetGameOver, so both screens advance the same
 * cycle of rate popups and full-screen ads. Play Again and Escape unload and reload gameplay with
 * the HUD, while Home returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

	public GameObject _goScore;
	public GameObject _goHighScore;

	GameObject mgoDiceManager;
	bool mbAcceptClick;
	int miScore;
	// Use this for initialization
	void Start () 
	{
		mgoDiceManager = GameObject.Find("DiceManager(Clone)");
		SetScore ();
		SoundHandler.Instance.PlayPopUpSound ();

		PlayerPrefs.SetInt ("RateCount", PlayerPrefs.GetInt ("RateCount") + 1);

		if(PlayerPrefs.GetInt ("RateCount") == 5)
		{
			PlayerPrefs.SetInt ("RateCount", 1);
			UnityInteractor.Send (eInteractionType.eSHOW_RATE_POPUP, null, null, null);
		}
		else
		{
			UnityInteractor.Send (eInteractionType.eSHOW_FULL_SCREEN_AD, null, null, null);
		}
	}

	public void OnBtnClicked(GameObject goButton)
	{
		string strButtonName = goButton.name;
		if(strButtonName == "PlayAgain")
		{
			GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
			GameObject.Find("GameHandler").GetComponent<GameHandler>().LoadGameplay();
			UIHandler.ShowScreen ("HUDScreen");
		}
		else if(strButtonName == "Home")
		{
			GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
			UIHandler.ShowScreen ("MainMenu");
		}
	}

	void SetScore()
	{
		miScore = mgoDiceManager.GetComponent<ScoreHandler> ().GetTotalScore ();
		_goScore.GetComponent<Text> ().text = string.Empty + miScore;

		// HighScore is updated before the Best label is built, so a new record shows as Best
		// straight away.
		if (PlayerPrefs.GetInt ("HighScore") < miScore)
		{
			PlayerPrefs.SetInt ("HighScore", miScore);
		}

		UnityInteractor.Send (eInteractionType.eSUBMIT_SCORE, "1", string.Empty + miScore,null);
		_goHighScore.GetComponent<Text> ().text = "Best: " + PlayerPrefs.GetInt("HighScore");
	}

	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
			UIHandler.ShowScreen("HUDScreen");
			GameObject.Find("GameHandler").GetComponent<GameHandler>().LoadGameplay();
		}
	}
}
