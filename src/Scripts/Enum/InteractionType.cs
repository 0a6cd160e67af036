using UnityEngine;

//Enum to indicate the type of interaction that is required with external SDK like Microsoft , Admob , etc or with external
public enum eInteractionType{
    /// <summary>
    /// Members are numbered from 0 in declaration order, so inserting one shifts every later value.
    /// </summary>
    eSHOW_BANNER_TOP_AD,        //Show a AdBanner at top of the screen
    eSHOW_BANNER_BOTTOM_AD,     //Show a AdBanner at bottom of the screen
    eHIDE_BANNER_AD,            //Destroy the AdBanner if it's visible
    eSHOW_FULL_SCREEN_AD,       //Show a admob Full Screen Ad
    eSHOW_VIDEO_AD,             //Show a UnityAds Video Ad
    eSUBMIT_SCORE,              //To submit Score to Google Leaderboard
    eSUBMIT_ACHIEVEMENT,        //To submit Achievement to Google
    eSHOW_SCORE,                //Show the leaderBoard
    eSHOW_ACHIEVEMENT,          //Show Achievement
    eMORE_GAMES,                //For showing different games
    eSHOW_RATE_POPUP,           //To show the rate popup once
    eSHARE_SOCIAL,              //To share on social config
    eIN_APP_PURCHASE,           //Make IAP call
    eIN_APP_RESTORE,            //Make IAP call for restore
    /// <summary>
    /// MainMenu sends this on the first Escape press only.
    /// </summary>
    eAPP_QUIT,                    //Handles the top left back button for various device
    eGOOGLE_ANALYTICS,         //Send the screen analytics to google
    eSHOW_TOAST                //Show a toast message on the device
}
