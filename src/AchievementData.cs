/*
 * Describes one achievement (texts, icon, target quantity, coin and buck rewards, store ids) and
 * holds its state. complete and collect forward to static helpers that set the state to unlocked
 * or collected and then save through DataManager. When DataManager.Instance tests false, the state
 * is left unchanged and nothing is saved.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementData {

	public string id;
	public string name;
	public string icon = string.Empty;
	public string desclocked = "Ach001Lock";
	public string descunlocked = "Ach001Unlock";
	public AchievementState state;
	public string category = "PerfectCenter";
	public int quantity = 100;
	public int rewardcoins= 1000;
	public int rewardbucks= 10;
	public string	playstore = string.Empty;
	public string	appstore = string.Empty;
	public string params1 = string.Empty;
	public string weaponcat = string.Empty;

	/// <summary>
	/// Shared lookup of achievements by string key.
	/// </summary>
	public static Dictionary<string, AchievementData> objectList;

	public AchievementData(){}

	public string toString() {
		return "" + id + " - " + name;
	}

	public void complete() {
		CompleteAcheivement (this);
	}
	
	public static void CompleteAcheivement(AchievementData acData) {
		if (DataManager.Instance) {
			acData.state = AchievementState.unlocked;
			DataManager.Instance.saveAchivementData ();
		}
	}

	public void collect() {
		CollectAcheivement (this);
	}

	public static void CollectAcheivement(AchievementData acData) {
		if (DataManager.Instance) {
			acData.state = AchievementState.collected;
			DataManager.Instance.saveAchivementData ();
		}
	}
}
