/*
 * Holds the roll status, roll number and turn number that DiceManager and ScoreHandler read on the
 * same object; CreateDice resets the roll number to 0.
 */
using UnityEngine;


public enum RollStatus
{
	eROLL_READY,
	eROLL_ROLLING,
	eROLL_NEXTREADY,
	eROLL_COMPLELTE,
	eROLL_ELIGIBLE,
}

public class RollManager : MonoBehaviour 
{
	public RollStatus meRollStatus;
	public int miRollNo;
	public int miTurnNo;
	void Start () 
	{
		miRollNo = 0;
		miTurnNo = 0;
	}

	public void SetRollNo(int iNo)
	{
		miRollNo = iNo;
	}

	public int GetRollNo()
	{
		return miRollNo;
	}

	public void SetTurnNo(int iNo)
	{
		miTurnNo = iNo;
		Debug.Log ("Turn No = "+miTurnNo);
	}

	public int GetTurnNo()
	{
		return miTurnNo;
	}

	public RollStatus eRollStatus
	{
		get
		{	
			return meRollStatus;
		}
		
		set
		{
			meRollStatus = value;
		}
	}
}
