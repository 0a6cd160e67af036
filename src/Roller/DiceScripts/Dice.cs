/*
 * Drives one die. It waits at the roller, is thrown with random velocity and spin, and once
 * physics stops it, finds its face by casting rays in six local directions for an object named
 * "Top". It reports the face to the parent DiceManager through DiceRollComplete, and throws itself
 * again if no ray finds "Top". The selection fields are stored here but set by other code.
 */
using UnityEngine;

public class Dice : MonoBehaviour 
{
	public Vector3 mvInitialPos;
	public Vector3 mvSetteledPos;
	public Vector3 mvSetteldRotation;
	public bool mbMoving;
	public bool mbInTile;
	public bool mbInPair;
	public int miDiceNo;
	public int miTileArrNo;
	public Vector2 mvTileIndex;

	private GameObject mgoRoller;

	#region MONOBEHAVIOUR
	/// <summary>
	/// A face of -5 and a tile index of (-1,-1) mean the die is not yet rolled or placed.
	/// </summary>
	void Start () 
	{
		mbInPair = false;
		miDiceNo = -5;
		miTileArrNo = -1;
		mbInTile = false;
		mbMoving = true;
		GetComponent<Rigidbody> ().isKinematic = true;
		mvTileIndex = new Vector2(-1,-1);
		// SetInitialPos finds the roller by its instance name "Roller(Clone)", which
		// DiceManager.Start creates just after the dice.
		Invoke ("SetInitialPos", 0.1f);
	}

	void SetInitialPos()
	{
		mgoRoller = GameObject.Find ("Roller(Clone)");
		mvInitialPos = mgoRoller.transform.position;
		gameObject.transform.position = mvInitialPos;
	}



	public bool InTile
	{
		get { return mbInTile; }
		set { mbInTile = value; }
	}

	public bool InPair
	{
		get { return mbInPair; }
		set { mbInPair = value; }
	}

	public Vector2 TileIndex
	{
		get { return mvTileIndex; }
		set { mvTileIndex = value; }
	}

	public int TileArrNo
	{
		get { return miTileArrNo; }
		set { miTileArrNo = value; }
	}

	public void ResetPos()
	{
		GetComponent<Rigidbody> ().isKinematic = true;
		gameObject.transform.position = mvInitialPos;
	}

	public void ResetToSettledPos()
	{
		mbInPair = false;
		transform.GetComponent<Rigidbody> ().isKinematic = true;
		transform.position = mvSetteledPos;
		transform.eulerAngles = mvSetteldRotation;
	}

	public void RollDice()
	{	mbInPair = false;
		mbMoving = true;
		ResetPos ();
		GetComponent<Rigidbody> ().isKinematic = false;
		// Launch ranges are x -8..-7, y 10..12 and z 1..2.5; the integer Range overload gives spin
		// components from 0 to 99.
		GetComponent<Rigidbody> ().velocity = new Vector3 (Random.Range (-8.0f, -7.0f), Random.Range (10.0f, 12.0f), Random.Range (1.0f, 2.5f));
		GetComponent<Rigidbody> ().angularVelocity = new Vector3 (Random.Range (0, 100), Random.Range (0, 100), Random.Range (0, 100));
	}

	void Update () 
	{
		if(mbMoving)
		{
			// Settling needs velocity of exactly zero while physics is active, so this runs each
			// frame until the body stops. The name then carries the face, e.g. "Dice4(Clone)".
			if(GetComponent<Rigidbody>().velocity == Vector3.zero && !GetComponent<Rigidbody>().isKinematic)
			{
				mbMoving = false;
				SetAbsoluteRotation ();
				gameObject.name = "Dice"+miDiceNo+"(Clone)";
			}
		}
	}

	void SetAbsoluteRotation()
	{
		// The rest pose is saved before the angles change, so ResetToSettledPos restores it.
		mvSetteledPos = transform.position;
		mvSetteldRotation = transform.eulerAngles;
		Vector3 vEuler = transform.eulerAngles;
		vEuler.x = Mathf.Abs (vEuler.x);
		vEuler.y = Mathf.Abs (vEuler.y);
		vEuler.z = Mathf.Abs (vEuler.z);
		transform.eulerAngles = vEuler;

		// Directions are tried in a fixed order, and the first ray that hits "Top" decides the
		// face: forward 2, back 4, right 3, left 1, down 5, up 6.
		Vector3 vDirection = transform.TransformDirection (Vector3.forward);
		if (SetRayCast (vDirection))
		{
			miDiceNo = 2;
			transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
			return;
		}

		vDirection = transform.TransformDirection (-Vector3.forward);
		if (SetRayCast (vDirection))
		{
			miDiceNo = 4;
			transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
			return;
		}

		vDirection = transform.TransformDirection (Vector3.right);
		if (SetRayCast (vDirection))
		{
			miDiceNo = 3;
			transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
			return;
		}

		vDirection = transform.TransformDirection (-Vector3.right);
		if (SetRayCast (vDirection))
		{
			miDiceNo = 1;
			transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
			return;
		}
		
		vDirection = transform.TransformDirection (-Vector3.up);
		if (SetRayCast (vDirection))
		{
			miDiceNo = 5;
			transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
			return;
		}
		
		vDirection = transform.TransformDirection (Vector3.up);
		if (SetRayCast (vDirection))
		{
			miDiceNo = 6; 
			transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
			return;
		}
		// No ray hit "Top", so the die is thrown again; mbMoving stays true, so Update waits for
		// it to settle again.
		RollDice ();
	}

	bool SetRayCast(Vector3 dir)
	{
		RaycastHit hit;
		// Only a hit within 10 units on an object named "Top" counts, and that hit also freezes
		// the die by making it kinematic.
		if(Physics.Raycast(transform.position,dir,out hit,10.0f))
		{
			Debug.DrawLine(transform.position,hit.point);
			if (hit.transform.name == "Top") 
			{
				gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
				return true;
			}
		}
		return false;
	}
	#endregion MONOBEHAVIOUR
	public int GetDiceNo()
	{
		return miDiceNo;
	}
}
