/*
 * Changes the object's transform once at Start, according to how far the screen's width-to-height
 * ratio differs from a fixed reference of 1.3334 in landscape or 0.75 in portrait.
 */
using UnityEngine;

public class AdjustSizeandPos : MonoBehaviour {
	public bool _bAdjustSizeAccordingToScreenOnlyInX;
	public bool _bAdjustSizeAccordingToScreen;
	public bool _bAdjustPositionAccordingToScreen;

	// Use this for initialization
	void Start () {
		float ScreenSizeFactor = 1.3334f;
		if(Screen.width < Screen.height) //if currently portrait mode
		{
			ScreenSizeFactor = 0.75f;
		}
		float currentRatio = (float)(Screen.width)/(float)(Screen.height);
		// Example: a 1920x1080 landscape screen gives 1.7778 / 1.3334 ≈ 1.333, so each flagged
		// axis grows by about a third.
		float ratioChange = currentRatio/ScreenSizeFactor; 
		Vector3 vec = gameObject.transform.position;
		Vector3 vecScale = gameObject.transform.localScale;

		if(_bAdjustSizeAccordingToScreenOnlyInX)
		{
			vecScale.x *= ratioChange;
			gameObject.transform.localScale = vecScale;
		}
		if(_bAdjustSizeAccordingToScreen)
		{
			vecScale.x *= ratioChange;
			vecScale.y *= ratioChange;
			gameObject.transform.localScale = vecScale;
		}
		if(_bAdjustPositionAccordingToScreen)
		{
			vec.x *= ratioChange;
			gameObject.transform.position = vec;
		}
	}
}
