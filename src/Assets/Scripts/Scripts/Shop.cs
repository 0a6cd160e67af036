/*
 * Runs the chip shop: on start it shows the stored chip count, blanks the remove-ads label if ads
 * were already removed and hides the banner ad. A pack button goes through OnBuy, which remembers
 * that pack's chip amount in miCoinsToBeAdded and requests an in-app purchase through
 * UnityInteractor. The comma-separated reply reaches OnCallBackFromExternal, which credits the
 * remembered amount through OnBuySucceed and sets the RemoveAds flag. Back and Escape both return
 * to the screen named by the PrevScreen key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {

    public GameObject _goCoinText;
    public GameObject _goRemoveAds;

    /// <summary>
    /// Pending chip amount for the last pack pressed; it is added to ChipsCount only when a
    /// successful reply arrives, so a second press before the reply replaces it.
    /// </summary>
    int miCoinsToBeAdded;

	// Use this for initialization
	void Start () {
        SetCoinText();
        SetRemoveAdsBtn();
        UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
    }

    public void OnBtnClicked(GameObject goButton)
    {
        string strButtonName = goButton.name;

        if (strButtonName == "Buy1")
        {
            OnBuy(1);
        }
        else if (strButtonName == "Buy2")
        {
            OnBuy(2);
        }
        else if (strButtonName == "Buy3")
        {
            OnBuy(3);
        }
        else if (strButtonName == "Buy4")
        {
            OnBuy(4);
        }
        else if (strButtonName == "Buy5")
        {
            OnBuy(5);
        }
        else if (strButtonName == "Buy6")
        {
            OnBuy(6);
        }
        else if (strButtonName == "RemoveAdsBtn")
        {
            UnityInteractor.Send(eInteractionType.eIN_APP_PURCHASE, "1", null, OnCallBackFromExternal);
        }
        else if (strButtonName == "Restore")
        {
            UnityInteractor.Send(eInteractionType.eIN_APP_RESTORE, null, null, OnCallBackFromExternal);
        }
        else if (strButtonName == "Back")
        {
            // PrevScreen 1 means the main menu opened the shop and 2 means the bet menu did; any
            // other value leaves the shop open.
            if(PlayerPrefs.GetInt("PrevScreen") == 1)
            {
                UIHandler.ShowScreen("MainMenu");
            }
            else if (PlayerPrefs.GetInt("PrevScreen") == 2)
            {
                UIHandler.ShowScreen("BetMenu");
            }
        }
    }

    //method to find which coin was bought and perform action
    private void OnBuy(int iCh)
    {
        // An iCh outside 1 to 6 leaves miCoinsToBeAdded at its previous value.
        switch (iCh)
        {
            case 1:
                miCoinsToBeAdded = 3000;
                break;
            case 2:
                miCoinsToBeAdded = 7000;
                break;
            case 3:
                miCoinsToBeAdded = 12000;
                break;
            case 4:
                miCoinsToBeAdded = 16000;
                break;
            case 5:
                miCoinsToBeAdded = 21000;
                break;
            case 6:
                miCoinsToBeAdded = 30000;
                break;
        }
        // The product id sent is one more than the pack number, so Buy3 sets 12000 chips and
        // requests product 4; the remove-ads button requests product 1.
        UnityInteractor.Send(eInteractionType.eIN_APP_PURCHASE, "" + (iCh + 1), null, OnCallBackFromExternal);
    }

    //method to check if remove ads is bought or not
    //if already bought clear the remove ad button text
    private void SetRemoveAdsBtn()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            // This only clears the label; nothing here sets the text back.
            _goRemoveAds.GetComponent<Text>().text = "";
        }
    }

    //method to handle call back from outside
    private void OnCallBackFromExternal(string str)
    {
        Debug.Log(str);

        string[] strReceivedMessage = str.Split(',');

        switch (strReceivedMessage[0])
        {
            case "InApp":
            case "Restored":
                // Fields are kind, product id and result; only a TRUE result is acted on.
                if (strReceivedMessage[2] == "TRUE")
                {
                    // A matching id credits the pending chips and, if ads are still on, also
                    // removes them and blanks the button label.
                    if (strReceivedMessage[1] == "1"
                        || strReceivedMessage[1] == "2"
                        || strReceivedMessage[1] == "3"
                        || strReceivedMessage[1] == "4"
                        || strReceivedMessage[1] == "5"
                        || strReceivedMessage[1] == "6")
                    {
                        OnBuySucceed();
                        //If banner add is there i.e. remove ads is not bought earlier then set the remove ads flag and hidebottom banner
                        if (PlayerPrefs.GetInt("RemoveAds") != 1)
                        {
                            PlayerPrefs.SetInt("RemoveAds", 1);
                            UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
                            SetRemoveAdsBtn();
                        }
                    }
                    // Id 0 only removes ads, without crediting chips.
                    if (strReceivedMessage[1] == "0" && 
                        PlayerPrefs.GetInt("RemoveAds") != 1)
                    {
                        PlayerPrefs.SetInt("RemoveAds", 1);
                        UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
                        SetRemoveAdsBtn();
                    }
                }
                break;
        }

    }

    //method to run on buy success
    public void OnBuySucceed()
    {
        // Example: 5000 stored chips and a pending 7000 give 12000.
        PlayerPrefs.SetInt("ChipsCount", PlayerPrefs.GetInt("ChipsCount") + miCoinsToBeAdded);
        SetCoinText();
    }

    //Method to set coins text
    public void SetCoinText()
    {
        _goCoinText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("ChipsCount");
    }
          
    // Update is called once per frame
    void LateUpdate () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Same PrevScreen routing as the Back button, so the hardware back key behaves like
            // Back.
            if (PlayerPrefs.GetInt("PrevScreen") == 1)
            {
                UIHandler.ShowScreen("MainMenu");
            }
            else if (PlayerPrefs.GetInt("PrevScreen") == 2)
            {
                UIHandler.ShowScreen("BetMenu");
            }
        }
    }
}
