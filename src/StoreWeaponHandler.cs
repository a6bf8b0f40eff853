/*
 * Fills the weapon shop grid with one Weapon_shop_Table cell per entry of
 * DataManager.Instance.WeaponDataList and centers it on the equipped weapon. OnEnable calls
 * UpDateGrid, which clears weaponLIst and runs createWeaponGrid. That method reuses pooled cells
 * and binds each to its weapon data and any owned PlayerWaponDataList entry. It also records the
 * equipped cell's index in weaponTocenter and schedules centra by name. createWeaponGridRoutine is
 * a coroutine that instead instantiates cells one per frame, outward from the equipped weapon, and
 * positions them by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StoreWeaponHandler : MonoBehaviour {
	public GameObject weaponShopTableCellPrefab;
	public UIGrid gridWeapon;
	public UIScrollView scrollViewWeapon;
	public UILabel lblFreeCoinTimeLbl;
	[HideInInspector]
	public int FROM;

	/// <summary>
	/// Cells in grid order for the current build; createWeaponGrid appends to it, centra indexes
	/// into it, and UpDateGrid replaces it with an empty list.
	/// </summary>
	public List<GameObject> weaponLIst = new List<GameObject>();

	/// <summary>
	/// Index in weaponLIst of the equipped weapon's cell; only written when an owned weapon matches
	/// the equipped id, otherwise it keeps its previous value.
	/// </summary>
	private int weaponTocenter;

	// Use this for initialization
	void Start () {
	}

	void OnEnable() {
		UpDateGrid();

		// When the player owns exactly one weapon and its entry is in neither the current nor
		// lvlupCurrent state, that weapon is selected. The entry is looked up by the equipped
		// weapon id, so that id must be a key of PlayerWaponDataList.
		if(DataManager.Instance.PlayerWaponDataList.Count ==1 && DataManager.Instance.PlayerWaponDataList[PlayerData.Instance.ecquippedWeaponId].state !=  Weapon_shop_Table.State.current && DataManager.Instance.PlayerWaponDataList[PlayerData.Instance.ecquippedWeaponId].state !=  Weapon_shop_Table.State.lvlupCurrent){
			DataManager.Instance.PlayerWaponDataList[PlayerData.Instance.ecquippedWeaponId].selectWeapon();
		}
	}

	public void createWeaponGrid()
    {
        PlayerPrefs.SetInt("NewWeapon", 0);
        int i = 0;
        
            foreach (WeaponData data in DataManager.Instance.WeaponDataList.Values)
            {
                // Cells come from WeaponStorePool.weaponObjPool by position, so the pool must hold
                // at least as many objects as WeaponDataList has entries.
                GameObject listItem = WeaponStorePool.weaponObjPool[i];
                i++;

                listItem.transform.reparent(gridWeapon.transform);

                listItem.SetActive(true);
                Weapon_shop_Table weapTable = listItem.GetComponent<Weapon_shop_Table>();
                weapTable.weaponData = data;
                // pwData is cleared first because a reused cell still holds its previous binding;
                // it is set only for weapons the player owns, and setState receives null for the
                // rest.
                weapTable.pwData = null;
                if (DataManager.Instance.PlayerWaponDataList.ContainsKey(data.id))
                {
                    weapTable.pwData = DataManager.Instance.PlayerWaponDataList[data.id];
                    if(DataManager.Instance.playerData.ecquippedWeaponId == data.id)
                    {
                        // Taken before the Add below, so it equals this cell's index in
                        // weaponLIst.
                        weaponTocenter = weaponLIst.Count;
                    }
                }
                weapTable.setState(data, weapTable.pwData);

                weaponLIst.Add(listItem);

                weapTable.stroreHandler = this;
            }

            gridWeapon.Reposition();
            scrollViewWeapon.ResetPosition();

            MainMenuManager.removeLoading();

            // centra is invoked by string name after 0.1 seconds, so renaming it silently stops
            // the centering.
            Invoke("centra", 0.1f);
        }
	
    	private System.Collections.IEnumerator createWeaponGridRoutine() {
    		int i = 0;
    		List<WeaponData> wL = new List<WeaponData>();
    		foreach (WeaponData data in DataManager.Instance.WeaponDataList.Values) {
    			wL.Add(data);
    
    			if (DataManager.Instance.playerData.ecquippedWeaponId == data.id) {
    				// i ends as the equipped weapon's index in wL, or 0 if no entry matches.
    				i = wL.Count - 1;
    			}
    		}
    
    		WeaponData weap = wL[i];
    		GameObject listItemp = NGUITools.AddChild(gridWeapon.gameObject, weaponShopTableCellPrefab);
    
    		Weapon_shop_Table weapTablep = listItemp.GetComponent<Weapon_shop_Table>();
    		listItemp.SetActive(true);
    		listItemp.name = weap.id;
    		weapTablep.weaponData = weap;
    		weapTablep.pwData = null;
    		weaponLIst.Add(listItemp);
    		if (DataManager.Instance.PlayerWaponDataList.ContainsKey(weap.id)) {
    			weapTablep.pwData = DataManager.Instance.PlayerWaponDataList[weap.id];
    		}
    
    		weapTablep.setState(weap, weapTablep.pwData);
    		weapTablep.stroreHandler = this;
    
    		yield return null;
    		// With 7 weapons and the equipped one at 3, wL[3] sits at the centre, wL[2] at y 160
    		// and wL[4] at y -160. The loops then place wL[5] and wL[6] at -320 and -480, and
    		// wL[1] and wL[0] at 320 and 480. rowAbove and rowBelow count the rows already filled
    		// on each side.
    		int iCen = i - 1;
    		int iCen2 = i + 1;
    		int rowBelow = 1;
    		int rowAbove = 1;
    		// The first neighbours are added only when iCen is above 0 and iCen2 is below the last
    		// index; the loops that follow cover the remaining entries on each side.
    		if (iCen > 0) {
    			weap = wL[iCen];
    			listItemp = NGUITools.AddChild(gridWeapon.gameObject, weaponShopTableCellPrefab);
    
    			weapTablep = listItemp.GetComponent<Weapon_shop_Table>();
    			listItemp.transform.localPosition = new Vector3(0, 160, 0);
    
    			rowAbove++;
    			iCen--;
    			listItemp.SetActive(true);
    			listItemp.name = weap.id;
    			weapTablep.weaponData = weap;
    			weapTablep.pwData = null;
    			weaponLIst.Add(listItemp);
    			if (DataManager.Instance.PlayerWaponDataList.ContainsKey(weap.id)) {
    				weapTablep.pwData = DataManager.Instance.PlayerWaponDataList[weap.id];
    			}
    
    			weapTablep.setState(weap, weapTablep.pwData);
    			weapTablep.stroreHandler = this;
    		}
    		if (iCen2 < wL.Count - 1) {
    			weap = wL[iCen2];
    			listItemp = NGUITools.AddChild(gridWeapon.gameObject, weaponShopTableCellPrefab);
    			weapTablep = listItemp.GetComponent<Weapon_shop_Table>();
    			listItemp.transform.localPosition = new Vector3(0, -160, 0);
    			rowBelow++;
    			iCen2++;
    			listItemp.SetActive(true);
    			listItemp.name = weap.id;
    			weapTablep.weaponData = weap;
    			weapTablep.pwData = null;
    			weaponLIst.Add(listItemp);
    			if (DataManager.Instance.PlayerWaponDataList.ContainsKey(weap.id)) {
    				weapTablep.pwData = DataManager.Instance.PlayerWaponDataList[weap.id];
    			}
    
    			weapTablep.setState(weap, weapTablep.pwData);
    			weapTablep.stroreHandler = this;
    		}
    		// Each yield defers the next step to a later frame, so the loops add one cell per
    		// frame.
    		yield return null;
    		while (iCen2 < DataManager.Instance.WeaponDataList.Count) {
    			weap = wL[iCen2];
    			listItemp = NGUITools.AddChild(gridWeapon.gameObject, weaponShopTableCellPrefab);
    			iCen2++;
    			listItemp.transform.localPosition = new Vector3(0, (-(rowBelow) * 160), 0);
    			rowBelow++;
    			listItemp.SetActive(true);
    			weapTablep = listItemp.GetComponent<Weapon_shop_Table>();
    			listItemp.name = weap.id;
    			weapTablep.weaponData = weap;
    			weapTablep.pwData = null;
    			if (DataManager.Instance.PlayerWaponDataList.ContainsKey(weap.id)) {
    				weapTablep.pwData = DataManager.Instance.PlayerWaponDataList[weap.id];
    			}
    			weapTablep.setState(weap, weapTablep.pwData);
    			weaponLIst.Add(listItemp);
    			weapTablep.stroreHandler = this;
    			yield return null;
    		}
    		while (iCen >= 0) {
    			weap = wL[iCen];
    			listItemp = NGUITools.AddChild(gridWeapon.gameObject, weaponShopTableCellPrefab);
    			listItemp.transform.localPosition = new Vector3(0, ((rowAbove) * 160), 0);
    			iCen--;
    			rowAbove++;
    			listItemp.SetActive(true);
    			weapTablep = listItemp.GetComponent<Weapon_shop_Table>();
    			listItemp.name = weap.id;
    			weapTablep.weaponData = weap;
    			weapTablep.pwData = null;
    			if (DataManager.Instance.PlayerWaponDataList.ContainsKey(weap.id)) {
    				weapTablep.pwData = DataManager.Instance.PlayerWaponDataList[weap.id];
    			}
    			weapTablep.setState(weap, weapTablep.pwData);
    			weaponLIst.Add(listItemp);
    			weapTablep.stroreHandler = this;
    			yield return null;
    		}
    		MainMenuManager.removeLoading();
    	}
    
    	public void centra() {
    		// Keeps the target off the first and last cell: with 10 cells, index 0 becomes 1 and
    		// index 9 becomes 8.
    		if (weaponTocenter == 0) {
    			weaponTocenter++;
    		}
    		if (weaponTocenter == weaponLIst.Count - 1) {
    			weaponTocenter--;
    		}
    		// UICenterOnChild is enabled only for this CenterOn call and disabled again, so it
    		// does not keep recentering the scroll view afterwards.
    		gridWeapon.GetComponent<UICenterOnChild>().enabled = true;
    		gridWeapon.GetComponent<UICenterOnChild>().CenterOn(weaponLIst[weaponTocenter].transform);
    		gridWeapon.GetComponent<UICenterOnChild>().enabled = false;
    	}
    
    	public void UpDateGrid() {
    		// A fresh list restarts the indices at zero, which weaponTocenter and centra depend
    		// on.
    		weaponLIst = new List<GameObject>();
    		gridWeapon.Reposition();
    		scrollViewWeapon.ResetPosition();
    		createWeaponGrid();
    	}
    
    	public void BackClick() {
    		MainMenuManager.instance.Back();
    	}
    
    	public void BuyClick() {
    		MainMenuManager.instance.gotoPage(navPosition.crate);
    	}
    
    	public void CoinClick() {
    		MainMenuManager.instance.gotoPage(navPosition.coinShop);
    	}
    
    	public void BucksClick() {
    		MainMenuManager.instance.gotoPage(navPosition.bucksShop);
    	}
    	public void OnFreeCoinClick() {
    		MainMenuManager.instance.gotoFreeCoin();
    	}
	public void GoToprofile(){
		MainMenuManager.instance.gotoPage(navPosition.profile);
	}

	/// <summary>
	/// Copies the weapons in the order WeaponDataList.Values yields them, without reordering.
	/// </summary>
	private List<WeaponData> SortWeapons() {
		List<WeaponData> list = new List<WeaponData>();
		foreach (WeaponData data in DataManager.Instance.WeaponDataList.Values) {
			list.Add(data);
		}
		return list;
	}
}
