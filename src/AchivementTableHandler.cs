/*
 * Fills one achievement row from an AchievementData and handles that row's redeem button.
 * setAchivement picks one of three layouts by state. Unlocked rows show the unlocked text, the
 * reward amounts and the redeem button. Collected rows show a check and hide the rewards. Every
 * other state shows the locked text, the rewards and a locked variant of the icon. CollectBtn
 * works on the tempData stored by the last setAchivement call: it collects it, refreshes the
 * holder's grid, credits each positive reward, sends analytics and then writes a PlayFab player
 * event.
 */
using UnityEngine;
using System.Collections.Generic;
using GameAnalyticsSDK;
using PlayFab;
using PlayFab.ClientModels;

public class AchivementTableHandler : MonoBehaviour
{
	public UI2DSprite Icon;
	public UILabel lblTitle;
	public UILabel lblText;
	public GameObject btnRedeem;
	public UILabel lblPrizeBucks;
	public UILabel lblPrizeCoins;
	public GameObject sprCheck;
	public GameObject sfondo_Unlock;
	public GameObject sfondo_Lock;
	public GameObject RewardBucks;
	public GameObject RewardCoins;

	private bool Unloked,Collected;
	public GameObject Popup;
	public AchievementData tempData;

	public GameObject AchivementHolder;
	public GameObject BucksHolder;
	public GameObject CoinsHolder;
	public GameObject AnimationLayer;

	void Start()
	{
	}
	
	public void setAchivement(AchievementData _Data)
	{
		tempData=_Data;
		lblTitle.text = LocalizedString.GetText (_Data.name);

		if(_Data.state == AchievementState.unlocked) //sbloccato
		{
			// An unlocked row sets the "AchiToRedeem" pref to 1, and nothing in this class sets it
			// back.
			PlayerPrefs.SetInt("AchiToRedeem",1);
			lblText.text = LocalizedString.GetText(_Data.descunlocked);
			sfondo_Unlock.SetActive(true);
			sfondo_Lock.SetActive(false);

			// A reward of zero or less blanks its label and deactivates its reward object; no
			// branch of this method activates RewardBucks or RewardCoins again.
			if(_Data.rewardbucks > 0 )
			{
				lblPrizeBucks.text = string.Empty + _Data.rewardbucks;
			}
			else
			{
				lblPrizeBucks.text = string.Empty;
				RewardBucks.SetActive(false);
			}

			if(_Data.rewardcoins > 0 )
			{
				lblPrizeCoins.text = string.Empty + _Data.rewardcoins;
			}
			else
			{
				lblPrizeCoins.text = string.Empty;
				RewardCoins.SetActive(false);
			}

			btnRedeem.SetActive(true);
			sprCheck.SetActive(false);

			
			// The icon is loaded by a coroutine from the "icone" bundle, so it appears after this
			// method returns.
			StartCoroutine(LoadAssetBundles.insance.setSprite("icone", tempData.icon, Icon));
		}
		else if(_Data.state == AchievementState.collected)
		{
			lblText.text = LocalizedString.GetText(_Data.descunlocked);
			sfondo_Unlock.SetActive(true);
			sfondo_Lock.SetActive(false);

			sprCheck.SetActive(true);
			RewardBucks.SetActive (false);
			RewardCoins.SetActive (false);
			btnRedeem.SetActive(false);
			StartCoroutine(LoadAssetBundles.insance.setSprite("icone", tempData.icon, Icon));
		}
		else
		{
			lblText.text = LocalizedString.GetText(_Data.desclocked);
			sfondo_Unlock.SetActive(false);
			sfondo_Lock.SetActive(true);
			sprCheck.SetActive(false);
			btnRedeem.SetActive(false);
	
			if(_Data.rewardbucks > 0 )
			{
				lblPrizeBucks.text = string.Empty + _Data.rewardbucks;
			}
			else
			{
				lblPrizeBucks.text = string.Empty;
				RewardBucks.SetActive(false);
			}
			
			if(_Data.rewardcoins > 0 )
			{
				lblPrizeCoins.text = string.Empty + _Data.rewardcoins;
			}
			else
			{
				lblPrizeCoins.text = string.Empty;
				RewardCoins.SetActive(false);
			}

			string icon;
			// The locked sprite name is the icon name plus "_locked"; for example, icon "target"
			// loads "target_locked".
			icon = tempData.icon + "_locked";
			StartCoroutine(LoadAssetBundles.insance.setSprite("icone", icon, Icon));
		}
	}

	public void CollectBtn()
	{
		// Renames this GameObject to "1_" plus the achievement id; for example, id "a7" gives
		// "1_a7".
		name = "1_" + tempData.id;
		AudioManager.playEffect ("Click_generic");
		
		tempData.collect();

		// The grid is refreshed after collect() so it is rebuilt from the updated data.
		AchivementHolder.GetComponent<AchivementHandler>().UpdateGrid();
		
		AnaliticsManager.SendDesignEvent ("USERPROFILE:AchievementRedeem:" + tempData.id);

		// The event body is built here from the reward values but is only sent at the end, after
		// the currencies have been credited.
		WriteClientPlayerEventRequest eventRequest = new WriteClientPlayerEventRequest();
		eventRequest.EventName = "raldavia_achievement_redeem";
		eventRequest.Body = new Dictionary<string, object>
		{
			{ "id", tempData.id },
			{ "coins", tempData.rewardcoins },
			{ "bucks", tempData.rewardbucks }
		};

		if (tempData.rewardcoins > 0)
		{
			PlayerData.addMoney(tempData.rewardcoins, CurrencyType.Curr1,"none", string.Empty);

			// This needs a scene object named "btn_Coins", which is looked up twice.
			AnimationCoin.createPartcleCoin(GameObject.Find ("btn_Coins"), GameObject.Find("btn_Coins").transform.position);

			AnaliticsManager.SendResourceEvent (GAResourceFlowType.Source, "coins", tempData.rewardcoins, "Achievements", tempData.id);
		}

		if (tempData.rewardbucks > 0)
		{
			PlayerData.addMoney(tempData.rewardbucks, CurrencyType.Curr2, "none", string.Empty);
			
			AnimationCoin.createPartclebuks(GameObject.Find ("btn_Bucks"), GameObject.Find("btn_Bucks").transform.position);

			AnaliticsManager.SendResourceEvent (GAResourceFlowType.Source, "bucks", tempData.rewardbucks, "Achievements", tempData.id);
		}


		// The result is only logged, and the rewards above are already credited whether or not
		// this call succeeds.
		PlayFabClientAPI.WritePlayerEvent(eventRequest, (result) =>
		                                  {
			Debug.Log("Playstream event OK");
		}, (error) =>
		                                  {
			Debug.Log("Playstream event KO");
		});
	}
}
