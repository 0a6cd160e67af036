using UnityEngine;
using System.Collections;

public class DiceShaker : MonoBehaviour 
{
	public void ShakeRoller()
	{
		SoundHandler.Instance.PlayShakeSound ();
		StartCoroutine (Shake ());
	}

	//rocks the roller from side to side for half a second
	IEnumerator Shake()
	{
		for (float fTime = 0; fTime < 0.5f; fTime += Time.deltaTime) 
		{
			transform.eulerAngles = new Vector3 (0, 0, Mathf.PingPong (fTime * 120, 30) - 15);
			yield return null;
		}
		transform.eulerAngles = Vector3.zero;
	}
}
