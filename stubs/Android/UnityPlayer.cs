// Stand-in for the phone's Java class com.unity3d.player.UnityPlayer: the current activity, and
// messages from the phone back to a named object of the game.
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject();

		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			// This stub delivers the message at once, while on Android Unity delivers it later on
			// the main thread.
			GameObject.Find(objectName).SendMessage(methodName, message);
		}
	}
}
