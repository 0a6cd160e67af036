/*
 * Shows the instructions: it hides the banner ad on Start and returns to the main menu on Back or
 * Escape.
 */
using UnityEngine;

public class Instruction : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		UnityInteractor.Send (eInteractionType.eHIDE_BANNER_AD, null, null, null);
	}
	
	public void OnBtnClicked(GameObject goButton)
	{
		string strButtonName = goButton.name;
		if(strButtonName == "Back")
		{
			UIHandler.ShowScreen("MainMenu");
		}
	}

	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UIHandler.ShowScreen("MainMenu");
		}
	}
}
