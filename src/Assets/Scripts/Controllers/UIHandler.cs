/*
 * Keeps one instantiated screen at a time, picked by prefab name from a list. Awake stores a
 * static instance so that other code can call ShowScreen.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHandler : MonoBehaviour {

	public List<GameObject> _lsUIList=new List<GameObject>();
	GameObject mgoCurrentScreen;

	private static UIHandler mUIHandler;

	// Use this for initialization
	void Awake () {
		mUIHandler = this;
		if(mgoCurrentScreen != null) Destroy (mgoCurrentScreen);
		mgoCurrentScreen = Instantiate(_lsUIList[0]) as GameObject;
	}

	public static void ShowScreen(string str)
	{
		mUIHandler.DisplayScreen(str);
	}
	void DisplayScreen(string str)
	{
		for(int i=0; i<_lsUIList.Count; i++)
		{
			// When several prefabs share the name, each match replaces the last one. When nothing
			// matches, the current screen stays.
			if(_lsUIList[i].gameObject.name == str)
			{
				if(mgoCurrentScreen != null) Destroy (mgoCurrentScreen);
				mgoCurrentScreen = Instantiate(_lsUIList[i]) as GameObject;
			}
		}
	}
}
