// Stand-in for the phone's Java side of the game, com.bratelingames.unityandroid.Interactor: the ad,
// billing and leaderboard services are not rebuilt. Each request is printed by name. Billing answers
// unpaid (only a test may set Paid); a video ad is shown and watched; other requests get no answer.
using System;
using com.unity3d.player;
using UnityEngine;

namespace com.bratelingames.unityandroid
{
	public static class Interactor
	{
		public static bool Paid;

		public static void Send(AndroidJavaObject activity, int reqType, string id, string value)
		{
			string strType = Enum.GetName(Type.GetType("eInteractionType, Assembly-CSharp"), reqType);
			Console.WriteLine("Android: " + strType + " " + id + " " + value);
			string strPaid = Paid ? "TRUE" : "FALSE";
			if (strType == "eIN_APP_PURCHASE") Answer("InApp," + (int.Parse(id) - 1) + "," + strPaid);
			else if (strType == "eIN_APP_RESTORE") Answer("Restored,0," + strPaid);
			else if (strType == "eSHOW_VIDEO_AD") Answer("VideoAd,0,TRUE");
		}

		static void Answer(string message) { UnityPlayer.UnitySendMessage("UnityInteractor", "CallBackReceiver", message); }
	}
}
