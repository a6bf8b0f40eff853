/*
 * Shows a weapon being recharged after a repair. OnEnable loads the opened-crate icon and restarts
 * the tweens. setReapirWeapon fills the label and the shared Weapon_shop_Table, starts the
 * recharge animation and schedules a flash. It loads the weapon sprite, restores full maintenance
 * and saves. PagaEffect deducts the cost after a short delay. ProceedBtn stops the looping sound,
 * closes the popup and refreshes any open weapon grid, and useClick selects the weapon before
 * doing the same.
 */
using UnityEngine;

public class RechargeWeaponHandler : MonoBehaviour
{
	public UILabel infoText;
	public GameObject weaponObject;
	public GameObject Effects;
	public TweenAlpha alphaTween;
	public TweenPosition positionTween;
	public UI2DSprite WeaponSprite;
	public UI2DSprite CrateSprite;
	public string CrateGRaficID;
	
	public TweenAlpha FlashEffect;
	
	private PlayerWeaponData playerWeapon;
	
	bool flashAnimationStarted = false;
	string weaponID;
	/// <summary>
	/// COSTO and CURTYPE carry PagaEffect's arguments to AnimazioneCurencie. If PagaEffect is
	/// called twice within 0.3 seconds, both pending calls charge the later values.
	/// </summary>
	int COSTO;
	CurrencyType CURTYPE;
	
	// Use this for initialization
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}

	void OnEnable ()
	{
		StartCoroutine (LoadAssetBundles.insance.setSprite ("icone", CrateData.objectList [CrateGRaficID].icon + "_o", CrateSprite));
		
		alphaTween.ResetToBeginning ();
		alphaTween.PlayForward ();
        
		positionTween.ResetToBeginning ();
		positionTween.PlayForward ();
	}

	public void setReapirWeapon (string _ID, bool isFullRepair)
	{
		flashAnimationStarted = false;
		weaponID = _ID;

		if (isFullRepair) {
			infoText.text = LocalizedString.GetText ("lbl_Weapon_Full_Recharge");
		} else {
			infoText.text = LocalizedString.GetText ("lbl_Weapon_Recharge");
		}

		// The record is kept in a field so that ProceedBtn and useClick act on the same weapon.
		// _ID must already be present in PlayerWaponDataList.
		playerWeapon = DataManager.Instance.PlayerWaponDataList [_ID];
		weaponObject.GetComponent<Weapon_shop_Table> ().setState (playerWeapon.weaponData, playerWeapon, false);
		// Hides the table's action button and its price, so this popup shows only the weapon and
		// the animation.
		weaponObject.GetComponent<Weapon_shop_Table> ().btn_state.gameObject.SetActive (false);
		weaponObject.GetComponent<Weapon_shop_Table> ().spr_Price.gameObject.SetActive (false);
		
		weaponObject.GetComponent<Weapon_shop_Table> ().RechargeAnimation ();
		
		// The flash starts 2 seconds from now and StopFlash runs 2.4 seconds after that, about 4.4
		// seconds in all.
		Invoke ("StartFlash", 2f);

		// The category comes from WeaponData.wapons, not from playerWeapon, and it picks the
		// bundle for the art. Other categories load no sprite.
		switch (WeaponData.wapons [_ID].category) {
		case CategoryMode.iron:
			StartCoroutine (LoadAssetBundles.insance.setSprite ("ironweapons", playerWeapon.weaponData.menuicon, WeaponSprite));
			Debug.Log ("lo sto scaricando");
			break;
		case CategoryMode.tele:
			StartCoroutine (LoadAssetBundles.insance.setSprite ("teleweapons", playerWeapon.weaponData.menuicon, WeaponSprite));
			Debug.Log ("lo sto scaricando");
			break;
		case CategoryMode.acog:
			StartCoroutine (LoadAssetBundles.insance.setSprite ("acogweapons", playerWeapon.weaponData.menuicon, WeaponSprite));
			Debug.Log ("lo sto scaricando");
			break;
		}
		// Maintenance is restored to the catalogue value and saved straight away, before the
		// player presses anything. ProceedBtn assigns the same value again but does not save.
		playerWeapon.maintenance = WeaponData.wapons [_ID].maintenance;
		DataManager.Instance.savePlayerWeaponData ();
	}
    
    
	void StartFlash ()
	{
		FlashEffect.PlayForward ();
		Invoke ("StopFlash", 2.4f);
	}

	void StopFlash ()
	{
		FlashEffect.enabled = false;
		FlashEffect.ResetToBeginning ();
		// Setting alpha to 0 keeps the flash sprite invisible until the next repair plays it.
		FlashEffect.gameObject.GetComponent<UI2DSprite> ().color = new Color (1, 1, 1, 0);
	}
    
	public void ProceedBtn ()
	{
		AudioManager.stopEffectLoop ("repair_weapon");
		AudioManager.playEffect ("Click_generic");
		playerWeapon.maintenance = WeaponData.wapons [weaponID].maintenance;
		
		gameObject.SetActive (false);
		
		// FindObjectOfType finds only active objects, so only a grid that is currently open gets
		// refreshed.
		if (FindObjectOfType<StoreWeaponHandler> ()) {
			FindObjectOfType<StoreWeaponHandler> ().UpDateGrid ();
		}

		if (FindObjectOfType<ChooseWeaponHandler> ()) {
			FindObjectOfType<ChooseWeaponHandler> ().UpDateGrid ();
		}
	}

	/// <summary>
	/// The charge is made 0.3 seconds later, through AnimazioneCurencie.
	/// </summary>
	public void PagaEffect (int costo, CurrencyType currencyType)
	{
		
		COSTO = costo;
		CURTYPE = currencyType;
		Invoke ("AnimazioneCurencie", 0.3f);
	}
    
	private void AnimazioneCurencie ()
	{
		PlayerData.useMoney (COSTO, CURTYPE);
	}

	public void useClick ()
	{
		// The weapon is selected before ProceedBtn, so the grids are refreshed after the selection
		// has changed.
		playerWeapon.selectWeapon ();
		ProceedBtn ();
	}
}
