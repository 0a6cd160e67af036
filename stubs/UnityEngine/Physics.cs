// Stand-in for Unity's vectors, camera and physics: axis-aligned boxes sized by localScale, rays that
// skip the box they start in, and bodies that fly for half a second and then land square.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		/// <summary>
		/// The match is exact, component by component, whereas Unity's == treats vectors as equal
		/// when they are within a tiny distance of each other.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}

	public class BoxCollider : Component { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity, angularVelocity;
		internal float mfFlight;
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				foreach (Component c in Host.sComponents)
					if (c is Camera && c.tag == "MainCamera" && c.gameObject.activeInHierarchy) return (Camera)c;
				return null;
			}
		}

		// orthographic: one pixel is one world unit
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward); }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float fBest = maxDistance;
			foreach (Component c in Host.sComponents)
			{
				if (!(c is BoxCollider) || !c.gameObject.activeInHierarchy) continue;
				float fIn = 0, fOut = fBest;
				bool bInside = true;
				for (int i = 0; i < 3; i++)
				{
					float fHalf = Math.Abs(c.transform.localScale[i]) / 2, fLow = c.transform.position[i] - fHalf, fHigh = fLow + 2 * fHalf;
					bInside &= origin[i] >= fLow && origin[i] <= fHigh;
					if (Math.Abs(direction[i]) < 1e-6f)
					{
						if (origin[i] < fLow || origin[i] > fHigh) fIn = float.MaxValue;
						continue;
					}
					float f1 = (fLow - origin[i]) / direction[i], f2 = (fHigh - origin[i]) / direction[i];
					fIn = Math.Max(fIn, Math.Min(f1, f2));
					fOut = Math.Min(fOut, Math.Max(f1, f2));
				}
				if (bInside || fIn > fOut) continue;
				fBest = fIn;
				hitInfo.transform = c.transform;
				hitInfo.point = origin + direction * fIn;
			}
			return hitInfo.transform != null;
		}

		internal static void Step()
		{
			foreach (Component c in Host.sComponents.ToArray())
			{
				Rigidbody r = c as Rigidbody;
				if (r is null || r.isKinematic || r.velocity == Vector3.zero || !r.gameObject.activeInHierarchy)
				{
					if (!(r is null)) r.mfFlight = 0;
					continue;
				}
				Transform t = r.transform;
				// Only the set velocity moves the body; unlike Unity, this stub applies no gravity
				// and no drag.
				t.position += r.velocity * Time.deltaTime;
				t.eulerAngles += r.angularVelocity * (Time.deltaTime * 57.29578f);
				if ((r.mfFlight += Time.deltaTime) < 0.5f) continue;
				r.velocity = r.angularVelocity = Vector3.zero;
				Vector3 e = t.eulerAngles;
				t.eulerAngles = new Vector3(Snap(e.x), Snap(e.y), Snap(e.z));
				while (Overlaps(r)) t.position += new Vector3(t.localScale.x, 0, 0);
			}
		}

		static float Snap(float f) { return (float)Math.Round(f / 90) * 90; }

		static bool Overlaps(Rigidbody r)
		{
			foreach (Component c in Host.sComponents)
			{
				// Only bodies that have a BoxCollider on the same object count as obstacles, so a
				// landing die is never pushed aside by a collider that has no Rigidbody.
				if (!(c is Rigidbody) || c == r || !c.gameObject.activeInHierarchy || c.GetComponent<BoxCollider>() == null) continue;
				bool bApart = false;
				for (int i = 0; i < 3; i++)
					bApart |= Math.Abs(r.transform.position[i] - c.transform.position[i]) >= (Math.Abs(r.transform.localScale[i]) + Math.Abs(c.transform.localScale[i])) / 2;
				if (!bApart) return true;
			}
			return false;
		}
	}
}
