/*
 * Drives the in-game score display. Start finds DiceManager(Clone), fills in the top line and
 * starts background tune 2. After 0.1 s it sends the analytics and banner requests and passes this
 * object to ScoreHandler.SetHUDScreen. Menu and Escape show the main menu and unload gameplay, and
 * Collect is passed on to the DiceManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDScreen : MonoBehaviour {

	public GameObject _goTotalScore;
	public GameObject _goTopScore;
	public GameObject[] _goTurnScoreArray;

	GameObject mgoDiceManager;
	// Use this for initialization
	void Start () 
	{
		mgoDiceManager = GameObject.Find("DiceManager(Clone)");
		SetTopScore ();

		SoundHandler.Instance.PlayBackGroundSound (2);

		Invoke ("AccessAfterDelay", 0.1f);
	}

	void AccessAfterDelay()
	{
		UnityInteractor.Send (eInteractionType.eGOOGLE_ANALYTICS, string.Empty, "Game Play", null);
		UnityInteractor.Send (eInteractionType.eSHOW_BANNER_BOTTOM_AD, null, null, null);

		// The object is looked up again here, so the reference is whichever DiceManager(Clone)
		// exists when the delayed call runs.
		mgoDiceManager = GameObject.Find("DiceManager(Clone)");
		mgoDiceManager.GetComponent<ScoreHandler> ().SetHUDScreen (gameObject);
	}

	public void OnBtnClicked(GameObject goButton)
	{
		string strButtonName = goButton.name;
		if(strButtonName == "MenuBtn")
		{
			UIHandler.ShowScreen ("MainMenu");
			GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
		}
		else if(strButtonName == "CollectBtn")
		{
			mgoDiceManager.GetComponent<DiceManager> ().SetCollect ();
		}
	}

	public void SetTotalScore(int iScore)
	{
		_goTotalScore.GetComponent<Text> ().text = string.Empty + iScore;
	}

	public void SetTopScore()
	{
		string strVal = string.Empty;
		// GameMode 1 shows the stored best score; any other mode shows the bet's target.
		if (PlayerPrefs.GetInt ("GameMode") == 1) 
		{
			strVal = "Best: " + PlayerPrefs.GetInt ("HighScore");
		} 
		else 
		{
			strVal = "Target: " + PlayerPrefs.GetInt("BetScore");
		}
		_goTopScore.GetComponent<Text> ().text = strVal;
	}

	public void SetTurnScore(int iTurnNo, int iScore)
	{
		string strVal = string.Empty + iScore;
		// An iScore of -1 marks a farkle, and once GetFarkleNo reaches 3 the label adds -500;
		// iTurnNo must be a valid index into _goTurnScoreArray.
		if(iScore == -1)
		{
			if(mgoDiceManager.GetComponent<ScoreHandler>().GetFarkleNo() >= 3)
			{
				strVal = "Farkle -500";
			}
			else
			{
				strVal = "Farkle";
			}
		}
		_goTurnScoreArray [iTurnNo].GetComponent<Text> ().text = strVal;
	}

	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UIHandler.ShowScreen("MainMenu");
			GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
		}
	}
}
