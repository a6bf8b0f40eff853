/*
 * Fills the full profile page. Update refreshes the coin and buck counts, the experience bar and
 * the Facebook picture every frame. OnEnable sets the achievement badge, sends the view analytics
 * event, writes the match statistics through UpdateStats and loads each achievement preview
 * sprite. The shortcut buttons send their own analytics event before moving to the coin shop,
 * bucks shop or achievements page.
 */
using UnityEngine;

public class ProfileManager : MonoBehaviour 
{
	[Header("player data")]
	public UI2DSprite sprPlayerProfle;
	public UILabel lblName;
	public UILabel lblBucks;
	public UILabel lblCoin;
    public UILabel lblLevel;
    public UILabel lblxp;
    public UI2DSprite xpBar;
    public UILabel PlayerID;
	
	
	[Header("match data")]
	public UILabel lblWon;
	public UILabel lblPercWon;
	public UILabel perfectHit;
	public UILabel targhetHit;
	public UILabel lblPlayerLevel;
	
	public GameObject AchivementPrewPrefab;
	public UIScrollView _Scroll;
	public UIGrid _Grid;
	
	public GameObject IconAchivements;
	
	public GameObject[] listaAchivement;



	void Start () 
	{
	}
	
	void Update () 
	{

        // Nothing is refreshed until DataManager.Instance is set.
        if (DataManager.Instance)
        {
            lblCoin.text = "" + DataManager.Instance.playerData.curr1;
            lblBucks.text = "" + DataManager.Instance.playerData.curr2;
            float tempFloat;
            tempFloat = (float)PlayerData.Instance.xpPoint / (float)PlayerData.XpForLEvelUp();
            // A zero ratio still shows a 0.01 sliver of the bar.
            if (tempFloat == 0)
                tempFloat = 0.01f;
            xpBar.fillAmount = tempFloat;

            if (FacebookManager.instance.profileImage)
            {
                sprPlayerProfle.sprite2D =FacebookManager.instance.profileImage;
                

            }
        }
		
		
	}
	
	void OnEnable()
	{
		IconAchivements.SetActive(false);
		foreach(AchievementData value in AchievementData.objectList.Values)
		{
			if(value.state == AchievementState.unlocked)
			{
				IconAchivements.SetActive(true);
				break;
			}
		}
		
		AnaliticsManager.SendDesignEvent("USERPROFILE:View");
		
		UpdateStats();
        int i=0;
        GameObject go;
        while (i < listaAchivement.Length)
        {
            go = listaAchivement[i];
            
            // The sprite name for preview i comes from lastForAchivemnts[i], so that list needs at
            // least as many entries as listaAchivement.
            StartCoroutine(LoadAssetBundles.insance.setSprite("icone", AchivementChecker.instance.lastForAchivemnts[i], go.GetComponent<UI2DSprite>() ));

            i++;
        }
	}
	
	
	public void UpdateStats()
	{
		if(PlayerData.Instance!=null)
		{
			// Falls back to the player id when no name is stored.
			if(DataManager.Instance.playerData.name != string.Empty)
			{
        	  lblName.text = PlayerData.Instance.name;
			}
			else
			{
				lblName.text = PlayerData.Instance.playerId;
			}
		
			// The Level prefix is a fixed string and is not localized.
			lblLevel.text = "Level: "+ PlayerData.Instance.level;
            lblxp.text = "" + PlayerData.Instance.xpPoint + "/" + PlayerData.XpForLEvelUp();
            lblWon.text = "" + PlayerData.Instance.matchWon + "/" + PlayerData.Instance.matchPlayed;

            float temp;
            // With no matches played, the win rate shows 100 instead of dividing by zero.
            if (PlayerData.Instance.matchPlayed == 0)
            {
                temp = 100;
            }
            else
            {
                temp = (float)PlayerData.Instance.matchWon / (float)PlayerData.Instance.matchPlayed * 100;
            }
                                    
			// The percentage is truncated, not rounded: 2 wins out of 3 matches gives 66.67 and
			// shows 66 %.
			int avg = (int)temp;
			lblPercWon.text =""+avg+" %";
			perfectHit.text =""+PlayerData.Instance.perfectHit;
			targhetHit.text =""+PlayerData.Instance.targhetHit+"/"+PlayerData.Instance.totalShoot;
			lblPlayerLevel.text =""+PlayerData.Instance.level;

            string s = LocalizedString.GetText("lbl_server_ID");
            // The bracketed codes are NGUI color markup around the localized caption, with [-]
            // ending the color.
            PlayerID.text = "[c3b877]" + s + "[-]  " + DataManager.Instance.playerData.playerId;
            
		}
	}
	
	
	//metodo OnclickButton per la prebalazione dello acquisto monete..
	public void OnCoinsStoreClick()
	{
		AnaliticsManager.SendDesignEvent("USERPROFILE:CoinsShortcut");
        MainMenuManager.instance.gotoPage(navPosition.coinShop);
    }
	
	
	//metodo OnclickButton per la prebalazione dello acquisto monete..
	public void OnBuckStoreClick()
	{
		AnaliticsManager.SendDesignEvent("USERPROFILE:BucksShortcut");
        MainMenuManager.instance.gotoPage(navPosition.bucksShop);
	}
	
	public void BackClick()
    {
		MainMenuManager.instance.Back();
    }
	
	public void OnAchivementClick()
	{
		AnaliticsManager.SendDesignEvent("USERPROFILE:Achievements");
		MainMenuManager.instance.gotoPage(navPosition.Achivements);
	}
}
