/*
 * Lets the player pick a chip stake and a target score before a bet game. Each arrow click steps
 * an index that wraps around a fixed table, and the chosen value is written to PlayerPrefs at once
 * (BetChips, BetScore, Multiplier), so Start already stores the first entries. Play takes the
 * stake from ChipsCount and loads gameplay, or opens the shop when the player has too few chips.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetMenu : MonoBehaviour {

	public GameObject _goBetChipsTxt;
	public GameObject _goBetScoreTxt;
	public GameObject _goChipsTxt;

	/// <summary>
	/// One-based positions in the stake and target tables; SetBetChips and SetBetScore wrap them
	/// back into range before using them.
	/// </summary>
	int iBetChipsNo = 1;
	int iBetScoreNo = 1;
	// Use this for initialization
	void Start () 
	{
		SetBetChips ();
		SetBetScore ();
		SetChips ();
		UnityInteractor.Send (eInteractionType.eHIDE_BANNER_AD, null, null, null);
	}

	public void OnBtnClicked(GameObject goButton)
	{
		string strButtonName = goButton.name;
		if(strButtonName == "BackBtn")
		{
			UIHandler.ShowScreen ("MainMenu");
		}
		else if(strButtonName == "PlayBtn")
		{
			// Equal counts are enough, so 1000 chips against a 1000 stake leaves ChipsCount at 0
			// and still starts the game.
			if(PlayerPrefs.GetInt("ChipsCount") >= PlayerPrefs.GetInt("BetChips"))
			{
				PlayerPrefs.SetInt("ChipsCount", PlayerPrefs.GetInt("ChipsCount") - PlayerPrefs.GetInt("BetChips") );
				GameObject.Find("GameHandler").GetComponent<GameHandler>().LoadGameplay();
				UIHandler.ShowScreen ("HUDScreen");
			}
			else
			{
				Debug.Log("Buy Chips");
				PlayerPrefs.SetInt("PrevScreen", 2);
				UIHandler.ShowScreen ("Shop");
			}

		}
		else if(strButtonName == "BetRightArrowBtn")
		{
			iBetChipsNo++;
			SetBetChips();
		}
		else if(strButtonName == "BetLeftArrowBtn")
		{
			iBetChipsNo--;
			SetBetChips();
		}
		else if(strButtonName == "ScoreRightArrowBtn")
		{
			iBetScoreNo++;
			SetBetScore();
		}
		else if(strButtonName == "ScoreLeftArrowBtn")
		{
			iBetScoreNo--;
			SetBetScore();
		}
		else if(strButtonName == "ChipsBtn")
		{
			PlayerPrefs.SetInt("PrevScreen", 2);
			UIHandler.ShowScreen ("Shop");
		}
	}

	void SetBetChips()
	{
		int iBetChips = 1000;

		// Wraps both ways over 1..12: stepping right from 12 gives 13, which resets to 1, and
		// stepping left from 1 gives 0, which resets to 12 (100000 chips).
		if(iBetChipsNo > 12)
		{
			iBetChipsNo = 1;
		}
		
		if(iBetChipsNo < 1)
		{
			iBetChipsNo = 12;
		}

		switch(iBetChipsNo)
		{
		case 1:
			iBetChips = 1000;
			break;
		case 2:
			iBetChips = 2000;
			break;
		case 3:
			iBetChips = 3000;
			break;
		case 4:
			iBetChips = 4000;
			break;
		case 5:
			iBetChips = 5000;
			break;
		case 6:
			iBetChips = 8000;
			break;
		case 7:
			iBetChips = 10000;
			break;
		case 8:
			iBetChips = 20000;
			break;
		case 9:
			iBetChips = 30000;
			break;
		case 10:
			iBetChips = 40000;
			break;
		case 11:
			iBetChips = 50000;
			break;
		case 12:
			iBetChips = 100000;
			break;
		}

		_goBetChipsTxt.GetComponent<Text> ().text = string.Empty + iBetChips;
		PlayerPrefs.SetInt("BetChips", iBetChips);
	}

	void SetChips()
	{
		_goChipsTxt.GetComponent<Text> ().text = string.Empty + PlayerPrefs.GetInt("ChipsCount");
	}

	void SetBetScore()
	{
		int iBetScore = 5000;
		float fMultiplier = 1.5f;

		// Uses the same wrap over six entries, and each target score comes paired with its own
		// multiplier, so entry 3 stores 7000 points at 4X.
		if(iBetScoreNo > 6)
		{
			iBetScoreNo = 1;
		}
		
		if(iBetScoreNo < 1)
		{
			iBetScoreNo = 6;
		}

		switch(iBetScoreNo)
		{
		case 1:
			iBetScore = 5000;
			fMultiplier = 1.5f;
			break;
		case 2:
			iBetScore = 6000;
			fMultiplier = 2.0f;
			break;
		case 3:
			iBetScore = 7000;
			fMultiplier = 4.0f;
			break;
		case 4:
			iBetScore = 8000;
			fMultiplier = 6.0f;
			break;
		case 5:
			iBetScore = 9000;
			fMultiplier = 10.0f;
			break;
		case 6:
			iBetScore = 10000;
			fMultiplier = 20.0f;
			break;
		}
		
		// Rich-text tags make the score bold, with "pts" and the multiplier on the lines below it.
		_goBetScoreTxt.GetComponent<Text> ().text = "<b>"+ iBetScore+ "</b>\n\npts\n\n\n"+fMultiplier+"X";
		PlayerPrefs.SetInt("BetScore",iBetScore);
		PlayerPrefs.SetFloat("Multiplier", fMultiplier);
	}

	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UIHandler.ShowScreen("MainMenu");
		}
	}
}
