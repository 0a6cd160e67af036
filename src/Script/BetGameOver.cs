/*
 * Shows the results screen after a bet game. Start reads the total from the ScoreHandler on the
 * DiceManager(Clone) object, raises the stored HighScore if it was beaten, and prints the
 * BetScore, BetChips and WonChips values kept in PlayerPrefs. It then counts game overs in
 * RateCount, which it shares with GameOver, to choose between a rate popup and a full-screen ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetGameOver : MonoBehaviour {

	public GameObject _goScore;
	public GameObject _goBetScore;
	public GameObject _goYouWon;
	public GameObject _goBetChips;
	GameObject mgoDiceManager;
	int miScore;
	// Use this for initialization
	void Start () 
	{
		mgoDiceManager = GameObject.Find("DiceManager(Clone)");
		SetScore ();
		PlayerPrefs.SetInt ("RateCount", PlayerPrefs.GetInt ("RateCount") + 1);

		// An unset RateCount reads as 0, so the first popup comes on the fifth game over;
		// resetting the count to 1 makes each later popup come every fourth game over.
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
			UIHandler.ShowScreen ("BetMenu");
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
		_goScore.GetComponent<Text> ().text = "Your Score:" + miScore;

		if (PlayerPrefs.GetInt ("HighScore") < miScore)
		{
			PlayerPrefs.SetInt ("HighScore", miScore);
		}

		_goBetScore.GetComponent<Text> ().text = "Bet Score: " + PlayerPrefs.GetInt("BetScore");
		_goBetChips.GetComponent<Text> ().text = "Bet Chips: " + PlayerPrefs.GetInt("BetChips");
		
		// A negative WonChips is shown as a loss with the sign flipped, so -3000 becomes "You
		// Lost: 3000".
		if (PlayerPrefs.GetInt ("WonChips") < 0) 
		{			
			_goYouWon.GetComponent<Text> ().text = "You Lost: " + PlayerPrefs.GetInt ("WonChips") * -1;
		} 
		else 
		{
			_goYouWon.GetComponent<Text> ().text = "You Won: " + PlayerPrefs.GetInt ("WonChips");
		}
	}

	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
			UIHandler.ShowScreen("BetMenu");
		}
	}
}
