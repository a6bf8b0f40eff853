/*
 * Builds the in-match weapon picker. Start fills the grid once with Weapon_shop_Table cells from
 * the weapon prefab, according to the game mode. OnEnable and UpDateGrid refresh every existing
 * cell's state from the player's current weapon data. A weapon click refreshes the grid, changes
 * the weapon only on the player's turn, and closes the panel. Modes other than sigleMatch and
 * training get an empty grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class PnlWeaponSelect : MonoBehaviour {
    public GameObject weaponShopTableCellPrefab;
    public UIGrid gridWeapon;
    public UIScrollView scrollViewWeapon;

    public List<GameObject> weaponLIst = new List<GameObject>();
    // Use this for initialization
    void Start() {
        createWeaponGrid();
    }

    // Update is called once per frame
    void Update() {

    }

    public void createWeaponGrid() {
        // In single matches the grid lists only weapons with a non-zero isInGameMenu that the
        // player owns.
        if (GameManager.gameMode == GameMode.sigleMatch) {
            foreach (WeaponData wData in DataManager.Instance.WeaponDataList.Values) {
                if (wData.isInGameMenu == 0)
                    continue;
                if (DataManager.Instance.PlayerWaponDataList.ContainsKey(wData.id)) {
                    GameObject obj = Instantiate(weaponShopTableCellPrefab);
                    obj.transform.parent = gridWeapon.transform;
                    obj.SetActive(true);

                    Weapon_shop_Table weapon = obj.GetComponent<Weapon_shop_Table>();
                    weapon.manager = gameObject;
                    weapon.weaponData = wData;
                    weapon.pwData = null;
                    weapon.isInGame = true;
                    if (DataManager.Instance.PlayerWaponDataList.ContainsKey(wData.id)) {
                        weapon.pwData = DataManager.Instance.PlayerWaponDataList[wData.id];
                    }
                    weapon.setState(wData, weapon.pwData, false);

                    weaponLIst.Add(obj);
                }
            }

            gridWeapon.Reposition();
            scrollViewWeapon.ResetPosition();
        }
        else if (GameManager.gameMode == GameMode.training) {
            // In training every weapon is listed, including weapons the player does not own.
            foreach (WeaponData wData in DataManager.Instance.WeaponDataList.Values) {
                GameObject obj = Instantiate(weaponShopTableCellPrefab);
                obj.transform.parent = gridWeapon.transform;
                obj.SetActive(true);

                Weapon_shop_Table weapon = obj.GetComponent<Weapon_shop_Table>();
                weapon.manager = gameObject;
                weapon.weaponData = wData;
                weapon.pwData = null;
                weapon.isInGame = true;
                // Owned weapons get their player data and false as the last argument; unowned ones
                // get null and true.
                if (DataManager.Instance.PlayerWaponDataList.ContainsKey(wData.id)) {
                    weapon.pwData = DataManager.Instance.PlayerWaponDataList[wData.id];
                    weapon.setState(wData, weapon.pwData, false);
                }
                else
                    weapon.setState(wData, null, true);

                weaponLIst.Add(obj);

            }

            gridWeapon.Reposition();
            scrollViewWeapon.ResetPosition();
        }
    }

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so that first refresh runs over
    /// an empty list and the grid is only filled by Start.
    /// </summary>
    void OnEnable() {
        UpDateGrid();
    }

    public void UpDateGrid() {
        foreach (GameObject obj in weaponLIst) {
            Weapon_shop_Table weaponTable = obj.GetComponent<Weapon_shop_Table>();

            // A cell is refreshed from the current player data only when it already held player
            // data and the id is still owned; otherwise training cells are reset to the unowned
            // state, and other modes reuse the cell's stored pwData.
            if (DataManager.Instance.PlayerWaponDataList.ContainsKey(weaponTable.weaponData.id) && weaponTable.pwData != null) {
                PlayerWeaponData pwData = DataManager.Instance.PlayerWaponDataList[weaponTable.weaponData.id];
                weaponTable.setState(weaponTable.weaponData, pwData, false);
            }
            else if (GameManager.gameMode == GameMode.training)
                weaponTable.setState(weaponTable.weaponData, null, true);
            else
                weaponTable.setState(weaponTable.weaponData, weaponTable.pwData, false);
        }
    }

    public void chengeWeaponClick(WeaponData wData) {
        UpDateGrid();
        GameUiManager.instance.IsOverButton = false;
        // The panel closes whether or not it is the player's turn, but the weapon only changes on
        // the player's turn.
        if (GameManager.Instance.playerTurn)
            WeaponManager.Instance.changeWeapon(wData);

        gameObject.SetActive(false);
    }
    public void onContinueClick() {
        GameUiManager.instance.IsOverButton = false;
        gameObject.SetActive(false);
    }
}
