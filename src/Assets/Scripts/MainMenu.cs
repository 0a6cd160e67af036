/*
 * Drives the main menu: on start it shows the stored chip count, reports the menu screen to
 * analytics, asks for a top banner ad and applies the saved sound setting. OnBtnClicked dispatches
 * on the pressed button's object name to change PlayerPrefs keys, switch screens through UIHandler
 * or send requests through UnityInteractor. Replies to those requests come back as comma-separated
 * strings to OnCallBackFromExternal, which may turn ads off or credit chips. PlayerPrefs is the
 * shared state, and SetChips and SetSound reread it each time they run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public GameObject _goChipsTxt;
    public GameObject _goSoundOn;
    public GameObject _goSoundOff;

    GameObject   mgoPopUpNoAds;
    /// <summary>
    /// Counts Escape presses: the first press sends an eAPP_QUIT request and every later press
    /// quits.
    /// </summary>
    int iQuit;

	// Use this for initialization
	void Start () {
        SetChips();
        UnityInteractor.Send(eInteractionType.eGOOGLE_ANALYTICS, "", "MenuScreen", null);
        UnityInteractor.Send(eInteractionType.eSHOW_BANNER_TOP_AD, null, null, null);
        SetSound();
    }

    public void OnBtnClicked(GameObject goButton)
    {
        string strButtonName = goButton.name;

        if (strButtonName == "NormalModeBtn")
        {
            PlayerPrefs.SetInt("GameMode", 1);
            GameObject.Find("GameHandler").GetComponent<GameHandler>().LoadGameplay();
            UIHandler.ShowScreen("HUDScreen");
        }
        else if (strButtonName == "BetModeBtn")
        {
            // GameMode is written before the chip check, so it stays 2 even when the player is
            // sent to the shop instead.
            PlayerPrefs.SetInt("GameMode", 2);
            if (PlayerPrefs.GetInt("ChipsCount") >= 1000)
            {
                UIHandler.ShowScreen("BetMenu");
            }
            else
            {
                // PrevScreen 1 makes the shop's Back and Escape handling return to this menu
                // rather than the bet menu.
                PlayerPrefs.SetInt("PrevScreen", 1);
                UIHandler.ShowScreen("Shop");
            }
        }
        else if (strButtonName == "ChipsBtn")
        {
            PlayerPrefs.SetInt("PrevScreen", 1);
            UIHandler.ShowScreen("Shop");
        }
        else if (strButtonName == "SoundOnBtn")
        {
            PlayerPrefs.SetInt("Sound", 1);
            SetSound();
        }
        else if (strButtonName == "SoundOffBtn")
        {
            PlayerPrefs.SetInt("Sound", 0);
            SetSound();
        }
        else if (strButtonName == "HelpBtn")
        {
            UIHandler.ShowScreen("Instruction");
        }
        else if (strButtonName == "LeaderBoardBtn")
        {
            UnityInteractor.Send(eInteractionType.eSHOW_SCORE, null, null, null);
        }
        else if (strButtonName == "MoreGamesBtn")
        {
            UnityInteractor.Send(eInteractionType.eMORE_GAMES, null, null, null);
        }
        else if (strButtonName == "FreeChipsBtn")
        {
            // The reply arrives in OnCallBackFromExternal, where a successful video grants chips.
            UnityInteractor.Send(eInteractionType.eSHOW_VIDEO_AD, null, null, OnCallBackFromExternal);
        }
    }

    private void SetSound()
    {
        // GetInt gives 0 for a missing key, so sound starts off until turned on; the On button is
        // shown while sound is off.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            SoundHandler.Instance.PauseBackGroundSound();
            _goSoundOn.SetActive(true);
            _goSoundOff.SetActive(false);
        }
        else
        {
            SoundHandler.Instance.PlayBackGroundSound(1);
            _goSoundOn.SetActive(false);
            _goSoundOff.SetActive(true);
        }
    }

    private void SetChips()
    {
        _goChipsTxt.GetComponent<Text>().text = ""+PlayerPrefs.GetInt("ChipsCount");
    }

    //method to handle call back from outside
    private void OnCallBackFromExternal(string str)
    {
        Debug.Log(str);

        // Replies read as kind,id,result; fields 1 and 2 are indexed only inside a matching case,
        // and a matching kind with fewer than three fields throws there.
        string[] strReceivedMessage = str.Split(',');

        switch (strReceivedMessage[0])
        {
            case "InApp":
            case "Restored":
                // The RemoveAds check keeps the banner hide from being sent again once ads are
                // already removed.
                if (strReceivedMessage[2] == "TRUE" 
                    && strReceivedMessage[1] == "0"
                    && PlayerPrefs.GetInt("RemoveAds") != 1)
                {
                    PlayerPrefs.SetInt("RemoveAds", 1);
                    UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
                }
                break;
        }

        switch (strReceivedMessage[0])
        {
            case "VideoAd":
                if (strReceivedMessage[2] == "TRUE" 
                    && strReceivedMessage[1] == "0")
                {
                    // Example: 2500 stored chips become 3500 and the label is refreshed.
                    PlayerPrefs.SetInt("ChipsCount", PlayerPrefs.GetInt("ChipsCount") + 1000);
                    SetChips();
                }
                if (strReceivedMessage[2] == "FALSE")
                {
                    Debug.Log("NO Ads PoUp");
                }
                break;
        }
    }
    
    private void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // iQuit is incremented after this check, so the first press sees 0 and sends the
            // request, and the second sees 1 and quits.
            if (iQuit < 1)
            {
                UnityInteractor.Send(eInteractionType.eAPP_QUIT, "", "" + UnityEngine.Random.Range(0, 2), null);   //ON Quit submitting random number for testing
            }
            else
            {
                Application.Quit();
            }
            iQuit++;
        }
    }
}
