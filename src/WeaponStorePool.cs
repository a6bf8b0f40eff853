/*
 * Creates one inactive weapon shop cell per entry in the weapon data, stored in a static array.
 */
using UnityEngine;

public class WeaponStorePool : MonoBehaviour
{
	public GameObject weaponShopTableCellPrefab;
	public static GameObject[] weaponObjPool;

	// Use this for initialization
	void Start ()
	{
		// Sized from the weapon count at Start. Cells are indexed in the dictionary's enumeration
		// order, not by weapon key.
		weaponObjPool = new GameObject[DataManager.Instance.WeaponDataList.Count];
		int i = 0; 
		foreach (var item in DataManager.Instance.WeaponDataList.Values) {
			GameObject newGameObject = Instantiate (weaponShopTableCellPrefab);
			weaponObjPool [i] = newGameObject;
			i++;
			newGameObject.SetActive (false);
		}		
	}
}
