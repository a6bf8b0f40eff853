/*
 * Shows the result of a crate that upgraded one weapon stat. OnEnable plays the crate sound, loads
 * the crate icon and replays the panel's entry tweens. setWeaponUpdate then raises one stat step
 * on the player's weapon and shows the weapon row, with that stat's bar filling from the old value
 * to the new one. It also shows the gain as text and a flash over the stat, then saves all weapon
 * data. StopAnimation hides the flashes, either 2.4 seconds later through Invoke or when
 * ProceedBtn closes the panel.
 */
using UnityEngine;
using System.Collections;

public class UpgradeWeaponHandler : MonoBehaviour
{


	public GameObject weaponPrefab;

	public TweenAlpha alphaTween;
	public TweenPosition positionTween;

	public UILabel infoLabel;

	public UI2DSprite CrateSprite;

	public string CrateGRaficID;

	public TweenAlpha charginFlash;
	public TweenAlpha zoomFlash;
	public TweenAlpha precisionFlash;
	public TweenAlpha rangeFlash;
	public TweenAlpha reliabiliFlash;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnEnable()
	{
		AudioManager.playEffect("OpenCrate");

        // CrateGRaficID must be set before the panel is enabled. The sprite name is that crate's
        // icon name with "_o" appended.
        StartCoroutine(LoadAssetBundles.insance.setSprite("icone", CrateData.objectList[CrateGRaficID].icon + "_o", CrateSprite));


		// Each tween is reset before playing, so every opening replays the entry animation from
		// its start.
		alphaTween.ResetToBeginning();
		alphaTween.PlayForward();
		positionTween.ResetToBeginning();
		positionTween.PlayForward();
	}

	public void setWeaponUpdate(string _ID, string upgrade)
	{

		// Clears any flash still showing from an earlier upgrade, and its pending hide, before
		// this one starts its own.
		StopAnimation();
		CancelInvoke("StopAnimation");

		AudioManager.playEffect("upgrade_weapon");

		// Two events go out per upgrade: a total count, and one like
		// CRATES:<crate>:Upgrade:<weapon>:Range.
		AnaliticsManager.SendDesignEvent("CRATES:TotalUpgrade");

		AnaliticsManager.SendDesignEvent("CRATES:"+CratesMenuHandler.selectedCrateID+":Upgrade:"+_ID+":"+upgrade);
		PlayerWeaponData playerWeaponData = DataManager.Instance.PlayerWaponDataList[_ID];

		// The parts below are switched after setState so that whatever it chose for them is
		// replaced. Only the level-up icon shows, with no button, price or repair icon.
		weaponPrefab.GetComponent<Weapon_shop_Table>().setState(DataManager.Instance.WeaponDataList[_ID], playerWeaponData, false);
		weaponPrefab.GetComponent<Weapon_shop_Table>().iconLvlUp.gameObject.SetActive(true);


		weaponPrefab.GetComponent<Weapon_shop_Table>().btn_state.gameObject.SetActive(false);
		weaponPrefab.GetComponent<Weapon_shop_Table>().spr_Price.enabled = false;
		weaponPrefab.GetComponent<Weapon_shop_Table>().lbl_Price.enabled = false;
		weaponPrefab.GetComponent<Weapon_shop_Table>().iconRepair.gameObject.SetActive(false);
		// A weapon in current or lvlupCurrent becomes lvlupCurrent, keeping its current status.
		// Any other state becomes lvlup.
		if (playerWeaponData.state != Weapon_shop_Table.State.current && playerWeaponData.state != Weapon_shop_Table.State.lvlupCurrent)
		{
			playerWeaponData.state = Weapon_shop_Table.State.lvlup;
		}
		else
		{
			playerWeaponData.state = Weapon_shop_Table.State.lvlupCurrent;
		}

		float DA;
		float A;
		string txtWeaponStats;
		string txtWeaponquality;

		float lastValue = 0.0f;
		// Each case reads the stat before and after raising its step by one, animates the bar
		// between the two fractions and shows the difference as the gain. An upgrade name that
		// matches no case changes only the state and the analytics, but the save at the end still
		// runs.
		switch (upgrade)
		{
			case "Precision":
				lastValue = playerWeaponData.precisionValue;
				// Bar fractions divide the value by the stat's max minus min. With a span of 100,
				// a value of 30 fills 0.3.
				DA =  lastValue / (MaxWeaponValue.PrecisionMax - MaxWeaponValue.PrecisionMin);

				playerWeaponData.precisionStep++;
				A = playerWeaponData.precisionValue/ (MaxWeaponValue.PrecisionMax - MaxWeaponValue.PrecisionMin);
				StartCoroutine(AnimazioneBarra(weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Precision, DA, A));

				// The bar turns red only on exact equality with the weapon's maximum precision
				// entry.
				if (playerWeaponData.precisionValue == WeaponPrecisionData.objectList[playerWeaponData.weaponData.precisionmax].percentage)
				{
					weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Precision.color = new Color(1.0f, 0.0f, 0.0f);
				}


				txtWeaponStats = LocalizedString.GetText("lbl_wea_txt_05");
				weaponPrefab.GetComponent<Weapon_shop_Table>().lbl_Precision.text = "" + playerWeaponData.precisionValue + "" + txtWeaponStats;
				Debug.Log("da " + DA + " a " + A);
				Debug.Log("newDataWeapon.precisionValue " + playerWeaponData.precisionValue + " lastValue " + lastValue);

				txtWeaponquality = LocalizedString.GetText("prf_m05");
				infoLabel.text = txtWeaponquality + " +" + (playerWeaponData.precisionValue - lastValue) + "" + txtWeaponStats;

				precisionFlash.gameObject.SetActive(true);
				precisionFlash.PlayForward();

                Invoke("StopAnimation",2.40f);

				break;

			case "Range":
				lastValue = playerWeaponData.rangeValue;
				DA = lastValue / (MaxWeaponValue.RangeMax - MaxWeaponValue.RangeMin);

				playerWeaponData.rangeStep++;
				A = playerWeaponData.rangeValue / (MaxWeaponValue.RangeMax - MaxWeaponValue.RangeMin);
				StartCoroutine(AnimazioneBarra(weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Range, DA, A));
				if (playerWeaponData.rangeValue == WeaponRangeData.objectList[playerWeaponData.weaponData.rangemax].range)
				{
					weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Range.color = new Color(1.0f, 0.0f, 0.0f);
				}
				float range = playerWeaponData.rangeValue;
				float rangeGain = playerWeaponData.rangeValue - lastValue;
				// Metri set to 0 shows metres. Any other value converts range and gain with
				// yardConversione and floors them, so a factor of 1.5 turns 25 into 37.
				if (PlayerPrefs.GetInt("Metri") == 0)
				{
					txtWeaponStats = LocalizedString.GetText("lbl_wea_txt_03");
				}
				else
				{
					txtWeaponStats = LocalizedString.GetText("lbl_wea_txt_03_y");
					range = Mathf.Floor(range * DataManager.Instance.yardConversione);
					rangeGain = Mathf.Floor(rangeGain * DataManager.Instance.yardConversione);
				}
				weaponPrefab.GetComponent<Weapon_shop_Table>().lbl_Range.text = "" + range + "" + txtWeaponStats;
				txtWeaponquality = LocalizedString.GetText("lbl_wea_info_03");
				infoLabel.text = txtWeaponquality + " +" + rangeGain + "" + txtWeaponStats;
				Debug.Log("da " + DA + " a " + A);
				Debug.Log("newDataWeapon.rangevalue " + playerWeaponData.rangeValue + " lastValue " + lastValue);

				rangeFlash.gameObject.SetActive(true);
				rangeFlash.PlayForward();

                Invoke("StopAnimation", 2.4f);

				break;
			case "Zoom":
				lastValue = playerWeaponData.zoomValue;
				DA = lastValue / ((float)MaxWeaponValue.ZoomMax - (float)MaxWeaponValue.ZoomMin);

				playerWeaponData.zoomStep++;
				A = playerWeaponData.zoomValue / ((float)MaxWeaponValue.ZoomMax - (float)MaxWeaponValue.ZoomMin);
				StartCoroutine(AnimazioneBarra(weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Zoom, DA, A));
				if (playerWeaponData.zoomValue == WeaponZoomData.objectList[playerWeaponData.weaponData.zoommax].value)
				{
					weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Zoom.color = new Color(1.0f, 0.0f, 0.0f);
				}
				txtWeaponStats = LocalizedString.GetText("lbl_wea_txt_04");
				// The label shows zoomPercentage, while the bar and the gain use zoomValue.
				weaponPrefab.GetComponent<Weapon_shop_Table>().lbl_Zoom.text = "" + playerWeaponData.zoomPercentage + "" + txtWeaponStats;
				Debug.Log("da " + DA + " a " + A);
				Debug.Log("newDataWeapon.zoomValue " + playerWeaponData.zoomValue + " lastValue " + lastValue);
				txtWeaponquality = LocalizedString.GetText("lbl_wea_info_04");
                // The gain is subtracted in hundredths and rounded to drop float noise. For
                // example, 1.25 after 1.1 gives 125 - 110 = 15, shown as +0.15.
                float zomULtimav = Mathf.Round((playerWeaponData.zoomValue * 100f) - (lastValue * 100f));
                infoLabel.text = txtWeaponquality + " +" + zomULtimav/100f + "" + txtWeaponStats;

				zoomFlash.gameObject.SetActive(true);
				zoomFlash.PlayForward();
			
				Invoke("StopAnimation",2.4f);
			

				break;
			case "Reliability":
				lastValue = playerWeaponData.reliabilityPercentage;
				DA = lastValue / (MaxWeaponValue.ReliabilityMax - MaxWeaponValue.ReliabilityMin);

				playerWeaponData.reliabilityStep++;
				A = playerWeaponData.reliabilityPercentage / (MaxWeaponValue.ReliabilityMax - MaxWeaponValue.ReliabilityMin);
				StartCoroutine(AnimazioneBarra(weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Reliability, DA, A));
				if (playerWeaponData.reliabilityPercentage == WeaponReliabilityData.objectList[playerWeaponData.weaponData.reliabilitymax].percentage)
				{
					weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Reliability.color = new Color(1.0f, 0.0f, 0.0f);
				}
				txtWeaponStats = LocalizedString.GetText("lbl_wea_txt_05");
				weaponPrefab.GetComponent<Weapon_shop_Table>().lbl_Reliability.text = "" + playerWeaponData.reliabilityPercentage + "" + txtWeaponStats;
				Debug.Log("da " + DA + " a " + A);
				Debug.Log("newDataWeapon.reliabilityValue " + playerWeaponData.reliabilityPercentage + " lastValue " + lastValue);
				txtWeaponquality = LocalizedString.GetText("lbl_wea_info_05");
				infoLabel.text = txtWeaponquality + " +" + (playerWeaponData.reliabilityPercentage - lastValue) + "" + txtWeaponStats;

				reliabiliFlash.gameObject.SetActive(true);
				reliabiliFlash.PlayForward();
				Invoke("StopAnimation", 2.4f);

				break;
			case "Time":
				// Charging time is derived from the step rather than stored. With timemin 1.0 and
				// timestep 0.25, step 2 gives 1.5, and the increment makes it 1.75.
				lastValue = playerWeaponData.weaponData.timemin + (playerWeaponData.timeStep * playerWeaponData.weaponData.timestep);
				DA = lastValue / (MaxWeaponValue.TimeMax - MaxWeaponValue.TimeMin);

				playerWeaponData.timeStep++;
				float newChargingTime = playerWeaponData.weaponData.timemin + (playerWeaponData.timeStep * playerWeaponData.weaponData.timestep);
				A = newChargingTime / (MaxWeaponValue.TimeMax - MaxWeaponValue.TimeMin);
				StartCoroutine(AnimazioneBarra(weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Charging, DA, A));
				// Compared in hundredths because the sum of steps may not equal timemax exactly as
				// a float.
				if (Mathf.Round(newChargingTime * 100f) == Mathf.Round(playerWeaponData.weaponData.timemax * 100f))
				{
					weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Charging.color = new Color(1.0f, 0.0f, 0.0f);
				}
				txtWeaponStats = LocalizedString.GetText("lbl_wea_txt_02");
				weaponPrefab.GetComponent<Weapon_shop_Table>().lbl_Charging.text = "" + newChargingTime + "" + txtWeaponStats;
				Debug.Log("da " + DA + " a " + A);
				Debug.Log("newDataWeapon.precisionValue " + playerWeaponData.precisionValue + " lastValue " + lastValue);
				txtWeaponquality = LocalizedString.GetText("lbl_wea_info_02");
				infoLabel.text = txtWeaponquality + " +" + (newChargingTime - lastValue) + "" + txtWeaponStats;
			
				charginFlash.gameObject.SetActive(true);
				charginFlash.PlayForward();
				Invoke("StopAnimation", 2.4f);

				break;
		}
		DataManager.Instance.savePlayerWeaponData();
	}

	public void ProceedBtn()
	{
		// Hides any flash at once, so none remains when the panel next opens.
		StopAnimation();

		AudioManager.playEffect("Click_generic");
		gameObject.SetActive(false);

	}

	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the delayed hide. Each flash is set to
	/// alpha 0, has its tween disabled and reset, and is then made inactive, ready for the next
	/// PlayForward.
	/// </summary>
	void StopAnimation()
	{
		charginFlash.gameObject.GetComponent<UI2DSprite>().color = new Vector4(1, 1, 1, 0);
		
		charginFlash.enabled = false;
		charginFlash.ResetToBeginning();

		zoomFlash.gameObject.GetComponent<UI2DSprite>().color = new Vector4(1, 1, 1, 0);
		zoomFlash.enabled = false;
		zoomFlash.ResetToBeginning();

		precisionFlash.gameObject.GetComponent<UI2DSprite>().color = new Vector4(1, 1, 1, 0);
		precisionFlash.enabled = false;
		precisionFlash.ResetToBeginning();

		rangeFlash.gameObject.GetComponent<UI2DSprite>().color = new Vector4(1, 1, 1, 0);
		rangeFlash.enabled = false;
		rangeFlash.ResetToBeginning();

		reliabiliFlash.gameObject.GetComponent<UI2DSprite>().color = new Vector4(1, 1, 1, 0);
		reliabiliFlash.enabled = false;
		reliabiliFlash.ResetToBeginning();

		charginFlash.gameObject.SetActive(false);
		zoomFlash.gameObject.SetActive(false);
		precisionFlash.gameObject.SetActive(false);
		rangeFlash.gameObject.SetActive(false);
		reliabiliFlash.gameObject.SetActive(false);
	}

	IEnumerator AnimazioneBarra(UI2DSprite Filler, float _DA, float _A)
	{
		// Raises the fill by 0.01 every 0.05 seconds, so going from 0.3 to 0.4 takes about half a
		// second. Nothing is drawn when the new fraction is not above the old one.
		while (_DA < _A)
		{
			Filler.fillAmount = _DA;
			_DA += 0.010f;
			yield return new WaitForSeconds(0.05f);
		}
	}

}
