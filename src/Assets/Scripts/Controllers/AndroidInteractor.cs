/*
 * Forwards requests through Unity's Android bridge to a static Java Send method, passing the
 * current Unity activity before the request arguments.
 */
using UnityEngine;

public class AndroidInteractor {

	public static AndroidJavaClass interactor = new AndroidJavaClass("com.bratelingames.unityandroid.Interactor");
	public static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	public static AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

	public static void Send(int iReqType, string strId, string strVal)
	{
		interactor.CallStatic("Send", AndroidInteractor.activity, iReqType, strId, strVal);
	}
}
