/*
 * Sets a 60 fps target and replaces the gameplay instance on each LoadGameplay; the old instance
 * is destroyed at frame end.
 */
using UnityEngine;

public class GameHandler : MonoBehaviour 
{
	public GameObject _goGameplayHandler;
	private GameObject mgoGameplayHandler;

	void Start () 
	{
		Application.targetFrameRate = 60;

	}

	public void LoadGameplay()
	{
		UnloadGameplay ();
		mgoGameplayHandler = (GameObject)GameObject.Instantiate (_goGameplayHandler);
	}

	public void UnloadGameplay()
	{
		if(mgoGameplayHandler != null)
		{
			Destroy(mgoGameplayHandler);
		}
	}
}
