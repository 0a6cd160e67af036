// Stand-in for iTween, the third-party tween library (no registry serves it): ScaleTo waits "delay"
// seconds, then moves the target's localScale to (x, y, z) over "time" seconds; the motion is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInBounce }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 vTo = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
		iTween tween = target.AddComponent<iTween>();
		tween.StartCoroutine(tween.Scale(vTo, Get(args, "time"), Get(args, "delay")));
	}

	static float Get(Hashtable args, string key) { return args[key] == null ? 0 : Convert.ToSingle(args[key]); }

	IEnumerator Scale(Vector3 vTo, float fTime, float fDelay)
	{
		yield return new WaitForSeconds(fDelay);
		Vector3 vFrom = transform.localScale;
		for (float f = 0; f < fTime; )
		{
			f += Time.deltaTime;
			transform.localScale = vFrom + (vTo - vFrom) * Math.Min(1, f / fTime);
			yield return null;
		}
	}
}
