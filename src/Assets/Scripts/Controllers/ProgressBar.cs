using UnityEngine;

public class ProgressBar : MonoBehaviour {
	public float _fProgressValue;
	public GameObject _goProgressBar;

	Vector3 mvScale;

	// Use this for initialization
	void Start () {
		mvScale = this.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		// Expects 0..1. The value drives both the x scale and the horizontal texture tiling.
		mvScale.x = _fProgressValue;
		this.transform.localScale = mvScale;
		_goProgressBar.GetComponent<Renderer> ().material.mainTextureScale = new Vector2(_fProgressValue,1); // since we are working on Aphla, no need to use offset
		}
}
