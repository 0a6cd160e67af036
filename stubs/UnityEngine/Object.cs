// Stand-in for the Unity engine (UnityEngine.dll), which cannot run here: objects, components,
// the transform and the scripts' base class, with Unity's semantics where the game relies on them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool mbDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		// a destroyed object equals null, as in Unity
		public static bool operator ==(Object a, Object b)
		{
			bool bANull = a is null || a.mbDestroyed, bBNull = b is null || b.mbDestroyed;
			return bANull || bBNull ? bANull && bBNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original); }
		public static void Destroy(Object obj, float t = 0) { Host.Destroy((GameObject)obj, t); }
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).mbKept = true; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal bool mbActive = true, mbKept;
		internal readonly List<Component> mComponents = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Attach(transform);
			Host.sObjects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mbActive; } }
		public bool activeInHierarchy { get { return mbActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Turning an object on runs no Awake here, whereas Unity awakes its scripts the first time
		/// they become active. A component that was inactive at load therefore never awakes and,
		/// because RunStarts needs mbAwoken, never starts.
		/// </summary>
		public void SetActive(bool value) { mbActive = value; }

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (!Host.sbBuilding) Host.Awake(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
			Host.sComponents.Add(c);
		}

		public static GameObject Find(string name)
		{
			// Only an exact object name matches here, whereas Unity's Find also accepts a path
			// such as "Parent/Child".
			foreach (GameObject go in Host.sObjects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in mComponents.ToArray())
				c.GetType().GetMethod(methodName, Host.kFlags)?.Invoke(c, System.Reflection.BindingFlags.DoNotWrapExceptions, null, new object[] { value }, null);
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mbAwoken, mbStarted;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } }
		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time) { Host.sTimed.Add(new Host.Timed { mBehaviour = this, mstrMethod = methodName, mfDue = Time.time + time }); }
		public void StartCoroutine(IEnumerator routine) { Host.Resume(new Host.Timed { mBehaviour = this, mRoutine = routine }); }
	}

	// positions are world positions: a parent does not move its children
	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		Vector3 mvEuler;
		Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 eulerAngles
		{
			get { return mvEuler; }
			set { mvEuler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Transform parent
		{
			get { return mParent; }
			set
			{
				mParent?.mChildren.Remove(this);
				mParent = value;
				value?.mChildren.Add(this);
			}
		}

		static float Wrap(float f)
		{
			f %= 360;
			return f < 0 ? f + 360 : f;
		}

		// Unity's order: z, then x, then y
		public Vector3 TransformDirection(Vector3 v)
		{
			return Rotate(Rotate(Rotate(v, 2, mvEuler.z), 0, mvEuler.x), 1, mvEuler.y);
		}

		static Vector3 Rotate(Vector3 v, int iAxis, float fDegrees)
		{
			double a = fDegrees * Math.PI / 180, c = Math.Round(Math.Cos(a), 6), s = Math.Round(Math.Sin(a), 6);
			float[] p = { v.x, v.y, v.z };
			int i = (iAxis + 1) % 3, j = (iAxis + 2) % 3;
			float fI = p[i], fJ = p[j];
			p[i] = (float)(fI * c - fJ * s);
			p[j] = (float)(fI * s + fJ * c);
			return new Vector3(p[0], p[1], p[2]);
		}

		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
