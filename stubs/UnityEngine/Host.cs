// Stand-in for the Unity player that hosts the game's scripts: the frame loop, scene loading,
// Instantiate and Destroy, timers, input, Application, Time and Screen. The host program drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Timed
		{
			public MonoBehaviour mBehaviour;
			public string mstrMethod;
			public IEnumerator mRoutine;
			public GameObject mObject;
			public float mfDue;
		}

		internal const BindingFlags kFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<Component> sComponents = new List<Component>();
		internal static readonly List<Timed> sTimed = new List<Timed>();
		static readonly List<Timed> sDestroys = new List<Timed>();
		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		internal static bool sbBuilding;
		internal static AsyncOperation sLoading;

		public static bool quit { get; internal set; }

		public static void AddScene(string name, Action builder) { sScenes[name] = builder; }

		// starts afresh: every object goes, kept ones too, then the scene loads
		public static void Boot(string scene)
		{
			foreach (GameObject go in sObjects.ToArray()) DestroyNow(go);
			sTimed.Clear();
			sDestroys.Clear();
			sLoading = null;
			quit = false;
			Time.time = 0;
			Input.Clear();
			LoadScene(scene);
		}

		static void LoadScene(string name)
		{
			foreach (GameObject go in sObjects.ToArray())
				if (go.transform.parent is null && !go.mbKept) DestroyNow(go);
			int iFirst = sComponents.Count;
			sbBuilding = true;
			sScenes[name]();
			sbBuilding = false;
			foreach (Component c in sComponents.GetRange(iFirst, sComponents.Count - iFirst)) Awake(c);
		}

		public static void Click(Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Input.sbMouse = true;
		}

		public static void PressEscape() { Input.sbEscape = true; }

		public static void Frame()
		{
			RunStarts();
			Time.time += Time.deltaTime;
			foreach (Timed t in sTimed.ToArray())
			{
				if (t.mfDue > Time.time) continue;
				sTimed.Remove(t);
				if (t.mBehaviour.mbDestroyed) continue;
				if (t.mRoutine != null) Resume(t);
				else Call(t.mBehaviour, t.mstrMethod);
			}
			Physics.Step();
			Each("Update");
			Each("LateUpdate");
			for (Timed d; (d = sDestroys.Find(x => x.mfDue <= Time.time)) != null; )
			{
				sDestroys.Remove(d);
				DestroyNow(d.mObject);
			}
			if (sLoading != null && ++sLoading.miFrames >= 2)
			{
				AsyncOperation op = sLoading;
				sLoading = null;
				LoadScene(op.mstrScene);
				op.progress = 1;
			}
			Input.Clear();
		}

		static void RunStarts()
		{
			for (bool bAny = true; bAny; )
			{
				bAny = false;
				foreach (Component c in sComponents.ToArray())
				{
					if (!c.mbAwoken || c.mbStarted || c.mbDestroyed || !c.gameObject.activeInHierarchy) continue;
					c.mbStarted = bAny = true;
					Call(c, "Start");
				}
			}
		}

		static void Each(string method)
		{
			foreach (Component c in sComponents.ToArray())
				if (c.mbStarted && !c.mbDestroyed && c.gameObject.activeInHierarchy) Call(c, method);
		}

		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		static void Call(Component c, string method)
		{
			string key = c.GetType().FullName + "." + method;
			MethodInfo m;
			if (!sMethods.TryGetValue(key, out m)) sMethods[key] = m = c.GetType().GetMethod(method, kFlags, null, Type.EmptyTypes, null);
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Awake(Component c)
		{
			if (c.mbAwoken || !c.gameObject.activeInHierarchy) return;
			c.mbAwoken = true;
			Call(c, "Awake");
		}

		internal static void Resume(Timed t)
		{
			if (t.mBehaviour.mbDestroyed || !t.mRoutine.MoveNext()) return;
			WaitForSeconds wait = t.mRoutine.Current as WaitForSeconds;
			t.mfDue = Time.time + (wait == null ? 0 : wait.mfSeconds);
			sTimed.Add(t);
		}

		internal static void Destroy(GameObject go, float t) { sDestroys.Add(new Timed { mObject = go, mfDue = Time.time + t }); }

		static void DestroyNow(GameObject go)
		{
			if (go.mbDestroyed) return;
			foreach (Transform child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.mComponents)
				if (c.mbAwoken) Call(c, "OnDestroy");
			go.mbDestroyed = true;
			foreach (Component c in go.mComponents)
			{
				c.mbDestroyed = true;
				sComponents.Remove(c);
			}
			go.transform.parent = null;
			sObjects.Remove(go);
		}

		// clones the hierarchy; references inside it point to the clones, arrays and lists are new
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> made = new List<Component>();
			GameObject clone = Copy(original, null, map, made);
			clone.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(kFlags | BindingFlags.DeclaredOnly))
						if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
							f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
			}
			foreach (Component c in made) Awake(c);
			return clone;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> made)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, mbActive = source.mbActive };
			go.transform.position = source.transform.position;
			go.transform.localScale = source.transform.localScale;
			go.transform.eulerAngles = source.transform.eulerAngles;
			go.transform.parent = parent;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.mComponents)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(n);
				map[c] = n;
				made.Add(n);
			}
			foreach (Transform child in source.transform.mChildren) Copy(child.gameObject, go.transform, map, made);
			return go;
		}

		static object Map(object value, Dictionary<object, object> map)
		{
			object o;
			if (value == null) return null;
			if (map.TryGetValue(value, out o)) return o;
			Array array = value as Array;
			if (array != null)
			{
				Array a = (Array)array.Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Map(array.GetValue(i), map), i);
				return a;
			}
			if (!(value is IList) || !value.GetType().IsGenericType) return value;
			IList list = (IList)Activator.CreateInstance(value.GetType());
			foreach (object e in (IList)value) list.Add(Map(e, map));
			return list;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 of a second in this stub, whereas Unity reports the real,
		/// varying frame time.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720, whereas Unity reports the actual window or display
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static bool sbMouse, sbEscape;

		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can ever be down, and only for a single frame after Host.Click; Unity
		/// tracks every mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && sbMouse; }
		/// <summary>
		/// Escape is the only key this stub can report.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && sbEscape; }
		internal static void Clear() { sbMouse = sbEscape = false; }
	}

	public static class Application
	{
		/// <summary>
		/// The rate is stored but nothing reads it, whereas Unity uses it to pace frames.
		/// </summary>
		public static int targetFrameRate { get; set; }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.sLoading = new AsyncOperation { mstrScene = name }; }
		public static void Quit() { Host.quit = true; }
	}

	// a loaded scene waits to activate at 0.9, as in Unity
	public class AsyncOperation
	{
		internal string mstrScene;
		internal int miFrames;
		public float progress { get; internal set; } = 0.9f;
	}
}
