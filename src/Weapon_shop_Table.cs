/*
 * Drives one weapon card in the shop or weapon chooser. setState classifies the weapon into a
 * State from its static WeaponData and the player's PlayerWeaponData (null when not owned).
 * setGraphicsState then draws the title, five stat bars, background, badges and action button for
 * that state. The button's single click handler is rebuilt on each call and routes to onTryClick,
 * onUseClick or onRepairClick. Maintenance appears as a fill ratio in green, yellow and red bands,
 * drawn directly or through the increaseEnergiBar coroutine that RechargeAnimation starts.
 * OnEnable replays setState from the stored data, so a re-enabled card reflects current player
 * data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameAnalyticsSDK;

public class Weapon_shop_Table : MonoBehaviour
{
	[Header ("armi")]
	public UI2DSprite spr_Background;
	public UI2DSprite spr_Background_iron;
	public UI2DSprite spr_Background_acog;
	public UI2DSprite spr_Background_tele;
	public UI2DSprite spr_Background_iron_ecq;
	public UI2DSprite spr_Background_acog_ecq;
	public UI2DSprite spr_Background_tele_ecq;
	public UI2DSprite spr_Lock;
	public UI2DSprite spr_Weapon;
	public TweenColor repairIconAnimation;
	public UILabel lbl_Title;

	[Header ("dati armi")]
	public UILabel lbl_Precision;
	public UILabel lbl_Charging;
	public UILabel lbl_Range;
	public UILabel lbl_Zoom;
	public UILabel lbl_Reliability;
	public UI2DSprite brb_Precision;
	public UI2DSprite brb_Charging;
	public UI2DSprite brb_Range;
	public UI2DSprite brb_Zoom;
	public UI2DSprite brb_Reliability;
	public UI2DSprite brb_Category;

	[Header ("resto")]
	public UI2DSprite spr_Price;
	public UILabel lbl_Price;
	public UIButton btn_state;
	public UILabel Lbl_button;
	public UI2DSprite iconRepair;
	public UI2DSprite repairBar;
	public GameObject iconBroken;
	public UILabel lblbrokenCurent;
	public UI2DSprite iconNew;
	public UI2DSprite iconLvlUp;
	public StoreWeaponHandler stroreHandler;
	public ChooseWeaponHandler chooseHandler;
	[HideInInspector]
	public int _ID;
	[HideInInspector]
	public WeaponData weaponData;
	[HideInInspector]
	public PlayerWeaponData pwData;
	[HideInInspector]
	public State state;
	[HideInInspector]
	public GameObject manager;
	[HideInInspector]
	public bool isInGame;

	/// <summary>
	/// Card states; ownednew, lvlup and lvlupCurrent are also read from PlayerWeaponData.state, and
	/// lvlupCurrent is drawn like current plus the level-up badge.
	/// </summary>
	public enum State
	{
		nothave,
		tryable,
		owned,
		broken,
		current,
		ownednew,
		lvlup,
		lvlupCurrent
	}
	
	void Start ()
	{

	
	}

	/// <summary>
	/// Tints the plain background by category for unowned or tryable cards; it does not activate
	/// the background object.
	/// </summary>
	private void setColorNotHave ()
	{
		switch (weaponData.category) {
		case CategoryMode.iron:
			spr_Background.color = new Color (113f / 255f, 184f / 255f, 101f / 255f);			
			break;
		case CategoryMode.acog:
			spr_Background.color = new Color (250f / 255f, 168f / 255f, 70f / 255f);
			break;
		case CategoryMode.tele:
			spr_Background.color = new Color (0.6566265f, 149f / 255f, 252f / 255f);
			break;
		}
	}
	/// <summary>
	/// Hides the lock, if assigned, and all seven background objects, then turns on the one for the
	/// weapon's category: the equipped variant for current and lvlupCurrent, the plain category
	/// variant otherwise.
	/// </summary>
	public void setColor ()
	{
		if (spr_Lock) {	
			spr_Lock.gameObject.SetActive (false);
		}
		spr_Background_iron.gameObject.SetActive (false);
		spr_Background_acog.gameObject.SetActive (false);
		spr_Background_tele.gameObject.SetActive (false);
		spr_Background_iron_ecq.gameObject.SetActive (false);
		spr_Background_acog_ecq.gameObject.SetActive (false);
		spr_Background_tele_ecq.gameObject.SetActive (false);
		spr_Background.gameObject.SetActive (false);
		if (state == State.current || state == State.lvlupCurrent) {
			switch (weaponData.category) {
			case CategoryMode.iron:
				spr_Background_iron_ecq.gameObject.SetActive (true);
				break;
			case CategoryMode.acog:
				spr_Background_acog_ecq.gameObject.SetActive (true);
				break;
			case CategoryMode.tele:
				spr_Background_tele_ecq.gameObject.SetActive (true);
				break;
			}
		} else {
			switch (weaponData.category) {
			case CategoryMode.iron:
				spr_Background_iron.gameObject.SetActive (true);
				break;
			case CategoryMode.acog:
				spr_Background_acog.gameObject.SetActive (true);
				break;
			case CategoryMode.tele:
				spr_Background_tele.gameObject.SetActive (true);
				break;
			}
		}
	}


	private void OnEnable ()
	{
		// Nothing happens until setState has stored weaponData at least once.
		if (weaponData != null) {
			if (pwData != null) {
				setState (weaponData, pwData);
			} else {
				// Without player data, the card is tryable only in training mode; in any other
				// mode it is shown as not owned.
				if (GameManager.gameMode == GameMode.training) {
					setState (weaponData, null, true);
				} else {
					setState (weaponData);
				}
			}
		}
	}

	public void setGraphicsState ()
	{

		// titolo
		RarityData _rarity = RarityData.objectList [weaponData.rarity];
		// NGUI color markup: the rarity color in square brackets tints the title text that follows
		// it.
		string _rCol = "[" + _rarity.color + "]";
		string _title = LocalizedString.GetText (_rarity.name);

		lbl_Title.text = _rCol + weaponData.name + " - " + _title;

		// icona categoria
		if (brb_Category) {
			// The default keeps the icon name valid if the category matches no case; the name is a
			// sprite name inside the "icone" bundle.
			string _name = "Tele";
			
			switch (weaponData.category) {
			case CategoryMode.iron:
				_name = "Iron";
				StartCoroutine (LoadAssetBundles.insance.setSprite ("ironweapons", weaponData.menuicon, spr_Weapon));
			break;
			case CategoryMode.tele:
				_name = "Tele";
				StartCoroutine (LoadAssetBundles.insance.setSprite ("teleweapons", weaponData.menuicon, spr_Weapon));
			break;
			case CategoryMode.acog:
				_name = "Acog";
				StartCoroutine (LoadAssetBundles.insance.setSprite ("acogweapons", weaponData.menuicon, spr_Weapon));
			break;
			}
			
			StartCoroutine (LoadAssetBundles.insance.setSprite ("icone", _name, brb_Category));
		}

		// stats
		string valueString;
		
		// precisione
		
		if (pwData == null) {
			
			// Unowned weapons show base values. Each fill is the minimum-level stat divided by the
			// span between the global max and min, so a stat equal to half the span fills half the
			// bar.
			valueString = LocalizedString.GetText ("lbl_wea_txt_05");
			lbl_Precision.text = "" + weaponData.precision + valueString;
			brb_Precision.fillAmount = WeaponPrecisionData.objectList [weaponData.precisionmin].percentage / (MaxWeaponValue.PrecisionMax - MaxWeaponValue.PrecisionMin);
			brb_Precision.color = Color.green;
			
		} else {
			
			valueString = LocalizedString.GetText ("lbl_wea_txt_05");
			lbl_Precision.text = "" + pwData.precisionPercentage + valueString;
			brb_Precision.fillAmount = pwData.precisionPercentage / (MaxWeaponValue.PrecisionMax - MaxWeaponValue.PrecisionMin);
			
			// Red marks a player value equal to the table entry at precisionmax; any other value
			// stays green.
			if (pwData.precisionValue == WeaponPrecisionData.objectList [weaponData.precisionmax].percentage) {
				brb_Precision.color = new Color (1f, 0f, 0f);
			} else {
				brb_Precision.color = Color.green;
			}
			
		}
		
		// ricarica
		
		if (pwData == null) {
			
			valueString = LocalizedString.GetText ("lbl_wea_txt_02");
			lbl_Charging.text = "" + weaponData.time + valueString;
			brb_Charging.fillAmount = weaponData.timemin / (MaxWeaponValue.TimeMax - MaxWeaponValue.TimeMin);
			brb_Charging.color = Color.green;
			
		} else {
			
			valueString = LocalizedString.GetText ("lbl_wea_txt_02");
			lbl_Charging.text = "" + pwData.timeLevel + valueString;
			brb_Charging.fillAmount = pwData.timeLevel / (MaxWeaponValue.TimeMax - MaxWeaponValue.TimeMin);
			
			// Both sides are rounded to hundredths before comparing, so times that differ only
			// past the second decimal, such as 1.499999 and 1.5 (both 150), count as equal.
			if (Mathf.Round (pwData.timeLevel * 100f) == Mathf.Round (weaponData.timemax * 100f)) {
				brb_Charging.color = new Color (1f, 0f, 0f);
			} else {
				brb_Charging.color = Color.green;
			}
			
		}
		
		//rilevamento
		if (pwData == null) {
			float range = WeaponRangeData.objectList [weaponData.rangemin].range;
			
			// PlayerPrefs "Metri" at 0 (also when missing, since GetInt defaults to 0) shows
			// meters; any other value converts with yardConversione and floors to a whole number.
			if (PlayerPrefs.GetInt ("Metri") == 0) {
				valueString = LocalizedString.GetText ("lbl_wea_txt_03");
				lbl_Range.text = "" + range + valueString;
			} else {
				valueString = LocalizedString.GetText ("lbl_wea_txt_03_y"); 
				range = Mathf.Floor (range * DataManager.Instance.yardConversione);
				lbl_Range.text = "" + range + valueString;
			}
			
			brb_Range.fillAmount = WeaponRangeData.objectList [weaponData.rangemin].range / (MaxWeaponValue.RangeMax - MaxWeaponValue.RangeMin);
			brb_Range.color = Color.green;
			
		} else {
			float range = pwData.rangePercentage;
			
			if (PlayerPrefs.GetInt ("Metri") == 0) {
				valueString = LocalizedString.GetText ("lbl_wea_txt_03");
				lbl_Range.text = "" + range + valueString;
			} else {
				valueString = LocalizedString.GetText ("lbl_wea_txt_03_y");
				range = Mathf.Floor (range * DataManager.Instance.yardConversione);
				lbl_Range.text = "" + range + valueString;
			}
			
			brb_Range.fillAmount = pwData.rangePercentage / (MaxWeaponValue.RangeMax - MaxWeaponValue.RangeMin);
			
			// This test uses the unconverted range, so the unit setting never changes the bar
			// color.
			if (pwData.rangePercentage == WeaponRangeData.objectList [weaponData.rangemax].range) {
				brb_Range.color = new Color (1f, 0f, 0f);
			} else {
				brb_Range.color = Color.green;
			}
			
		}
		
		// zoom
		if (pwData == null) {
			
			valueString = LocalizedString.GetText ("lbl_wea_txt_04");
			lbl_Zoom.text = "" + WeaponZoomData.objectList [weaponData.zoommin].percentage + valueString;
			brb_Zoom.fillAmount = WeaponZoomData.objectList [weaponData.zoommin].value / (MaxWeaponValue.ZoomMax - MaxWeaponValue.ZoomMin);
			brb_Zoom.color = Color.green;
			
		} else {
			
			valueString = LocalizedString.GetText ("lbl_wea_txt_04");
			lbl_Zoom.text = "" + pwData.zoomPercentage + valueString;
			// The label shows the zoom percentage, while the bar and the red test use zoomValue.
			brb_Zoom.fillAmount = pwData.zoomValue / (MaxWeaponValue.ZoomMax - MaxWeaponValue.ZoomMin);
			
			if (pwData.zoomValue == WeaponZoomData.objectList [weaponData.zoommax].value) {
				brb_Zoom.color = new Color (1f, 0f, 0f);
			} else {
				brb_Zoom.color = Color.green;
			}
			
		}
		
		// affidabilita
		
		if (pwData == null) {
			
			valueString = LocalizedString.GetText ("lbl_wea_txt_05");
			lbl_Reliability.text = "" + WeaponReliabilityData.objectList [weaponData.reliabilitymin].percentage + valueString;

			brb_Reliability.fillAmount = WeaponReliabilityData.objectList [weaponData.reliabilitymin].percentage / (MaxWeaponValue.ReliabilityMax - MaxWeaponValue.ReliabilityMin);
			brb_Reliability.color = Color.green;
			
		} else {
			
			valueString = LocalizedString.GetText ("lbl_wea_txt_05");
			lbl_Reliability.text = "" + pwData.reliabilityPercentage + valueString;
			brb_Reliability.fillAmount = pwData.reliabilityPercentage / (MaxWeaponValue.ReliabilityMax - MaxWeaponValue.ReliabilityMin);
			
			// Reliability compares against the table's value field, while the label and fill use
			// the percentage.
			if (pwData.reliabilityValue == WeaponReliabilityData.objectList [weaponData.reliabilitymax].value) {
				brb_Reliability.color = new Color (1f, 0f, 0f);
			} else {
				brb_Reliability.color = Color.green;
			}
			
		}
		
		// Resets the optional elements to a neutral baseline, so the state switch below only turns
		// on what its state needs. Without this, a reused card would keep the badges and price
		// from its previous state.
		spr_Price.gameObject.SetActive (false);
		btn_state.gameObject.SetActive (true);
		iconNew.gameObject.SetActive (false);
		iconLvlUp.gameObject.SetActive (false);	
		if (iconBroken) {
			iconBroken.SetActive (false);
		}
		iconRepair.gameObject.SetActive (true);
		// A fresh list drops the previous handler, so repeated setGraphicsState calls never stack
		// several click delegates.
		btn_state.onClick = new List<EventDelegate> ();
		
		switch (state) {
			
		case (State.nothave):
			setColorNotHave ();
			btn_state.gameObject.SetActive (false);
			lblbrokenCurent.text = LocalizedString.GetText ("");
			iconRepair.gameObject.SetActive (false);
			break;
			
		// Trying needs no ownership, so the maintenance icon is hidden and the button calls
		// onTryClick by name through an NGUI EventDelegate.
		case (State.tryable):
			setColorNotHave ();
			iconRepair.gameObject.SetActive (false);
			btn_state.gameObject.SetActive (true);
			Lbl_button.text = LocalizedString.GetText ("btn_try");
			btn_state.onClick.Add (new EventDelegate (this, "onTryClick"));
			lblbrokenCurent.text = LocalizedString.GetText ("arma_state_01");
			break;
			
		case (State.owned):
			setColor ();
			btn_state.gameObject.SetActive (true);
			Lbl_button.text = LocalizedString.GetText ("btn_ecquip");
			btn_state.onClick.Add (new EventDelegate (this, "onUseClick"));
			lblbrokenCurent.text = LocalizedString.GetText ("");
			break;
			
			
		case (State.broken):
			setColor ();
		
			// In-game cards show the broken state without a repair button or price. Outside the
			// game, the price uses bucks whenever bucksfullrecharge is nonzero and coins
			// otherwise, matching the choice in onRepairClick.
			if (!isInGame) {
					               
				if (weaponData.bucksfullrecharge != 0) {
					StartCoroutine (LoadAssetBundles.insance.setSprite ("icone", "store_bucks_01", spr_Price));
					spr_Price.gameObject.SetActive (true);
					lbl_Price.text = "" + weaponData.bucksfullrecharge;
				} else {
					spr_Price.gameObject.SetActive (true);
					lbl_Price.text = "" + weaponData.coinsfullrecharge;
						
				}
			
					
				btn_state.gameObject.SetActive (true);
				Lbl_button.text = LocalizedString.GetText ("btn_repair");
				btn_state.onClick.Add (new EventDelegate (this, "onRepairClick"));

			} else {
				btn_state.gameObject.SetActive (false);
			}
				
			if (iconBroken) {
				iconBroken.SetActive (true);
			}
			// The tween fades the repair icon between opaque and transparent red.
			repairIconAnimation.PlayForward ();
			repairIconAnimation.from = Color.red;
			repairIconAnimation.to = new Color (1f, 0, 0, 0);
			repairIconAnimation.gameObject.GetComponent<UI2DSprite> ().color = Color.red;
			lblbrokenCurent.text = LocalizedString.GetText ("arma_state_01");
			break;
				
		case (State.current):
			setColor ();
			btn_state.gameObject.SetActive (false);
			repairIconAnimation.gameObject.GetComponent<UI2DSprite> ().color = Color.green;
			lblbrokenCurent.text = LocalizedString.GetText ("arma_state_02");
			break;
		
		case (State.ownednew):
			this.setColor ();
			btn_state.gameObject.SetActive (true);
			Lbl_button.text = LocalizedString.GetText ("btn_ecquip");
			btn_state.onClick.Add (new EventDelegate (this, "onUseClick"));
			lblbrokenCurent.text = LocalizedString.GetText ("");
			iconNew.gameObject.SetActive (true);
			break;
		case (State.lvlup):
			setColor ();
			btn_state.gameObject.SetActive (true);
			Lbl_button.text = LocalizedString.GetText ("btn_ecquip");
			btn_state.onClick.Add (new EventDelegate (this, "onUseClick"));
			lblbrokenCurent.text = LocalizedString.GetText ("");
			iconLvlUp.gameObject.SetActive (true);
			break;
		case (State.lvlupCurrent):
			setColor ();
			btn_state.gameObject.SetActive (false);
			repairIconAnimation.gameObject.GetComponent<UI2DSprite> ().color = Color.green;
			lblbrokenCurent.text = LocalizedString.GetText ("arma_state_02");
			iconLvlUp.gameObject.SetActive (true);
			break;
		default:
			setColor ();
			lblbrokenCurent.text = LocalizedString.GetText ("");
			btn_state.gameObject.SetActive (false);
			iconRepair.gameObject.SetActive (false);
			break;
		}

		// Basic weapons never show maintenance, whatever their state.
		if (weaponData.basicweapon == 1) {
			iconRepair.gameObject.SetActive (false);
		}
		
		// MANTENIMENTO
		if (iconRepair.gameObject.activeInHierarchy && weaponData.basicweapon != 1) {
			// Runs only in states that left iconRepair active (broken, current, owned, ownednew,
			// lvlup, lvlupCurrent), each of which requires pwData. The bands match the rest of the
			// file: above 0.5 green, above 0.25 yellow, else red. For example, 20 of 100 gives
			// 0.2, which is red, and the tween sprite takes the same color.
			float tempFloat = (float)pwData.maintenance / (float)WeaponData.wapons [weaponData.id].maintenance;
			iconRepair.color = new Color (1f, 0f, 0f);
			repairBar.fillAmount = tempFloat;
			if (tempFloat > 0.5f) {
				iconRepair.color = Color.green;
				repairBar.color = Color.green;
				repairIconAnimation.gameObject.GetComponent<UI2DSprite> ().color = Color.green;
			} else if (tempFloat > 0.25f) {
				iconRepair.color = Color.yellow;
				repairBar.color = Color.yellow;	
				repairIconAnimation.gameObject.GetComponent<UI2DSprite> ().color = Color.yellow;
			} else {
				iconRepair.color = Color.red;
				repairBar.color = Color.red;
				repairIconAnimation.gameObject.GetComponent<UI2DSprite> ().color = Color.red;
			}
		}
	}

	/// <summary>
	/// The order of the tests sets precedence. No player data gives tryable or nothave. Zero or
	/// negative maintenance gives broken, even for the equipped weapon, and also writes broken back
	/// into pwData. Next, the equipped weapon is current unless it is already lvlupCurrent. Then
	/// the stored ownednew, lvlup and lvlupCurrent states apply, and anything else is owned.
	/// </summary>
	public void setState (WeaponData _wpData, PlayerWeaponData _pwpData = null, bool tryable = false)
	{
		weaponData = _wpData;
		pwData = _pwpData;
		if (pwData == null) {
			if (tryable) {
				state = State.tryable;
			} else {
				state = State.nothave;
			}
		} else if (pwData.maintenance <= 0) {
			pwData.state = State.broken;
			this.state = State.broken;
		} else if (PlayerData.Instance.ecquippedWeaponId == pwData.weaponId && pwData.state != State.lvlupCurrent) {
			this.state = State.current;
		} else if (pwData.state == State.ownednew) {
			state = State.ownednew;
			// Sets the NewWeapon preference for new or upgradable weapons; this method never
			// clears it.
			PlayerPrefs.SetInt ("NewWeapon", 1);
		} else if (pwData.state == State.lvlup) {
			this.state = State.lvlup;
			PlayerPrefs.SetInt ("NewWeapon", 1);
		} else if (pwData.state == State.lvlupCurrent) {
			this.state = State.lvlupCurrent;		
		} else {
			this.state = State.owned;
		}
		setGraphicsState ();		
	}


	/// <summary>
	/// Repairs cost bucks when bucksfullrecharge is nonzero, otherwise coins. With enough balance
	/// (an equal amount is enough), it stops the icon tween, calls repairWeapon, raises the overall
	/// and per-category maintenance achievements by one and logs a currency sink. With too little,
	/// it asks MainMenuManager for the no-currency popup of that currency.
	/// </summary>
	public void onRepairClick ()
	{
		AudioManager.playEffect ("Click_generic");
		if (weaponData.bucksfullrecharge != 0) {
			if (PlayerData.Instance.curr2 >= weaponData.bucksfullrecharge) {
				repairIconAnimation.enabled = false;
				pwData.repairWeapon (weaponData.bucksfullrecharge, CurrencyType.Curr2);
				AchivementChecker.instance.SetValue (AchievementTipe.Esegui_X_Manutenzioni, 1, "");
				switch (weaponData.category) {
				case CategoryMode.acog:
					AchivementChecker.instance.SetValue (AchievementTipe.Esegui_X_Manutenzioni_acog, 1, "");
					break;
				case CategoryMode.iron:
					AchivementChecker.instance.SetValue (AchievementTipe.Esegui_X_Manutenzioni_iron, 1, "");
					break;
				case CategoryMode.tele:
					AchivementChecker.instance.SetValue (AchievementTipe.Esegui_X_Manutenzioni_tele, 1, "");
					break;
				}
				AnaliticsManager.SendResourceEvent (GAResourceFlowType.Sink, "bucks", weaponData.bucksfullrecharge, "Weapons", pwData.weaponId);
			} else {
				MainMenuManager.instance.popUpNoCur (CurrencyType.Curr2);
			}
		} else {
			if (PlayerData.Instance.curr1 >= weaponData.coinsfullrecharge) {
				repairIconAnimation.enabled = false;
				pwData.repairWeapon (weaponData.coinsfullrecharge, CurrencyType.Curr1);
				AchivementChecker.instance.SetValue (AchievementTipe.Esegui_X_Manutenzioni, 1, "");
				switch (weaponData.category) {
				case CategoryMode.acog:
					AchivementChecker.instance.SetValue (AchievementTipe.Esegui_X_Manutenzioni_acog, 1, "");
					break;
				case CategoryMode.iron:
					AchivementChecker.instance.SetValue (AchievementTipe.Esegui_X_Manutenzioni_iron, 1, "");
					break;
				case CategoryMode.tele:
					AchivementChecker.instance.SetValue (AchievementTipe.Esegui_X_Manutenzioni_tele, 1, "");
					break;
				}
				AnaliticsManager.SendResourceEvent (GAResourceFlowType.Sink, "coins", weaponData.coinsfullrecharge, "Weapons", pwData.weaponId);
			} else {
				MainMenuManager.instance.popUpNoCur (CurrencyType.Curr1);
			}
		}	
	}

	/// <summary>
	/// Equips the weapon via selectWeapon and logs the choice, then leaves the screen: through the
	/// store handler's BackClick when it is set, otherwise through the chooser's nextBtn.
	/// </summary>
	public void onUseClick (bool showAna = true)
	{
		AudioManager.playEffect ("Item_Select_ALT");
		pwData.selectWeapon ();
		AnaliticsManager.SendDesignEvent ("WEAPONS:Select:" + pwData.weaponId);
		
		if (stroreHandler != null) {
			stroreHandler.BackClick ();
		} else if (chooseHandler != null) {
			// Looks up the chooser scene-wide instead of using chooseHandler; the null check only
			// decides whether to advance.
			FindObjectOfType<ChooseWeaponHandler> ().nextBtn ();
		}
	}

	/// <summary>
	/// Recolors the repair icon and bar from current maintenance with the same thresholds, without
	/// touching the tween sprite; pwData must be set.
	/// </summary>
	public void UpdateMaintenaceGraphic ()
	{
		float tempFloat = (float)pwData.maintenance / (float)WeaponData.wapons [weaponData.id].maintenance;
		iconRepair.color = new Color (1f, 0f, 0f);
		repairBar.fillAmount = tempFloat;
		if (tempFloat > 0.5f) {
			iconRepair.color = Color.green;
			repairBar.color = Color.green;
		} else if (tempFloat > 0.25f) {
			iconRepair.color = Color.yellow;
			repairBar.color = Color.yellow;			
		} else {
			iconRepair.color = Color.red;
			repairBar.color = Color.red;
		}
	}

	/// <summary>
	/// Builds a new PlayerWeaponData for the trial weapon and keeps the equipped id in
	/// tempTrainingweaponId before selecting the trial weapon. It then advances the chooser.
	/// </summary>
	public void onTryClick ()
	{
		AudioManager.playEffect ("Item_Select_ALT");
		pwData = new PlayerWeaponData (weaponData.id);
		PlayerData.Instance.tempTrainingweaponId = PlayerData.Instance.ecquippedWeaponId;
		PlayerData.Instance.tryWeaponId = weaponData.id;
		PlayerData.Instance.currentWeaponId = pwData.weaponData.id;

		pwData.selectWeapon ();
		FindObjectOfType<ChooseWeaponHandler> ().nextBtn ();
	}

	/// <summary>
	/// The coroutine is started by name, so it can also be stopped by name; the looped repair sound
	/// stops only when the coroutine finishes its loop.
	/// </summary>
	public void RechargeAnimation ()
	{
		AudioManager.playEffectLoop ("repair_weapon");
		iconRepair.gameObject.SetActive (true);
		repairBar.gameObject.SetActive (true);
		StartCoroutine ("increaseEnergiBar");
	}

	IEnumerator increaseEnergiBar ()
	{
		// Fills from the current maintenance (1000 when there is no player data) toward the full
		// value in steps of 5 per frame, so going from 40 to 100 takes 12 frames. A start at or
		// above full skips the loop and only stops the sound.
		int TotCurrent = WeaponData.wapons [weaponData.id].maintenance;
		int _current;
		if (pwData != null) {
			_current = pwData.maintenance;
		} else {
			_current = 1000;
		}
		while (_current < TotCurrent) {
			_current += 5;
			float tempFloat = (float)_current / (float)TotCurrent;
			// A zero ratio is bumped to 0.01, so the bar is never drawn fully empty.
			if (tempFloat == 0)
				tempFloat = 0.01f;
			if (tempFloat > 0.5f) {
				iconRepair.color = Color.green;
				repairBar.color = Color.green;
				repairIconAnimation.gameObject.GetComponent<UI2DSprite> ().color = Color.green;
			} else if (tempFloat > 0.25f) {
				iconRepair.color = Color.yellow;
				repairBar.color = Color.yellow;	
				repairIconAnimation.gameObject.GetComponent<UI2DSprite> ().color = Color.yellow;
			} else {
				iconRepair.color = Color.red;
				repairBar.color = Color.red;
				repairIconAnimation.gameObject.GetComponent<UI2DSprite> ().color = Color.red;
			}
			repairBar.fillAmount = tempFloat;
			yield return null;
		}
		AudioManager.stopEffectLoop ("repair_weapon");
	}

}
