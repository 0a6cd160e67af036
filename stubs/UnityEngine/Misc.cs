// Stand-in for the rest of the Unity engine that the game calls: Mathf, Random, Debug, PlayerPrefs (in
// memory), audio (no device: a sound prints its clip's name), Renderer, UI Text, coroutine waits and
// AndroidJavaClass, which reaches the C# classes of stubs/Android/ by their Java names.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }

		/// <summary>
		/// For a negative t the remainder stays negative, so PingPong(-1, 30) gives -1 here,
		/// whereas Unity wraps t first and returns 1.
		/// </summary>
		public static float PingPong(float t, float length)
		{
			t %= 2 * length;
			return length - Math.Abs(t - length);
		}
	}

	public static class Random
	{
		static System.Random sRandom = new System.Random();

		public static void InitState(int seed) { sRandom = new System.Random(seed); }
		public static int Range(int min, int max) { return min < max ? sRandom.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// This draws nothing, whereas Unity shows the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> sPrefs = new Dictionary<string, object>();

		public static int GetInt(string key) { object v; return sPrefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return sPrefs.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static void SetInt(string key, int value) { sPrefs[key] = value; }
		public static void SetFloat(string key, float value) { sPrefs[key] = value; }
		public static void DeleteAll() { sPrefs.Clear(); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		[SerializeField] AudioClip mClip;
		[SerializeField] float mfVolume = 1;

		public bool isPlaying { get; private set; }

		// a new clip stops the one playing
		public AudioClip clip
		{
			get { return mClip; }
			set { if (value != mClip) isPlaying = false; mClip = value; }
		}

		public float volume
		{
			get { return mfVolume; }
			set { mfVolume = Math.Clamp(value, 0, 1); }
		}

		public void Play() { isPlaying = true; Sound(mClip); }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Sound(clip); }
		static void Sound(AudioClip c) { Console.WriteLine("Sound: " + (c == null ? "-" : c.name)); }
	}

	public class Material
	{
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class WaitForSeconds
	{
		internal float mfSeconds;
		public WaitForSeconds(float seconds) { mfSeconds = seconds; }
	}

	public class AndroidJavaObject { }

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type mType;

		public AndroidJavaClass(string className) { mType = typeof(AndroidJavaClass).Assembly.GetType(className, true); }
		public void CallStatic(string methodName, params object[] args) { mType.GetMethod(methodName).Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null); }
		public T GetStatic<T>(string fieldName) { return (T)mType.GetField(fieldName).GetValue(null); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}
