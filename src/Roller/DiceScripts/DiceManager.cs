/*
 * Runs a turn of a six-dice game and keeps its roll state in the RollManager on the same object. A
 * roller click starts the RollDice coroutine, and each die calls DiceRollComplete when it settles.
 * After the last die, the free dice go to TileManager.CheckFarkleCondition, and an empty result
 * ends the turn. Clicking dice moves them into or out of tiles, rescores the selection through
 * ScoreHandler, and sets eROLL_ELIGIBLE or eROLL_COMPLELTE, which gates the next throw and
 * SetCollect. SetTileManager must run before any click or settle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DiceManager : MonoBehaviour 
{
	public GameObject _goDice;
	public GameObject _goRoller;
	public GameObject _goFarklePoUp;
	public GameObject _goFreeRoll;
	public GameObject _goCannotCollect;
	public GameObject _goNeed300;
	public GameObject _goChooseDice;

	private GameObject mgoRoller;
	public GameObject[] mgoDiceArray = new GameObject[6];

	private GameObject mgoPopUp;
	private GameObject mgoTileManager;

	/// <summary>
	/// miNoofDiceToRoll counts dice outside tiles (6 after CreateDice); miNoofDiceRolled counts
	/// dice of the current throw that have not yet settled.
	/// </summary>
	int miNoofDiceToRoll;
	int miNoofDiceRolled;
	bool mbFreeRoll;
	bool mbGameOver;
	#region MONOBEHAVIOUR
	void Start () 
	{
		mbFreeRoll = false;
		mbGameOver = false;
		CreateDice ();
		mgoRoller = (GameObject)GameObject.Instantiate (_goRoller);
	}

	public void SetTileManager(GameObject goTileManager)
	{
		mgoTileManager = goTileManager;
	}

	public void LoadPopUp(GameObject goPopUp)
	{
		// Unity's null check treats a destroyed popup as null, so a new popup is created only
		// after the previous one is gone. The sound plays on every call.
		if (mgoPopUp == null) 
		{
			mgoPopUp = (GameObject)GameObject.Instantiate (goPopUp);
		}
		SoundHandler.Instance.PlayPopUpSound ();
	}

	void CreateDice()
	{
		miNoofDiceToRoll = 6;
		for (int i = 0; i < 6; i++) 
		{
			GameObject goDice = (GameObject)GameObject.Instantiate (_goDice);
			// Parenting lets each Dice reach this DiceManager through transform.parent and lets
			// ResetDice find the dice among the children.
			goDice.transform.parent = gameObject.transform;
			mgoDiceArray [i] = goDice;
		}
		gameObject.GetComponent<RollManager> ().SetRollNo (0);
	}

    IEnumerator RollDice()
    {
        for (int i = 0; i < 6; i++)
        {
            // Dice in tiles stay put. The rest move to (0,0,100), and after half a second they are
            // launched 0.02 seconds apart.
            if (!mgoDiceArray[i].GetComponent<Dice>().InTile)
                mgoDiceArray[i].transform.position = Vector3.forward * 100;

        }
        yield return new WaitForSeconds(.5f);
        for (int i = 0; i < 6; i++)
        {
            if (!mgoDiceArray[i].GetComponent<Dice>().InTile)
            {
                yield return new WaitForSeconds(0.02f);
                mgoDiceArray[i].gameObject.GetComponent<Dice>().RollDice();
            }
        }
        SoundHandler.Instance.PlayRollSound();

    }

	public void ResetDice()
	{
		foreach (Transform trans in gameObject.transform) 
		{
			// Destroy takes effect at the end of the frame; CreateDice runs after the loop and
			// overwrites the array entries.
			Destroy (trans.gameObject);
		}
		CreateDice ();
	}

	void RollFromBegining()
	{
		// Starts over with six new dice and empty tiles; CreateDice sets the roll number back to
		// 0.
		gameObject.GetComponent<RollManager> ().eRollStatus = RollStatus.eROLL_READY;
		ResetDice ();
		mgoTileManager.GetComponent<TileManager> ().ResetTiles ();

	}

	void NextRoll()
	{
		gameObject.GetComponent<RollManager> ().eRollStatus = RollStatus.eROLL_READY;
	}

	public void SetGameOver()
	{
		mbGameOver = true;
		if (mgoPopUp != null) 
		{
			Destroy (mgoPopUp);
		}
	}

	void Update () 
	{
		if (mbGameOver)
			return;

		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			if( Physics.Raycast( ray, out hit, 20.0f ) )
			{
				Debug.DrawLine (transform.position, hit.point);
				if (hit.transform.tag == "Dice") 
				{
					if (gameObject.GetComponent<RollManager> ().eRollStatus != RollStatus.eROLL_ROLLING)
						DiceClicked (hit.transform.gameObject);
				} 
				else if (hit.transform.name == "Roller") 
				{
					if (gameObject.GetComponent<RollManager> ().eRollStatus == RollStatus.eROLL_READY ||
					    gameObject.GetComponent<RollManager> ().eRollStatus == RollStatus.eROLL_ELIGIBLE) 
					{
						Debug.Log ("val = " + (6 - (gameObject.GetComponent<RollManager> ().GetRollNo ())) +" miNoofDiceToRoll=  "+ miNoofDiceToRoll);
						// The roll number caps the throw: 6 minus the rolls so far must be at
						// least the number of free dice. For example, after two rolls with four
						// free dice, 6-2=4 allows the throw, but after three rolls, 3<4 and the
						// click does nothing.
						if ((6 - (gameObject.GetComponent<RollManager> ().GetRollNo ())) >= miNoofDiceToRoll && miNoofDiceToRoll != 0)
						{
							hit.transform.parent.gameObject.GetComponent<DiceShaker>().ShakeRoller();
							
							Debug.Log("ShakeRoller11");
							miNoofDiceRolled = miNoofDiceToRoll;
							gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_ROLLING;
							// The roll number is raised before any die is picked, so DiceClicked
							// treats roll number minus 1 as this roll's tile row.
							gameObject.GetComponent<RollManager>().SetRollNo(gameObject.GetComponent<RollManager>().GetRollNo()+1);
							StartCoroutine(RollDice());
							// Banks the score of the selection made since the last throw into the
							// turn's fixed score.
							gameObject.GetComponent<ScoreHandler>().SetCurrentTurnFixedScore();
						}
						else if(miNoofDiceToRoll == 0)
						{
							Debug.Log("ShakeRoller22");
							hit.transform.gameObject.GetComponent<DiceShaker>().ShakeRoller();
							RollFromBegining();
							gameObject.GetComponent<ScoreHandler>().SetCurrentTurnFixedScore();

						}
					}
					else
					{
						LoadPopUp(_goChooseDice);
					}
				}
			}
		}
	}

	public void SetNextRoll()
	{
		if (gameObject.GetComponent<RollManager> ().eRollStatus == RollStatus.eROLL_ELIGIBLE) 
		{
			NextRoll ();
		}
	}



	public void SetCollect()
	{
		// Collecting is allowed after a scoring selection, or during a free roll before the next
		// throw.
		if (gameObject.GetComponent<RollManager> ().eRollStatus == RollStatus.eROLL_ELIGIBLE ||
		    (mbFreeRoll && gameObject.GetComponent<RollManager> ().eRollStatus == RollStatus.eROLL_READY)) 
		{
			// A turn needs at least 300 points to bank; with 250, the Need300 popup shows and the
			// turn goes on.
			if (gameObject.GetComponent<ScoreHandler> ().GetTurnScore () >= 300) 
			{
				mbFreeRoll = false;
				gameObject.GetComponent<ScoreHandler> ().StoreScoreInArray ();
				gameObject.GetComponent<ScoreHandler> ().InitializeTurnScore ();
				SetNextTurn();
				RollFromBegining ();
			} 
			else 
			{
                Debug.Log("Less Than 300");
                LoadPopUp(_goNeed300);
			}
		} 
		else 
		{
			LoadPopUp (_goCannotCollect);
		}
	}

	void DiceClicked(GameObject goDice)
	{
		SoundHandler.Instance.PlayDiceSelectSound ();
		if (goDice.GetComponent<Dice> ().InTile) 
		{
			// A tiled die can be taken back only from the current roll's row; dice placed in
			// earlier rolls stay fixed.
			if(goDice.GetComponent<Dice> ().TileIndex.x == (gameObject.GetComponent<RollManager>().GetRollNo()-1))
			{
				miNoofDiceToRoll++;
				goDice.GetComponent<Dice> ().InTile = false;
				goDice.GetComponent<Dice> ().ResetToSettledPos ();
				mgoTileManager.GetComponent<TileManager> ().RemoveDiceFromTile (goDice);
			}
		} 
		else 
		{
			miNoofDiceToRoll--;
			goDice.GetComponent<Dice> ().InTile = true;
			mgoTileManager.GetComponent<TileManager> ().SetDiceToTile (goDice);
		}

		// Rebuilds the current row's selection with InPair cleared, sorts it by face value
		// ascending, and scores it from scratch.
		List<GameObject> listDices = new List<GameObject>();
		for (int i = 0; i < 6; i++) 
		{
			if(mgoDiceArray[i].GetComponent<Dice>().InTile)
			{
				if((int)mgoDiceArray[i].GetComponent<Dice>().TileIndex.x == (gameObject.GetComponent<RollManager>().GetRollNo()-1))
				{
					mgoDiceArray[i].GetComponent<Dice>().InPair = false;
					listDices.Add(mgoDiceArray[i]);
				}
			}
		}

		Debug.Log (listDices.Count);

		listDices.Sort(delegate(GameObject x, GameObject y) 
		               {
			return x.GetComponent<Dice>().GetDiceNo().CompareTo(y.GetComponent<Dice>().GetDiceNo());
		});

		List<stPairValue> listPair = mgoTileManager.GetComponent<TileManager> ().CheckFarkleCondition (listDices);
		int iScore = 0;
		for (int i = 0; i < listPair.Count; i++) 
		{
			Debug.Log(listPair[i].iPairType +"  "+ listPair[i].iPairValue);

			if(listPair[i].iPairType == 8)
				iScore += 1500;

			if(listPair[i].iPairType == 7)
				iScore += 750;

			if(listPair[i].iPairType == 1)
				iScore += 100;

			if(listPair[i].iPairType == 2)
				iScore += 50;

			if(listPair[i].iPairType == 3 ||
			   listPair[i].iPairType == 4 ||
			   listPair[i].iPairType == 5 ||
			   listPair[i].iPairType == 6)
			{
				// Types 3 to 6 scale with the face: 1000 per face of 1, otherwise 100 per face
				// value, times type minus 2. For example, type 5 with face 4 gives 4*100*3 = 1200.
				if(listPair[i].iPairValue == 1)
					iScore += listPair[i].iPairValue * 1000 * ( listPair[i].iPairType - 2);
				else
					iScore += listPair[i].iPairValue * 100 * ( listPair[i].iPairType - 2);

			}
		}

		Debug.Log ("Score == >" + iScore);
		gameObject.GetComponent<ScoreHandler> ().SetCurrentRollScore (iScore);

		// The status is rewritten for each pair, so the last pair decides it, with bIsAllClear
		// carried over. Types 6 to 8 set it true; any other type sets it false if a selected die
		// has InPair false.
		bool bIsAllClear = true;
		if (listPair.Count > 0) 
		{
			for(int i=0;i<listPair.Count;i++)
			{
				if(listPair[i].iPairType == 8 ||
				   listPair[i].iPairType == 7 ||
				   listPair[i].iPairType == 6)
				{
					bIsAllClear = true;
				}
				else
				{
					for(int j=0;j<listDices.Count;j++)
					{
						if(listDices[j].GetComponent<Dice>().InPair == false ||
						    listDices[j].GetComponent<Dice>().InTile == false)
						{
							bIsAllClear = false;
						}
					}
				}
			
				if(bIsAllClear)
				{
					gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_ELIGIBLE;
				}
				else
				{
					gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_COMPLELTE;
				}
			}
		}
		else if (gameObject.GetComponent<RollManager> ().eRollStatus == RollStatus.eROLL_ELIGIBLE)
		{
			gameObject.GetComponent<RollManager> ().eRollStatus = RollStatus.eROLL_COMPLELTE;
		}

		// When all six dice are placed and the selection is eligible, a free roll starts with
		// fresh dice, and SetCollect then allows banking from eROLL_READY.
		if (miNoofDiceToRoll == 0 && gameObject.GetComponent<RollManager> ().eRollStatus == RollStatus.eROLL_ELIGIBLE) 
		{
			mbFreeRoll = true;
			LoadPopUp(_goFreeRoll);

			RollFromBegining ();
		}
	}

	public void DiceRollComplete()
	{
		// Each settling die calls this; the checks run only when the last die of the throw
		// reports.
		miNoofDiceRolled--;
		if(miNoofDiceRolled == 0)
		{
			gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_COMPLELTE;
			List<GameObject> listDices = new List<GameObject>();
			for (int i = 0; i < 6; i++) 
			{
				if(!mgoDiceArray[i].GetComponent<Dice>().InTile)
				{
					listDices.Add(mgoDiceArray[i]);
				}
			}

			listDices.Sort(delegate(GameObject x, GameObject y) 
			               {
				return x.GetComponent<Dice>().GetDiceNo().CompareTo(y.GetComponent<Dice>().GetDiceNo());
			});
			
			List<stPairValue> listPair = mgoTileManager.GetComponent<TileManager> ().CheckFarkleCondition (listDices);
			Debug.Log("stPair = "+listPair);
			// No scoring combination among the free dice is a farkle: the turn is stored with a
			// cleared score, the turn number advances, and play restarts with new dice.
			if( listPair.Count <=0 )
			{
				Debug.Log("Farkle");
                LoadPopUp(_goFarklePoUp);
                Invoke("ShowFullAd", 0.5f);
				gameObject.GetComponent<ScoreHandler>().OnFarkle();
				gameObject.GetComponent<ScoreHandler>().StoreScoreInArray();
				SetNextTurn();
				RollFromBegining();
			}
			for(int i=0;i<listPair.Count;i++)
			{
				Debug.Log(listPair[i].iPairType +"  "+ listPair[i].iPairValue);
			}

		}
	}
    void ShowFullAd()
    {
        UnityInteractor.Send(eInteractionType.eSHOW_FULL_SCREEN_AD, null, null, null);
    }
	void SetNextTurn()
	{
		gameObject.GetComponent<RollManager> ().SetTurnNo (gameObject.GetComponent<RollManager> ().GetTurnNo () + 1);
	}

	void OnDestroy()
	{
		// The roller and popup are root objects rather than children, so they are removed here.
		if (mgoRoller != null) 
		{
			Destroy (mgoRoller);
		}

		if (mgoPopUp != null) 
		{
			Destroy (mgoPopUp);
		}
	}
	#endregion MONOBEHAVIOUR
}
