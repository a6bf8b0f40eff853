/*
 * Holds the player's profile, two currencies, XP, level and match statistics, plus static helpers
 * that change them. The constructor registers the object as the static Instance that those helpers
 * read. Most helpers also go through DataManager.Instance for the weapon list, currency
 * bookkeeping, stats and the current scenario. XP carries over across level-ups using the
 * PlayerLevelData table.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

public class PlayerData {

	public static PlayerData Instance;

	public string playerId;
	public string fbId;
	public string email = string.Empty;
	public string name = string.Empty;
	public string ProfileImageUrl = string.Empty;
	public Sprite profileImage;
	public int curr1;
	public int curr2;
	public int xpPoint;

	public string tryWeaponId = string.Empty;
	public string tempTrainingweaponId = string.Empty;

	private int Level = 1;

	public int matchPlayed;
	public int matchWon;
	public int perfectHit;
	public int totalShoot;
	public int targhetHit;
	public int gloalChartPoint;
	public int NumberOfSpin;

	public string ecquippedWeaponId;
	public string currentWeaponId;
	
	public PlayerData() {
		// Set through the property so the clamp applies; the last PlayerData built becomes
		// Instance.
		level = 1;
		Instance = this;
	}

	public int level
	{
		get { return Level; }
		set { 
			Level = value;
			// Keeps level in 1..LevelMax-1: with LevelMax 50, setting 60 stores 49 and setting 0
			// stores 1.
			if( Level >= PlayerLevelData.LevelMax ) {
				Level = PlayerLevelData.LevelMax-1;
			}
			if( Level <= 0 ) {
				Level = 1;
			}
		}
	}
	
	public static PlayerWeaponData ecquippedWeaponData
	{
		get { 
			if( Instance == null ) {
				return null;
			}
			// An equipped id that is not in the owned list is replaced by the base weapon id,
			// which must itself be in the list.
			if( !DataManager.Instance.PlayerWaponDataList.ContainsKey(Instance.ecquippedWeaponId) ) {
				Instance.ecquippedWeaponId = PlayerWeaponData.BaseWeaponId;
			}
			return DataManager.Instance.PlayerWaponDataList[Instance.ecquippedWeaponId]; 
		}
	}

	public static PlayerWeaponData currenPlayerWeaponData(string id)
	{
		if( Instance == null ) {
			return null;
		}
		return DataManager.Instance.PlayerWaponDataList[id]; 
	}

	public void resetTrainingData()
	{
		// Acts only while a trial weapon is set, restoring the weapon id saved in
		// tempTrainingweaponId and clearing both.
		if( tryWeaponId != string.Empty ) {
			Instance.ecquippedWeaponId = Instance.tempTrainingweaponId;
			tryWeaponId = string.Empty;
			Instance.tempTrainingweaponId = string.Empty;
		}
	}

	public static bool useMoney(int ammount, CurrencyType _curr, string itemType = "none", string itemId = "") {
		switch(_curr) {
		case CurrencyType.Curr1 :
				// Deducts only when the balance covers the amount; otherwise, and for any other
				// currency type, nothing changes and false is returned.
				if(Instance.curr1 >= ammount){
					Instance.curr1 = Instance.curr1 - ammount;
					DataManager.Instance.subtractCurrency(_curr, ammount);
					return true;
				}
				return false;
		case CurrencyType.Curr2 :
			if(Instance.curr2 >= ammount){
				Instance.curr2 = Instance.curr2 - ammount;
				DataManager.Instance.subtractCurrency(_curr, ammount);
				return true;
			}
			return false;
		default :
			return false;
		}
	}

	public static void addMoney(int ammount, CurrencyType _curr, string itemType = "none", string itemId = "") {
		switch(_curr) {
		case CurrencyType.Curr1 :
			Instance.curr1 = Instance.curr1 + ammount;
			break;
		case CurrencyType.Curr2 :
			Instance.curr2 = Instance.curr2 + ammount;
			break;
		default :
			break;
		}
		// Called for every currency type, including ones the switch leaves unchanged locally.
		DataManager.Instance.addCurrency(_curr, ammount);
	}

	/// <summary>
	/// Carries surplus XP across several levels: 250 XP with 100 needed for the next and 120 for
	/// the one after yields two level-ups and 30 left. At the top level the XP is kept.
	/// </summary>
	public bool addXP(int ammount) {
		bool retu = false;
		Instance.xpPoint = Instance.xpPoint + ammount;

		// Each pass pays the cost of the next level, re-read after the increment; XpForLEvelUp
		// reads DataManager.Instance.playerData, so that must be this same Instance.
		while(Instance.xpPoint >= XpForLEvelUp() && Instance.level < PlayerLevelData.LevelMax-1) {
			Instance.xpPoint = Instance.xpPoint - XpForLEvelUp();
			Instance.level = Instance.level + 1;
			retu = true;
			OneSignalPushManager.sendTag("PlayerLevel", "" + Instance.level);
		}
		// Runs once per call, even when no level was gained; the result is true if at least one
		// level was gained.
		DataManager.Instance.updatePlayerStats();
		return retu;
	}

	public static int XpForLEvelUp()
	{
		return PlayerLevelData.objectList[DataManager.Instance.playerData.level+1].XP_Required;
	}

	public static int XpForLEvelUp(int level)
	{
		int retu = PlayerLevelData.objectList[level].XP_Required;
		return retu;
	}

	public static int XpGained(int stato)
	{
		int retu = 0;
		switch(stato) {
		case (int)ScenarioType.win:
			retu = DataManager.Instance.CurrentScenarioData.win_xp;
			break;
		case (int)ScenarioType.lose:
			retu = DataManager.Instance.CurrentScenarioData.lose_xp;
			break;
		case (int)ScenarioType.draw:
			retu =DataManager.Instance.CurrentScenarioData.pareggio_xp;
			break;
		}
		return retu;
	}

	public static Vector2 LevelUpReward()
	{
		Vector2 retu = new Vector2();

		// Reads the row of the current level, so after a level-up it gives the reward of the level
		// just reached.
		retu.x = PlayerLevelData.objectList[DataManager.Instance.playerData.level].Reward_Coins;
		retu.y = PlayerLevelData.objectList[DataManager.Instance.playerData.level].Reward_Bucks;
		return retu;
	}
}
