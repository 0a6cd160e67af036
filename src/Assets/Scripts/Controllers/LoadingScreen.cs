/*
 * Writes default player preferences on first launch and plays the main camera's audio when Sound
 * is 1. After one second it starts loading GameScene asynchronously and passes the load progress
 * to a ProgressBar each frame.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public GameObject _goLoadingProgress;

	float fAlpha;
	AsyncOperation async;
	int iFirstRateCount = 4;

	void Start () {
		Application.targetFrameRate=60;
		// FirstTime is set to 1 inside this block, so the defaults are written only until a run
		// has saved it.
		if(PlayerPrefs.GetInt("FirstTime")!=1)
		{
			PlayerPrefs.SetInt("DailyBonus",1);
			PlayerPrefs.SetInt("FirstTime",1);
			PlayerPrefs.SetInt ("ChipsCount", 2000 );
			PlayerPrefs.SetInt ("GameMode", 1 );
			PlayerPrefs.SetInt ("BetChips", 1000 );
			PlayerPrefs.SetInt ("BetScore", 5000 );
			PlayerPrefs.SetFloat ("Multiplier",1.5f );
			PlayerPrefs.SetInt ("Sound",1 );
			PlayerPrefs.SetInt ("RateCount", iFirstRateCount);

		}
		if(PlayerPrefs.GetInt("Sound")== 1)
		{
			Camera.main.GetComponent<AudioSource> ().Play ();
		}
		Invoke ("LoadGame", 1f);
	}
	void LoadGame()
	{
		async = Application.LoadLevelAsync ("GameScene");
	}
	void Update() 
	{
		// async stays null during the one-second delay, so no progress is sent before loading
		// starts.
		if (async != null) {
			fAlpha = async.progress;
			_goLoadingProgress.GetComponent<ProgressBar> ()._fProgressValue = fAlpha;
		}

	}

}
