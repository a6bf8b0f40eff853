/*
 * Runs the options panel: OnEnable fills the player id and version labels and picks the audio and
 * unit button texts from the AudioOn and Metri PlayerPrefs flags, which the click handlers flip.
 * Logout and Facebook unlink both clear the saved profile image URL, then call Logout with
 * onlogoutfb hooked to SPFacebook.OnLogOut, which restarts the game from the first scene.
 */
using UnityEngine;
using System.Collections.Generic;
using SA.Common.Pattern;

public class OptionMenuManager : MonoBehaviour 
{
	public UILabel 	playerID;
	public UILabel  gameVersion;
	public UILabel  AudioBtn;
	public UILabel  MetricBtn;
	public GameObject pnl_MainMenu;
	// Use this for initialization
	void Start () {
	
		// The logout button is shown only while a Facebook session is active.
		if(SPFacebook.Instance.IsLoggedIn)
		{
			GameObject.Find("btn_LogOut").SetActive(true);
		}
		else
		{
			GameObject.Find("btn_LogOut").SetActive(false);
		}
	}

	
	void OnEnable()
	{
		string temp = LocalizedString.GetText("lbl_Player_ID");
		playerID.text = temp + " " + PlayerData.Instance.playerId;
		temp = LocalizedString.GetText("lbl_version");
		gameVersion.text = temp + " " + DataManager.Instance.clientVersion;
		
		// AudioOn is inverted: 0, which is also the value when the key was never saved, means
		// audio is on.
		if(PlayerPrefs.GetInt("AudioOn")!= 0)
		{
			AudioBtn.text = LocalizedString.GetText("btn_opt05_OFF");
		}
		else
		{
			AudioBtn.text = LocalizedString.GetText("btn_opt05_ON");
		}
		
		// Metri 0 means meters and 1 means yards; the scenario list reads the same key to decide
		// whether to convert target distances.
		if(PlayerPrefs.GetInt("Metri")==0)
		{
			MetricBtn.text = LocalizedString.GetText("btn_opt06_meter");
		}
		else
		{
			MetricBtn.text = LocalizedString.GetText("btn_opt06_yard");
		}
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnAudioClick()
	{
		if(PlayerPrefs.GetInt("AudioOn")==0)
		{
			AudioManager.musicOn = false;
			AudioManager.sfxOn = false;
			AudioManager.instance.SFX.SetActive(false);
			AudioManager.instance.MUSIC.SetActive(false);
			PlayerPrefs.SetInt("AudioOn", 1);
			AudioBtn.text = LocalizedString.GetText("btn_opt05_OFF");
		}
		else
		{
			AudioManager.musicOn = true;
			AudioManager.sfxOn = true;
			AudioManager.instance.SFX.SetActive(true);
			AudioManager.instance.MUSIC.SetActive(true);
			PlayerPrefs.SetInt("AudioOn", 0);
			AudioBtn.text = LocalizedString.GetText("btn_opt05_ON");
		}
		AudioManager.playEffect("Click_generic");
	}
	
	public void YardMetriClick()
	{
		AudioManager.playEffect("Click_generic");
		if(PlayerPrefs.GetInt("Metri")== 0)
		{
			PlayerPrefs.SetInt("Metri",1);
			MetricBtn.text = LocalizedString.GetText("btn_opt06_yard");
		}
		else
		{
			PlayerPrefs.SetInt("Metri",0);
			MetricBtn.text = LocalizedString.GetText("btn_opt06_meter");
		}
	}
	public void BackClick()
	{
		MainMenuManager.instance.Back();
	}
	
	public void onlogout()
	{
        MainMenuManager.instance.pnl_Loading.SetActive(true);
        Dictionary<string,string> data = new Dictionary<string,string>();
        data.Add("profileImageUrl",string.Empty);
        PlayfabManager.Instance.saveNewPlayerData(data);

        // Subscribing before Logout lets onlogoutfb run when the logout completes; it unsubscribes
        // there so repeated logouts do not stack handlers.
        SPFacebook.OnLogOut += onlogoutfb;
        SPFacebook.Instance.Logout();
		
	}

    public void onUnlink()
    {
        MainMenuManager.instance.pnl_Loading.SetActive(true);
        // The loading panel stays up until onUnlinked receives the result.
        PlayfabManager.Instance.UnlinkFbAccount(onUnlinked);
    }

    public void onUnlinked(bool results)
    {
        Debug.Log("OptionMenuManager onUnlinked " + results);
        // On failure only the loading panel is hidden; on success the flow continues exactly like
        // onlogout.
        if (results)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("profileImageUrl", string.Empty);
            PlayfabManager.Instance.saveNewPlayerData(data);

            SPFacebook.OnLogOut += onlogoutfb;
            SPFacebook.Instance.Logout();
        }
        else
        {
            MainMenuManager.instance.pnl_Loading.SetActive(false);
        }
       
        
    }

    public void onlogoutfb()
    {
		Debug.Log ("OptionMenuManager onlogout ");
		SPFacebook.OnLogOut -= onlogoutfb;
		FacebookManager.IsUserInfoLoaded = false;
		FacebookManager.IsAuntificated = false;
        FacebookManager.IsUserimage = false;
        // Destroys the Managers object and reloads scene 0 in Single mode, restarting the game
        // with the Facebook flags already cleared.
        GameObject allObject = GameObject.Find("Managers");
        Destroy(allObject);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }
}
