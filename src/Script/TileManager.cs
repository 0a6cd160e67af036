/*
 * Builds a triangular board of 21 tiles and parks dice on them. SetDiceToTile puts a dice on a
 * free tile in the row of the current roll, and RemoveDiceFromTile frees a dice's tile. Both then
 * re-pack that roll's row in ascending face order. CheckFarkleCondition, on its own, sorts a list
 * of dice into scoring combinations. SetDiceManager must be called before any of the dice methods,
 * because they read RollManager through that reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileManager : MonoBehaviour {

	public GameObject _goTile;
	/// <summary>
	/// Holds exactly the 6+5+4+3+2+1 tiles that CreateTile makes, in the order they are created.
	/// </summary>
	public GameObject[] mgoArrTile = new GameObject[21];
	Vector3 mvInitialTilePos;
	GameObject mgoDiceManager;
	// Use this for initialization
	void Start () {
		mvInitialTilePos = _goTile.transform.position;
		CreateTile ();
	}

	public void SetDiceManager(GameObject goDiceManager)
	{
		mgoDiceManager = goDiceManager;
	}

	public void ResetTiles()
	{
		// Destroy takes effect at the end of the frame, so the old children still exist while
		// CreateTile overwrites mgoArrTile with new tiles.
		foreach(Transform loopTransform in transform) 
		{
			Destroy(loopTransform.gameObject);
		}
		CreateTile();
	}

	public void CreateTile()
	{
		Vector3 vTilePos = mvInitialTilePos;
		int iArridx = 0;
		// Row i runs j from i to 5, which gives 6-i tiles indexed (i, j-i). The array slots are
		// 0-5 for row 0, 6-10 for row 1, 11-14 for row 2, 15-17 for row 3, 18-19 for row 4 and 20
		// for row 5. Tiles are one unit apart in x, and each row is one unit further along y.
		for (int i = 0; i < 6; ++i)
		{
			for (int j = i; j < 6; ++j)
			{
				GameObject goTile =(GameObject) Instantiate(_goTile);
				goTile.transform.position = vTilePos;
				goTile.GetComponent<Tile>().TileIndex = new Vector2(i, j-i);
				goTile.GetComponent<Tile>().TileArrNo = iArridx;
				goTile.transform.parent = transform;
				mgoArrTile[iArridx] = goTile;
				vTilePos.x ++;
				iArridx++;
			}
			vTilePos.x = mvInitialTilePos.x;
			vTilePos.y ++;
		}
	}

	public void SetDiceToTile(GameObject goDice)
	{
		// The roll number minus one picks the row, so roll 1 uses row 0 with six tiles. If the row
		// has no free tile, or the roll is outside 1..6, no tile matches and the dice is left as
		// it was.
		int iRollNo = mgoDiceManager.GetComponent<RollManager> ().GetRollNo () - 1;		
		for(int i = 0; i < mgoArrTile.Length; ++i)
		{
			Tile tile = mgoArrTile[i].GetComponent<Tile>();
			if(tile.TileIndex.x == iRollNo && tile.TileValue == -1 )
			{
				goDice.GetComponent<Rigidbody>().isKinematic = true;
				Vector3 vDicePos  = tile.gameObject.transform.position;
				vDicePos.z -= 2.0f;
				goDice.transform.position = vDicePos;
				tile.TileValue = goDice.GetComponent<Dice>().GetDiceNo();
				tile.DiceInTile = goDice;

				switch(tile.TileValue)
				{
				case 1:
					goDice.transform.eulerAngles = new Vector3(0.0f,90.0f,180.0f);
					break;
				case 2:
					goDice.transform.eulerAngles = new Vector3(0.0f,180.0f,180.0f);
					break;
				case 3:
					goDice.transform.eulerAngles = new Vector3(90.0f,90.0f,0.0f);
					break;
				case 4:
					goDice.transform.eulerAngles = new Vector3(0.0f,0.0f,270.0f);
					break;
				case 5:
					goDice.transform.eulerAngles = new Vector3(90.0f,0.0f,0.0f);
					break;
				case 6:
					goDice.transform.eulerAngles = new Vector3(0.0f,270.0f,90.0f);
					break;
				}

				goDice.GetComponent<Dice>().TileIndex = tile.TileIndex;
				goDice.GetComponent<Dice>().TileArrNo = i;
				// The re-pack can move this dice to another tile, which overwrites the TileArrNo
				// and TileIndex just set.
				SetDiceInTilesByCondition();
				return;
			}

		}
	}

	public void RemoveDiceFromTile(GameObject goDice)
	{
		for(int i =0; i < mgoArrTile.Length; ++i)
		{
			Tile tile = mgoArrTile[i].GetComponent<Tile>();

			// The tile is matched by the dice's (row, column) index; a dice at (-1,-1) matches no
			// tile, and nothing changes.
			if(tile.TileIndex.x == goDice.GetComponent<Dice>().TileIndex.x)
			{
				if(tile.TileIndex.y == goDice.GetComponent<Dice>().TileIndex.y)
				{
					tile.TileValue = -1;
					tile.DiceInTile = null;
					goDice.GetComponent<Dice>().TileIndex = new Vector2(-1.0f,-1.0f);
					goDice.GetComponent<Dice>().TileArrNo = -1;
					// The re-pack runs on the current roll's row, which need not be the row the
					// dice left.
					SetDiceInTilesByCondition();
					return;
				}
			}
		}
	}

	public void SetDiceInTilesByCondition()
	{
		List<GameObject> lsTileCheckList = new List<GameObject>();
		List<GameObject> lsDiceInTileCheckList = new List<GameObject>();
		int iRollNo = mgoDiceManager.GetComponent<RollManager> ().GetRollNo () - 1;	
		for (int i = 0; i < mgoArrTile.Length; ++i) 
		{
			Tile tile = mgoArrTile[i].GetComponent<Tile>();
			if(tile.TileIndex.x == iRollNo)
			{
				lsTileCheckList.Add(tile.gameObject);
				if(tile.TileValue != -1)
				{
					lsDiceInTileCheckList.Add(tile.DiceInTile);
				}
			}
		}

		lsDiceInTileCheckList.Sort(delegate(GameObject x, GameObject y) {
			return x.GetComponent<Dice>().GetDiceNo().CompareTo(y.GetComponent<Dice>().GetDiceNo());
		});

		// Only the values are cleared here; DiceInTile keeps its old dice until another dice is
		// placed on that tile.
		for(int i = 0; i < lsTileCheckList.Count; ++i)
		{
			lsTileCheckList[i].GetComponent<Tile>().miTileValue = -1; 
		}

		// Tiles are listed in column order and all were just cleared, so dice i lands in column
		// i-1. For example, a 5 in column 0 and a 2 in column 3 become a 2 in column 0 and a 5 in
		// column 1.
		for(int i = 1; i <= lsDiceInTileCheckList.Count; ++i)
		{
			bool bPlaced = false;
			GameObject goDice =  lsDiceInTileCheckList[i-1];
			for(int j = i; j <= lsTileCheckList.Count && !bPlaced; ++j)
			{
				GameObject goTile = lsTileCheckList[j-1];
				Tile tile = goTile.GetComponent<Tile>();

				if(tile.TileValue == -1)
				{					
					Vector3 vDicePos  = tile.gameObject.transform.position;
					vDicePos.z -= 2.0f;
					goDice.transform.position = vDicePos;
					goDice.GetComponent<Dice>().TileArrNo = tile.TileArrNo;
					goDice.GetComponent<Dice>().TileIndex = tile.mvTileIndex;
					tile.DiceInTile = goDice;
					tile.TileValue = goDice.GetComponent<Dice>().GetDiceNo();
					bPlaced = true;
				}
			}
		}
	}

	/// <summary>
	/// Returns one stPairValue for each scoring combination, or an empty list if none matched. With
	/// six dice, a straight (type 8) or three pairs (type 7) comes back as the only entry, and so
	/// does six of a kind (type 6). Otherwise each distinct five, four or three of a kind is listed
	/// once (types 5, 4 and 3), then each leftover single 1 (type 1) or 5 (type 2).
	/// </summary>
	public List<stPairValue> CheckFarkleCondition(List<GameObject> lsDiceList)
	{
		List<stPairValue> stPairList = new List<stPairValue> ();
		int iPairType = -1;

		if (lsDiceList.Count == 6) 
		{
			for(int j = 0; j < lsDiceList.Count; ++j)
			{
				Dice DiceProperties = lsDiceList[j].GetComponent<Dice>();
				int iDiceVal = DiceProperties.GetDiceNo();

				// The straight is found only when the list is already ordered 1..6; 2,1,3,4,5,6
				// fails at the first dice.
				if(iDiceVal != (j+1))
				{
					iPairType = -1;
					break;
				}

				iPairType = 8;
			}

			if(iPairType == 8)
			{
				stPairValue stPair;
				stPair.iPairType = 8;
				stPair.iPairValue = 0;
				stPair.iProcessedDiceNo = -1;
				stPairList.Add(stPair);
				return stPairList;
			}

			int iDiceNo = -1;
			// Three pairs need positions 0, 2 and 4 to differ and each to equal the dice after it,
			// as in 2,2,4,4,6,6; 1,1,1,1,3,3 fails here.
			if(lsDiceList[0].GetComponent<Dice>().GetDiceNo() !=  lsDiceList[2].GetComponent<Dice>().GetDiceNo() && 
			   lsDiceList[0].GetComponent<Dice>().GetDiceNo() !=  lsDiceList[4].GetComponent<Dice>().GetDiceNo() &&
			   lsDiceList[2].GetComponent<Dice>().GetDiceNo() !=  lsDiceList[4].GetComponent<Dice>().GetDiceNo()  )
			{
				for(int j = 1; j <= lsDiceList.Count; ++j)
				{
					Dice DiceProperties = lsDiceList[j-1].GetComponent<Dice>();
					int iDiceVal = DiceProperties.GetDiceNo();

					if((j%2) == 1)
					{
						iDiceNo = iDiceVal;
					}
					else
					{
						if(iDiceNo != iDiceVal)
						{
							iPairType = -1;
							break;
						}

						iPairType = 7;
					}
				}
			}

			if(iPairType == 7)
			{
				stPairValue stPair;
				stPair.iPairType = 7;
				stPair.iPairValue = 0;
				stPair.iProcessedDiceNo = -1;
				stPairList.Add(stPair);
				return stPairList;
			}
		}

		for(int i = 0; i < lsDiceList.Count; ++i)
		{
			// Counts the dice sharing this face, itself included, so every member of a set gets
			// the same count.
			int iNoofKinds = 1;
			Dice DiceProperties = lsDiceList[i].GetComponent<Dice>();
			int iDiceVal = DiceProperties.GetDiceNo();
			for(int j = 0; j < lsDiceList.Count; ++j)
			{
				if( i != j)
				{
					Dice TestDice = lsDiceList[j].GetComponent<Dice>();
					int iTestVal = TestDice.GetDiceNo();
					if(iDiceVal == iTestVal)
					{
						iNoofKinds = iNoofKinds + 1;
					}
				}
			}

			if(iNoofKinds == 6)
			{
				iPairType = 6;
				stPairValue stPair;
				stPair.iPairType = iPairType;
				stPair.iPairValue = iDiceVal;
				stPair.iProcessedDiceNo = i;
				stPairList.Add(stPair);
				return stPairList;
			}
			else if(iNoofKinds == 5)
			{
				Debug.Log("iNoofKinds 5");
				iPairType = 5;
				stPairValue stPair;
				stPair.iPairType = iPairType;
				stPair.iPairValue = iDiceVal;
				stPair.iProcessedDiceNo = i;
				// Each member of the set flags itself InPair, but duplicates are dropped, so
				// iProcessedDiceNo is the first member found.
				DiceProperties.InPair = true;

				if(stPairList.Count > 0)
				{
					bool bexist = false;
					for(int loop = 0; loop < stPairList.Count; ++loop)
					{
						if(stPairList[loop].iPairType == stPair.iPairType)
						{
							if(stPairList[loop].iPairValue == stPair.iPairValue)
							{
								bexist = true;
							}
						}
					}

					if( !bexist)
					{
						stPairList.Add(stPair);
					}
				}
				else
				{
					stPairList.Add(stPair);
				}
			}
			else if(iNoofKinds == 4)
			{
				Debug.Log("iNoofKinds 4");
				iPairType = 4;
				stPairValue stPair;
				stPair.iPairType = iPairType;
				stPair.iPairValue = iDiceVal;
				stPair.iProcessedDiceNo = i;
				DiceProperties.InPair = true;

				if(stPairList.Count > 0)
				{
					bool bexist = false;
					for(int loop = 0; loop < stPairList.Count; ++loop)
					{
						if(stPairList[loop].iPairType == stPair.iPairType)
						{
							if(stPairList[loop].iPairValue == stPair.iPairValue)
							{
								bexist = true;
							}
						}
					}

					if( !bexist)
					{
						stPairList.Add(stPair);
					}
				}
				else
				{
					stPairList.Add(stPair);
				}
			}
			else if(iNoofKinds == 3) 
			{
				iPairType = 3;
				Debug.Log("iNoofKinds 3");
				stPairValue stPair;
				stPair.iPairType = iPairType;
				stPair.iPairValue = iDiceVal;
				stPair.iProcessedDiceNo = i;
				DiceProperties.InPair = true;

				if(stPairList.Count > 0)
				{
					bool bexist = false;
					for(int loop = 0; loop < stPairList.Count; ++loop)
					{
						if(stPairList[loop].iPairType == stPair.iPairType)
						{
							if(stPairList[loop].iPairValue == stPair.iPairValue)
							{
								bexist = true;
							}
						}
					}

					if( !bexist)
					{
						stPairList.Add(stPair);
					}
				}
				else
				{
					stPairList.Add(stPair);
				}
			}
		}
		
		for(int loop = 0; loop < lsDiceList.Count; ++loop)
		{
			Dice DiceProperties = lsDiceList[loop].GetComponent<Dice>();
			int iDiceVal = DiceProperties.GetDiceNo();

			// Dice that belong to a set, including any still flagged InPair from before this call,
			// are not scored as singles.
			if(DiceProperties.InPair)
				continue;

			// For example, 1,1,1,5,2,3 gives a type-3 entry for the 1s (processed dice 0) and a
			// type-2 entry for the 5 at index 3.
			if(iDiceVal == 1)
			{
				Debug.Log("One 1");
				iPairType = 1;
				stPairValue stPair;
				stPair.iPairType = iPairType;
				stPair.iPairValue = iDiceVal;
				stPair.iProcessedDiceNo = loop;
				DiceProperties.InPair = true;
				stPairList.Add(stPair);
			}
			else if(iDiceVal == 5)
			{
				Debug.Log("One 5");
				iPairType = 2;
				stPairValue stPair;
				stPair.iPairType = iPairType;
				stPair.iPairValue = iDiceVal;
				stPair.iProcessedDiceNo = loop;
				DiceProperties.InPair = true;
				stPairList.Add(stPair);
			}
		}

		Debug.Log("stPairList Count = "+ stPairList.Count);

		return stPairList;
	}
}
