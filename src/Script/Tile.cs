/*
 * Holds one board slot: its (row, column) index, its slot in the manager's array and the dice on
 * it. A TileValue of -1, which Start sets, marks the slot as empty.
 */
using UnityEngine;

public class Tile : MonoBehaviour {

	GameObject mgoDice;
	public Vector2 mvTileIndex;
	public int miTileValue;
	public int miTileArrNo = -1;

	// Use this for initialization
	void Start () {
		miTileValue = -1;
	}

	public Vector2 TileIndex
	{
		get
		{
			return mvTileIndex;
		}
		set
		{
			mvTileIndex = value;
		}
	}

	public int TileValue
	{
		get
		{
			return miTileValue;
		}
		set
		{
			miTileValue = value;
		}
	}

	public int TileArrNo
	{
		get
		{
			return miTileArrNo;
		}
		set
		{
			miTileArrNo = value;
		}
	}

	public GameObject DiceInTile
	{
		get
		{
			return mgoDice;
		}
		set
		{
			mgoDice = value;
		}
	}
}
