/*
 * Refreshes the main-menu weapon button each time it is enabled: a "new" badge, the equipped
 * weapon's icons and background by category, and a maintenance bar. Clicking it opens the weapon
 * shop page. All values are read from DataManager and PlayerData, so the button shows whatever
 * those hold at enable time.
 */
using UnityEngine;

public class WeaponButtonHandler : MonoBehaviour
{
	public TweenAlpha EFFECT;
	public UI2DSprite maintenaceBar;
	public UI2DSprite maintenace;
	public UI2DSprite iconCategory;
	public UI2DSprite weapon;
	public Sprite ironBk;
	public Sprite acogBk;
	public Sprite teleBk;
	public GameObject IconNew;

	void Start ()
	{

	}
	
	public void OnShopClick ()
	{
		AnaliticsManager.SendDesignEvent ("WEAPONS:View");
		MainMenuManager.instance.gotoPage (navPosition.weaponShop);
	}

	void OnEnable ()
	{
		setBtnWeapon ();
	}


	void Update ()
	{
	}

	public void setBtnWeapon ()
	{		
		// The badge starts hidden and turns on at the first weapon in lvlup, ownednew or
		// lvlupCurrent state; the loop stops there because one match is enough.
		IconNew.SetActive (false);
		foreach (PlayerWeaponData item in DataManager.Instance.PlayerWaponDataList.Values) {
			if (item.state == Weapon_shop_Table.State.lvlup || item.state == Weapon_shop_Table.State.ownednew || item.state == Weapon_shop_Table.State.lvlupCurrent) {
				IconNew.SetActive (true);
				break;
			}
		}

		// The category picks both the asset bundle for the weapon icon and the background sprite;
		// a category outside these three leaves the previous sprites in place.
		switch (PlayerData.ecquippedWeaponData.weaponData.category) {
		case CategoryMode.iron:
			StartCoroutine (LoadAssetBundles.insance.setSprite ("ironweapons", PlayerData.ecquippedWeaponData.weaponData.menuicon, weapon));	
			StartCoroutine (LoadAssetBundles.insance.setSprite ("icone", "iron", iconCategory));
			gameObject.GetComponent<UI2DSprite> ().sprite2D = ironBk;
			break;
		case CategoryMode.tele:
			StartCoroutine (LoadAssetBundles.insance.setSprite ("teleweapons", PlayerData.ecquippedWeaponData.weaponData.menuicon, weapon));
			StartCoroutine (LoadAssetBundles.insance.setSprite ("icone", "tele", iconCategory));
			gameObject.GetComponent<UI2DSprite> ().sprite2D = teleBk;			
			break;
		case CategoryMode.acog:
			StartCoroutine (LoadAssetBundles.insance.setSprite ("acogweapons", PlayerData.ecquippedWeaponData.weaponData.menuicon, weapon));
			StartCoroutine (LoadAssetBundles.insance.setSprite ("icone", "acog", iconCategory));
			gameObject.GetComponent<UI2DSprite> ().sprite2D = acogBk;
			break;
		}
		
		
		// Only non-basic weapons (basicweapon 0) show maintenance; basic ones hide both the icon
		// and the bar's parent.
		if (PlayerData.ecquippedWeaponData.weaponData.basicweapon == 0) {
			
			maintenace.gameObject.SetActive (true);
			maintenaceBar.parent.gameObject.SetActive (true);
			
			// Current maintenance over the weapon's full maintenance. For example, 30 of 100 gives
			// 0.3, which lands in the yellow band below. Exactly 0.5 is yellow and exactly 0.25 is
			// red, because both tests are strict.
			float percentage = (float)PlayerData.ecquippedWeaponData.maintenance / (float)WeaponData.wapons [PlayerData.ecquippedWeaponData.weaponId].maintenance;
			
			maintenace.color = new Color (1f, 0f, 0f);
			maintenaceBar.fillAmount = percentage;
			
			if (percentage > 0.5f) {
				maintenace.color = Color.green;
				maintenaceBar.color = Color.green;
			} else if (percentage > 0.25f) {
				maintenace.color = Color.yellow;
				maintenaceBar.color = Color.yellow;
				
			} else {
				maintenace.color = Color.red;
				maintenaceBar.color = Color.red;				
			}
			
			maintenaceBar.transform.parent.gameObject.SetActive (true);
			
		} else {
			
			maintenace.gameObject.SetActive (false);
			maintenaceBar.transform.parent.gameObject.SetActive (false);
			
		}
		
	}
}
