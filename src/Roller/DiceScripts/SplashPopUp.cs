/*
 * Pops up to 1.2 scale in 0.2 seconds, shrinks to nothing from 1 second on, and is destroyed after
 * 2 seconds.
 */
using UnityEngine;

public class SplashPopUp : MonoBehaviour 
{
	void Start () 
	{
		iTween.ScaleTo(gameObject,iTween.Hash("x",1.2f,"y",1.2f,"z",1,"time",.2f,"easetype",iTween.EaseType.easeInBounce));
		iTween.ScaleTo(gameObject,iTween.Hash("x",0,"y",0,"z",0,"time",.9f,"delay",1.0f));
		Destroy (this.gameObject, 2.0f);
	}
}
