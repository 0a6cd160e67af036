/*
 * Plays music and sound effects through the AudioSource on its own object, reached through a
 * static instance that Start sets, so Instance is null until Start has run. Each method acts only
 * when the Sound preference equals 1, and with sound off PlayBackGroundSound stops the music.
 * Update fades the volume in after start-up.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour {

	public AudioClip _AudMenuBGsound;
	public AudioClip _AudGameTune;
	public AudioClip _AudClick;
	public AudioClip _AudPopUp;
	public AudioClip _AudShake;
	public AudioClip _AudDiceSelect;
	[SerializeField]
	public AudioClip[] _AudRoll;
	public static SoundHandler mInstance;

	// Use this for initialization
	bool mbSoundAdd;
	void Start () {
		mInstance = this;
		mbSoundAdd = true;
	}

	public static SoundHandler Instance
	{
		get
		{
			return mInstance;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if(mbSoundAdd)
		{
			// Adds 0.008 per frame until the volume reaches 1.0; starting from 0 that takes 125
			// frames, and then the fade stops.
			gameObject.GetComponent<AudioSource>().volume += 0.008f;
			if(gameObject.GetComponent<AudioSource>().volume >= 1.0f)
			{
				mbSoundAdd = false;
			}
		}
	}

	public void PauseBackGroundSound()
	{
		gameObject.GetComponent<AudioSource>().Pause();
	}

	public void PlayBackGroundSound(int iTuneNo)
	{
		if(PlayerPrefs.GetInt("Sound") ==1 )
		{
			// Only 1 and 2 change the clip, and any other number keeps the current one; Play is
			// skipped while the source is already playing.
			if(iTuneNo == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = _AudMenuBGsound;
			}

			if(iTuneNo == 2)
			{
				gameObject.GetComponent<AudioSource>().clip = _AudGameTune;
			}

			if(!gameObject.GetComponent<AudioSource>().isPlaying)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			gameObject.GetComponent<AudioSource>().Stop();
		}
	}

	public void PlayClickSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(_AudClick);
		}
	}

	public void PlayDiceSelectSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(_AudDiceSelect);
		}
	}


	public void PlayRollSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			// The integer Random.Range leaves out its upper bound, so any index from 0 to Length-1
			// can be picked.
			gameObject.GetComponent<AudioSource>().PlayOneShot(_AudRoll[Random.Range(0,_AudRoll.Length)]);
		}
	}

	public void PlayPopUpSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(_AudPopUp);
		}
	}

	public void PlayShakeSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(_AudShake);
		}
	}
}
