using UnityEngine;

public enum eInteractionType { eSHOW_TOAST=0, eRATE_MESSAGE_TO_USER, eRATE_NOW, 
	eSHOW_FULL_SCREEN_AD, eSHOW_BANNER_BOTTOM_AD, eREMOVE_ADS, eRESTORE_ADS, eMORE_GAME_BUTTON, ePROVIDER_MAIL,
	eSHOW_LEADERBOARD, eSHOW_ACHIEVEMENT, eSUBMIT_SCORE, eUNLOCK_ACHIEVEMENT,eSHOW_TOAST_GOOD }

public class AndroidInteractor {

	public static AndroidJavaClass interactor = new AndroidJavaClass("com.bratelingames.unityandroid.Interactor");
	public static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	public static AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

	public static void Send(int iReqType, string strId, string strVal)
	{
		interactor.CallStatic("Send", AndroidInteractor.activity, iReqType, strId, strVal);
	}
}
