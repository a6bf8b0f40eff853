/*
 * Runs the start screen: the developer panel, ad SDK start and rewarded ad prefetch, the version
 * label, the Escape quit popup, and the guest and Facebook login flows. Both logins show the
 * loading panel and start a PlayFab login. They then poll each frame until PlayfabManager reports
 * logged in and DataManager reports data loaded, and only then load the MainMenu scene. The
 * Facebook path first waits for the auth callback, then for a working connection, and at the end
 * for the user's Facebook image. Popups call back by method name, so ChiudiGioco and
 * executeLoginFacebook must keep those names.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using System;
using AssetBundles;
using System.Collections.Generic;
using SA.Common.Pattern;

public class StartMenuManager : MonoBehaviour
{

    public GameObject devPanel;
    public GameObject loginContainer;
    public UIInput usernameIn;
    public UIInput passwordIn;
    public UIInput emailIn;
    public GameObject loadingPanel;
    public bool AnaliticsActive;
    public GameObject AnaliticsHolder;
    public GameObject pnl_GenericPopUp;
    public GameObject pnl_Popup_fbLogin;

    public UILabel lblVersion;
    bool isSet = false;

    void Start()
    {
        devPanel.SetActive(false);
        // The panel starts hidden and is shown only in development builds.
        if (DEBUGmanager.isDevelopmentBuild)
        {
            Debug.LogError("DEVELOPER TEST ATTIVO ");
            devPanel.SetActive(true);
        }
		if(DEBUGmanager.isDevelopmentBuild)
		{
            Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		}else{
            Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		}


        fetchVideo();
        
    }

    void Update()
    {
        // DataManager.Instance may not exist yet at Start, so the version label is filled once, on
        // the first frame where it does.
        if (!isSet && DataManager.Instance != null)
        {
            isSet = true;
            lblVersion.text = "v: " + DataManager.Instance.clientVersion;
        }


        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape closes the popup when it is open and otherwise asks to quit. Confirming the
            // quit popup calls ChiudiGioco.
            if (pnl_GenericPopUp.activeInHierarchy)
            {
                pnl_GenericPopUp.SetActive(false);
            }
            else
            {
                openGenericPopUp(LocalizedString.GetText("lbl_quit_popup_title"), LocalizedString.GetText("lbl_quit_popup_text"), LocalizedString.GetText("lbl_quit_popup_button"), this, "ChiudiGioco");
            }
            
        }
    }

    public void openGenericPopUp(string _Title, string _Text, string buttonTxt, MonoBehaviour targetCallback, string methodName)
    {
        pnl_GenericPopUp.SetActive(true);
        pnl_GenericPopUp.GetComponent<PopUpHandler>().setPopup(_Title, _Text, buttonTxt, targetCallback, methodName);
    }

    public void ChiudiGioco()
    {
        Application.Quit();
    }

    public void DebugAnalitics()
    {
        // Toggles the flag here and on the AnaliticsManager together, and sets a matching label
        // text.
        if (AnaliticsActive)
        {
            AnaliticsActive = false;
            AnaliticsHolder.GetComponent<AnaliticsManager>().DebugAnlitics = false;
            AnaliticsHolder.GetComponent<AnaliticsManager>().text = "Debug off";
        }
        else
        {
            AnaliticsActive = true;
            AnaliticsHolder.GetComponent<AnaliticsManager>().DebugAnlitics = true;
            AnaliticsHolder.GetComponent<AnaliticsManager>().text = "Debug Active";
        }
    }

    public void addLoadign()
    {
        if (loadingPanel != null)
        {
            loadingPanel.SetActive(true);
        }
    }

    public void removeLoading()
    {
        loadingPanel.SetActive(false);
    }

    //dev login events
    public void onLoginGuestClick()
    {
        addLoadign();
        StartCoroutine(loginAsGuest());
    }

    IEnumerator loginAsGuest()
    {
        PlayfabManager.Instance.loginAaGuest(false);
        Debug.Log("loadingPlayfab..");
        while (!PlayfabManager.Instance.isLoggedIn || !DataManager.Instance.isDataLoaded)
        {
            yield return 0;
        }
        Debug.Log("playfab logged in");
        // With the tournament debug flag on, the game stays on this menu after login.
        if (!TournamentManager.Instance.debugTournament)SceneManager.LoadScene("MainMenu");
    }

    //facebook button login events
    public void OnFacebookLoginClick()
    {
        addLoadign();
        // Removed first so repeated clicks keep a single onfacebookLogin handler.
        SPFacebook.OnAuthCompleteAction -= onfacebookLogin;
        SPFacebook.OnAuthCompleteAction += onfacebookLogin;
        FacebookManager.instance.Connect();
    }

    public void onfacebookLogin(FB_LoginResult result)
    {
        // The handler is unsubscribed on every result, so it runs once per login attempt.
        SPFacebook.OnAuthCompleteAction -= onfacebookLogin;
        Debug.Log("[FBM] startmenumanager onfacebookLogin");
        if (Singleton<SPFacebook>.Instance.IsLoggedIn)
        {
            Debug.Log("[FBM] startmenumanager onfacebookLogin true");
            addLoadign();
            StartCoroutine(loginFB());
            
        }
        else
        {
            Debug.Log("[FBM] startmenumanager onfacebookLogin false");
            Debug.Log("Failed to log in");
            Singleton<SPFacebook>.Instance.Logout();
            removeLoading();
            // GameObject.Find returns only active objects, so the second loading panel is hidden
            // only if it is showing.
            if (GameObject.Find ("pnl_Loading2"))
            {
                GameObject.Find ("pnl_Loading2").SetActive(false);
            }
        }
    }

	private IEnumerator loginFB()
	{
        bool isconnected = false;
		// Retries every half second until a check succeeds. The lambda sets the local flag that
		// this loop reads.
		while(!isconnected)
        {
            // Each check ends before the next starts, so requests do not pile up on a slow network.
            yield return StartCoroutine(checkInternetConnection((bool isConnected) => {
                Debug.Log("[start menu man] connected" + isConnected);

                if (isConnected)
                {
                    isconnected = true;
                }

            })); 
            yield return new WaitForSeconds(0.5f);
        }

        // This is reached only once the connection check has succeeded. It uses the token from the
        // Facebook login that just completed.
        PlayfabManager.Instance.loginWithfacebook(Singleton<SPFacebook>.Instance.FB.AccessToken);
		while (!PlayfabManager.Instance.isLoggedIn || !DataManager.Instance.isDataLoaded) {
			yield return 0;
		}
		Debug.Log ("playfab logged in with facebook ");
		FacebookManager.instance.LoadUserData ();
		// The scene change waits until FacebookManager reports that the user image is loaded.
		while (!FacebookManager.IsUserimage) 
        {
            Debug.Log("[startmenumanager] while IsUserInfoLoaded");
			yield return 0;
		}	
        SceneManager.LoadScene("MainMenu");
        

	}


    private IEnumerator checkInternetConnection(Action<bool> action)
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        // Any request error counts as offline. The callback gets false, the connection error popup
        // opens, and an analytics event is sent, once for each failed check.
        if (www.error != null)
        {
            Debug.Log("[checkInternetConnection] false " + PopUpErrorHandler.isShowError);
            action(false);
            PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
            PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection", "lbl_message_error_connection", "lbl_button_error_connection",string.Empty,string.Empty);
            AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:NoConnection:StartMenu");
        }
        else
        {
            Debug.Log("[checkInternetConnection] true");
            action(true);
        }
    }

    public void showPopupFacebook()
    {
        // When confirmed, the popup calls executeLoginFacebook on this object by name.
        pnl_Popup_fbLogin.GetComponent<PopUpFacebookHandler>().setPopupHandler(this, "executeLoginFacebook");
        pnl_Popup_fbLogin.SetActive(true);
    }

    public void executeLoginFacebook()
    {
        pnl_Popup_fbLogin.SetActive(false);
		PlayfabManager.Instance.executeloginWithfacebook (Singleton<SPFacebook>.Instance.FB.AccessToken);
    }

	    public void ShowAdsNetworkClick(){
        Heyzap.HeyzapAds.ShowMediationTestSuite();
    }

    public void onNewUserClick()
    {
        // Deletes every saved preference, not only login data, and resets the tutorial.
        PlayerPrefs.DeleteAll();
        TutorialManager.resettutorial();
    }


    public void fetchVideo()
    {
        // Loads one rewarded video for each of these five tags ahead of time, so each is ready
        // when it is shown.
        Heyzap.HZIncentivizedAd.Fetch("free_coins");
        Heyzap.HZIncentivizedAd.Fetch("price_reduction");
        Heyzap.HZIncentivizedAd.Fetch("training_in");
        Heyzap.HZIncentivizedAd.Fetch("training_out");
        Heyzap.HZIncentivizedAd.Fetch("prize_increase");
    }

}
