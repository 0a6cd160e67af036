/*
 * Pulses the object's x and y scale between its starting size and 0.1 larger, one full cycle every
 * two seconds, leaving z unchanged.
 */
using UnityEngine;

public class ButtonBeat : MonoBehaviour 
{
	public Vector3 mvInitialSize;
	void Start () 
	{
		mvInitialSize = transform.localScale;
		transform.localScale = new Vector3 (Mathf.PingPong (Time.time/10, 0.1f)+mvInitialSize.x, Mathf.PingPong (Time.time/10, 0.1f)+mvInitialSize.y, transform.localScale.z);
	}
	
	void Update () 
	{
		transform.localScale = new Vector3 (Mathf.PingPong (Time.time/10, 0.1f)+mvInitialSize.x, Mathf.PingPong (Time.time/10, 0.1f)+mvInitialSize.y, transform.localScale.z);	
	}
}
