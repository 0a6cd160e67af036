/*
 * Tracks scores at three levels: the current selection, the rolls banked in this turn, and the
 * turns banked into the total, and pushes them to the HUDScreen. DiceManager calls
 * SetCurrentRollScore after each selection, SetCurrentTurnFixedScore when a throw starts, and
 * StoreScoreInArray when a turn ends. Storing turn 9 ends the game.
 */
using UnityEngine;

public class ScoreHandler : MonoBehaviour 
{
	private int miScore;
	
	int miCurrentRollScore;
	int miCurrentTurnFixedScore;
	public int miCurrentTurnScore;

	public int miTotalScore;
	public int miTotalFixedScore;

	public HUDScreen mHUDScreen;

	int miFarkle;

	public int[] miTurnScoreArray = new int[10];
	
	void Start () 
	{
		InitializeTurnScore ();
		miTotalScore = 0;
		miTotalFixedScore = 0;
	}

	public void OnFarkle()
	{
		InitializeTurnScore ();
		if(miCurrentTurnScore == 0)
		{
			miFarkle++;
			Debug.Log("FarkleCount"+miFarkle);
		}
		else
		{
			miFarkle = 0;
		}			
		// A value of -1 marks the turn as a farkle on the HUD; the third counted farkle takes 500
		// from the banked total.
		mHUDScreen.SetTurnScore(gameObject.GetComponent<RollManager>().GetTurnNo(),-1);
		if(miFarkle >= 3)
		{
			miTotalFixedScore -= 500;
			miFarkle = 0;
		}

	}

	public void InitializeTurnScore()
	{
		miCurrentRollScore = 0;
		miCurrentTurnFixedScore = 0;
		miCurrentTurnScore = 0;
	}

	public void SetCurrentRollScore(int iScore)
	{
		miCurrentRollScore = iScore;
		Debug.Log ("CurrentRollScore = " + miCurrentRollScore);
		// For example, a banked total of 1000, 300 fixed this turn and a selection worth 200 give
		// a turn score of 500 and a total of 1500.
		miCurrentTurnScore = miCurrentTurnFixedScore + miCurrentRollScore;
		miTotalScore = miTotalFixedScore + miCurrentTurnScore;
		mHUDScreen.SetTotalScore (miTotalScore);
		mHUDScreen.SetTurnScore(gameObject.GetComponent<RollManager>().GetTurnNo(),miCurrentTurnScore);
	}

	public void SetCurrentTurnFixedScore()
	{
		miCurrentTurnFixedScore += miCurrentRollScore;
		Debug.Log ("CurrentTurnFixedScore = " + miCurrentTurnFixedScore);
	}

	public void StoreScoreInArray()
	{
		if (miCurrentTurnScore > 0) 
			miFarkle = 0;

		miTotalFixedScore += miCurrentTurnScore;
		miTotalScore = miTotalFixedScore;
		int iTurn = gameObject.GetComponent<RollManager> ().GetTurnNo ();
		// The turn number indexes the ten-slot array; turn 9 is the last.
		miTurnScoreArray [iTurn] = miCurrentTurnScore;
		Debug.Log ("TotalScore = " + miTotalFixedScore);
		mHUDScreen.SetTotalScore(miTotalScore);
		if (iTurn == 9) 
		{
			Debug.Log("GameOver");
			OnGameOver();
			gameObject.GetComponent<DiceManager>().SetGameOver();
		}
	}

	public int GetFarkleNo()
	{
		return miFarkle;
	}

	void OnGameOver()
	{
		if(PlayerPrefs.GetInt("GameMode") == 1)
		{
			UIHandler.ShowScreen("GameOver");
		}
		else if(PlayerPrefs.GetInt("GameMode") == 2)
		{
			int iChipsBet = PlayerPrefs.GetInt("BetChips");
			int iBetScore = PlayerPrefs.GetInt("BetScore");
			float fMultiplier = PlayerPrefs.GetFloat("Multiplier");
			if(miTotalFixedScore >= iBetScore)
			{
				// A bet win pays the chips times the multiplier, truncated, so 100 chips at 1.5
				// adds 150. A loss records the negative bet without changing ChipsCount here.
				int iWon = (int)(iChipsBet * fMultiplier);
				PlayerPrefs.SetInt("ChipsCount",PlayerPrefs.GetInt("ChipsCount")+iWon);
				PlayerPrefs.SetInt("WonChips",iWon);
				Debug.Log("WonChips"+iWon);
			}
			else
			{
				int iWon = -iChipsBet;
				PlayerPrefs.SetInt("WonChips",iWon);
				Debug.Log("LostChips"+iChipsBet);
			}
			UIHandler.ShowScreen("BetGameOver");
		}
	}



	public int GetTotalScore()
	{
		// Returns the banked total, without the turn in progress.
		return miTotalFixedScore;
	}
	
	public void SetTotalScore(int iScore)
	{
		miTotalScore = iScore; 
	}

	public int GetTurnScore()
	{
		return miCurrentTurnScore;
	}

	public void SetHUDScreen( GameObject goHUDScreen ) 
	{ 
		mHUDScreen = goHUDScreen.GetComponent<HUDScreen>();
	}
}
