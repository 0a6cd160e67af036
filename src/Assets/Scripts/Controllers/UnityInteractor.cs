/*
 * A persistent singleton that forwards requests to AndroidInteractor. It drops ad and toast
 * requests once RemoveAds is 1 and spaces full-screen ads at least _fTimeGapForEachAd seconds
 * apart.
 */
using UnityEngine;


public class UnityInteractor : MonoBehaviour {

	public delegate void CallBackDel(string strVal);
	public float _fTimeGapForEachAd;

	private float fTime;
	private static UnityInteractor mUnityInteractor;
	public CallBackDel callBack;

	bool mbShowAd=true;

	void Awake()
	{
		DontDestroyOnLoad (this.gameObject);
		mUnityInteractor = this;
	}

	public static void Send(eInteractionType reqType, string strId=null, string strValue=null, CallBackDel callBackFunc=null)
	{
		// Set before any early return, so a request that is dropped still replaces the callback.
		mUnityInteractor.callBack = callBackFunc;
		if (reqType == eInteractionType.eSHOW_FULL_SCREEN_AD || reqType == eInteractionType.eSHOW_BANNER_BOTTOM_AD || reqType == eInteractionType.eSHOW_BANNER_TOP_AD || reqType==eInteractionType.eSHOW_TOAST ) {
			if(PlayerPrefs.GetInt("RemoveAds")==1)
			{
				return;
			}
			if(reqType == eInteractionType.eSHOW_FULL_SCREEN_AD)
			{
				if(mUnityInteractor.mbShowAd==false)
				{
					return;
				}
				mUnityInteractor.mbShowAd = false;
			}
		}
			AndroidInteractor.Send ((int)reqType, strId, strValue);
	}




	// Update is called once per frame
	void Update () {
		// The timer runs only after a full-screen ad is sent. Reaching the gap resets it and
		// allows sending again.
		if (mbShowAd == false) {
			fTime+=Time.deltaTime;
		}
		if(fTime>=_fTimeGapForEachAd)
		{
			mbShowAd=true;
			fTime=0;
		}
	}
	public void CallBackReceiver(string strVal)
	{
		callBack(strVal);

	}

}
