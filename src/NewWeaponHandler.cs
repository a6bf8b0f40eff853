/*
 * Shows the weapon a player has just won from a crate. OnEnable plays the opening sound, loads the
 * opened-crate icon and restarts the fade and slide tweens. setNewWeapon unlocks the weapon and
 * fills the shared Weapon_shop_Table on weaponPrefab with it, wiring that table's button to
 * useClick. It then loads the art that matches the weapon's category, decides whether the equip
 * button may show, and reports achievements and analytics. ProceedBtn closes the popup, and
 * useClick also closes the crate menu.
 */
using UnityEngine;

public class NewWeaponHandler : MonoBehaviour
{
	public UILabel popText;
	public UILabel CategoryText;
	public UI2DSprite CategoryInfo;
	public GameObject weaponPrefab;
	public TweenAlpha alphaTween;
	public TweenPosition positionTween;
	
	public UI2DSprite CrateSprite;
	/// <summary>
	/// Key into CrateData.objectList; the icon stored there, with "_o" appended, is loaded as the
	/// crate picture. For example, an icon named "box" loads "box_o".
	/// </summary>
	public string CrateGRaficID;
	
	private PlayerWeaponData playerWeapon;
	public GameObject btnEcquip;
	
	// Use this for initialization
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}

	void OnEnable ()
	{
		AudioManager.playEffect ("OpenCrate");
		// The sprite arrives through a coroutine, so CrateSprite can still show its old image for
		// a few frames after the popup opens.
		StartCoroutine (LoadAssetBundles.insance.setSprite ("icone", CrateData.objectList [CrateGRaficID].icon + "_o", CrateSprite));
		
		// Each tween is rewound before it plays, so opening the popup again replays the animation
		// from the start rather than from where it last stopped.
		alphaTween.ResetToBeginning ();
		alphaTween.PlayForward ();
		
		positionTween.ResetToBeginning ();
		positionTween.PlayForward ();
	}

	public void setNewWeapon (string _ID)
	{
		
		// The state is set to ownednew before setState runs, so the table draws the weapon as
		// newly owned.
		PlayerWeaponData playerWeapon = PlayerWeaponData.UnlockWeapon (_ID);
		playerWeapon.state = Weapon_shop_Table.State.ownednew;
		weaponPrefab.GetComponent<Weapon_shop_Table> ().setState (DataManager.Instance.WeaponDataList [_ID], playerWeapon, false);
		weaponPrefab.GetComponent<Weapon_shop_Table> ().iconRepair.gameObject.SetActive (false);
		
		// setState above starts btn_state's click list anew, so each call leaves one useClick handler.
		weaponPrefab.GetComponent<Weapon_shop_Table> ().btn_state.onClick.Add (new EventDelegate (this, "useClick"));
		
		// The category picks both the bundle that holds the weapon art and the badge sprite with
		// its label. A category other than these three leaves CategoryInfo and CategoryText as the
		// last weapon left them.
		switch (playerWeapon.weaponData.category) {
		case CategoryMode.iron:
			StartCoroutine (LoadAssetBundles.insance.setSprite ("ironweapons", playerWeapon.weaponData.menuicon, weaponPrefab.GetComponent<Weapon_shop_Table> ().spr_Weapon));
			StartCoroutine (LoadAssetBundles.insance.setSprite ("icone", "Iron", CategoryInfo));
			CategoryText.text = LocalizedString.GetText("lbl_Iron");
			
			break;
		case CategoryMode.tele:
			StartCoroutine (LoadAssetBundles.insance.setSprite ("teleweapons", playerWeapon.weaponData.menuicon, weaponPrefab.GetComponent<Weapon_shop_Table> ().spr_Weapon));
			StartCoroutine (LoadAssetBundles.insance.setSprite ("icone", "Tele", CategoryInfo));
			CategoryText.text = LocalizedString.GetText("lbl_Tele");
			
			break;
		case CategoryMode.acog:
			StartCoroutine (LoadAssetBundles.insance.setSprite ("acogweapons", playerWeapon.weaponData.menuicon, weaponPrefab.GetComponent<Weapon_shop_Table> ().spr_Weapon));
			StartCoroutine (LoadAssetBundles.insance.setSprite ("icone", "Acog", CategoryInfo));
			CategoryText.text = LocalizedString.GetText("lbl_Acog");
			
			break;
		}
		
		// Shows the equip button again, then hides it when the navigation stack holds a scenario
		// of a different category than the new weapon.
		btnEcquip.SetActive (true);
		// Every entry is checked, so one mismatching scenario anywhere in the stack is enough to
		// hide the button. For example, a stack of [ironScenario, weaponShop] hides it for a tele
		// weapon, while a stack with no scenario entries keeps it visible.
		for (int i = 0; i < NavigationController.Instance.ListaDiNavigazione.Count; i++) {
			navPosition nav = NavigationController.Instance.ListaDiNavigazione [i];
			if (nav == navPosition.teleScenario) {
				if (playerWeapon.weaponData.category != CategoryMode.tele)
					btnEcquip.SetActive (false);
			} else if (nav == navPosition.acogScenario) {
				if (playerWeapon.weaponData.category != CategoryMode.acog)
					btnEcquip.SetActive (false);
			} else if (nav == navPosition.ironScenario) {
				if (playerWeapon.weaponData.category != CategoryMode.iron)
					btnEcquip.SetActive (false);
			}
		}
		
		// Reports 1 to the overall unlock achievement first, and then to the achievement for the
		// weapon's own category.
		AchivementChecker.instance.SetValue (AchievementTipe.Sblocca_X_Armi, 1);
		switch (playerWeapon.weaponData.category) {
		case CategoryMode.acog:
			AchivementChecker.instance.SetValue (AchievementTipe.Sblocca_X_Armi_acog, 1);
			break;
		case CategoryMode.iron:
			AchivementChecker.instance.SetValue (AchievementTipe.Sblocca_X_Armi_iron, 1);
			break;
		case CategoryMode.tele:
			AchivementChecker.instance.SetValue (AchievementTipe.Sblocca_X_Armi_tele, 1);
			break;
		}
		
		AnaliticsManager.SendDesignEvent ("CRATES:TotalNewWeapon");
		// For example, crate "c1" and weapon "w7" produce "CRATES:c1:NewWeapon:w7".
		AnaliticsManager.SendDesignEvent ("CRATES:" + CratesMenuHandler.selectedCrateID + ":NewWeapon:" + _ID);
	}

	/// <summary>
	/// Closes the popup without equipping the weapon.
	/// </summary>
	public void ProceedBtn ()
	{
		
		AudioManager.playEffect ("Click_generic");
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Runs from the table button wired in setNewWeapon. Whatever the navigation stack holds, it
	/// closes the crate menu and then hides this popup.
	/// </summary>
	public void useClick ()
	{
		
		AudioManager.playEffect ("upgrade_weapon");
		
		bool isWeaponShop = false;
		for (int i = 0; i < NavigationController.Instance.ListaDiNavigazione.Count; i++) {
			if (NavigationController.Instance.ListaDiNavigazione [i] == navPosition.weaponShop) {
				isWeaponShop = true;
			}
			if (NavigationController.Instance.ListaDiNavigazione [i] == navPosition.chooseWeapon) {
				isWeaponShop = true;
			}
		}
		
		if (isWeaponShop) {
			MainMenuManager.instance.closeCrateMenu ();
			gameObject.SetActive (false);
		} else {
			MainMenuManager.instance.closeCrateMenu ();
			gameObject.SetActive (false);
		}
	}
}
