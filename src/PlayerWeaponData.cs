/*
 * Tracks one owned weapon: its id, remaining maintenance, upgrade steps per stat and shop state.
 * Each stat getter turns a step count into an entry of the matching table (precision, range, zoom,
 * reliability). It does this by walking that table's keys from the weapon's min id, and writes the
 * chosen id back into the id field. Static helpers unlock, damage, repair and equip weapons
 * through DataManager.Instance and save the weapon list after each change.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;


public class PlayerWeaponData {
	
	public static bool isPlayerBasicWeapon;

	public string weaponId = "Weap01_Iron";
	public int maintenance = 1000;
	public string precisionId = string.Empty;
	public string rangeId = string.Empty;
	public string zoomId = string.Empty;
	public string reliabilityId = string.Empty;
	
	public int precisionStep;
	public int rangeStep;
	public int zoomStep;
	public int reliabilityStep;
	public int timeStep;
	
	/// <summary>
	/// A weapon built without an id starts as owned; one built from an id starts as the current
	/// weapon.
	/// </summary>
	public Weapon_shop_Table.State state = Weapon_shop_Table.State.owned;

	public static int MAXBREAKING = 1000;
	public static string BaseWeaponId = "Weap01_Iron";

	public PlayerWeaponData(){
		weaponId = BaseWeaponId;
		maintenance = WeaponData.wapons[weaponId].maintenance;
	}

	public PlayerWeaponData(string _weaponId){
		weaponId = _weaponId;
		// Maintenance comes from WeaponData.wapons while the starting stat ids come from
		// DataManager's WeaponDataList, so the id must be present in both.
		maintenance = WeaponData.wapons[_weaponId].maintenance;
		WeaponData tempData = DataManager.Instance.WeaponDataList[weaponId];
		precisionId = tempData.precisionmin;
		rangeId = tempData.rangemin;
		zoomId = tempData.zoommin;
		reliabilityId = tempData.reliabilitymin;
		state = Weapon_shop_Table.State.current;
	}

	public WeaponData weaponData
	{
		// Looked up in DataManager on every access rather than cached.
		get { return DataManager.Instance.WeaponDataList[weaponId]; }
	}

	public float timeLevel
	{
		get { 
			// Linear in the step count: timemin 1.0, timestep 0.5 and timeStep 2 give 2.0.
			return weaponData.timemin + (weaponData.timestep*timeStep);
		}
	}

	public float precisionValue
	{
		get { 
			// Step 0 keeps the min id; otherwise the walk below lands that many keys after the
			// min, stopping early at the max id.
			precisionId = weaponData.precisionmin;
			if( precisionStep != 0 ) {
				bool onCounting = false;
				int localStep = precisionStep;
				// Keys are visited in the order the dictionary enumerates them. With keys A, B, C,
				// D, min B, max D and step 1: B drops localStep to 0, then C drops it to -1 and is
				// chosen. Step 5 stops at D instead.
				foreach(string ss in WeaponPrecisionData.objectList.Keys) {
					if( !onCounting && weaponData.precisionmin == ss ) {
						onCounting = true;
					}
					if( onCounting ) {
						localStep--;
						if( localStep < 0 || ss == weaponData.precisionmax ) {
							precisionId = ss;
							break;
						}
					}
					// Reached on every pass that does not break, so a min id absent from the table
					// leaves the max id selected.
					precisionId = weaponData.precisionmax;
				}
			}
			// An id missing from the table yields the neutral 1.
			if( WeaponPrecisionData.objectList.ContainsKey(precisionId) ) {
				return WeaponPrecisionData.objectList[precisionId].percentage; 
			}
			return 1f;
		}
	}
	
	public float precisionPercentage
	{
		get { 
			// Same walk and lookup as precisionValue, returning the same percentage field.
			precisionId = weaponData.precisionmin;
			if( precisionStep != 0 ) {
				bool onCounting = false;
				int localStep = precisionStep;
				foreach(string ss in WeaponPrecisionData.objectList.Keys) {
					if( !onCounting && weaponData.precisionmin == ss ) {
						onCounting = true;
					}
					if( onCounting ) {
						localStep--;
						if( localStep < 0 || ss == weaponData.precisionmax ) {
							precisionId = ss;
							break;
						}
					}
					precisionId = weaponData.precisionmax;
				}
			}
			if( WeaponPrecisionData.objectList.ContainsKey(precisionId) ) {
				return WeaponPrecisionData.objectList[precisionId].percentage; 
			}
			return 1f;
		}
	}

	public float rangeValue
	{
		get { 
			// Same walk over WeaponRangeData; returns the range field of the chosen entry.
			rangeId = weaponData.rangemin;
			if( rangeStep != 0 ) {
				bool onCounting = false;
				int localStep = rangeStep;
				foreach(string ss in WeaponRangeData.objectList.Keys) {
					if( !onCounting && weaponData.rangemin == ss ) {
						onCounting = true;
					}
					if( onCounting ) {
						localStep--;
						if( localStep < 0 || ss == weaponData.rangemax ) {
							rangeId = ss;
							break;
						}
					}
					rangeId = weaponData.rangemax;
				}
			}
			if( WeaponRangeData.objectList.ContainsKey(rangeId) ) {
				return WeaponRangeData.objectList[rangeId].range; 
			}
			return 1f;
		}
	}

	public float rangePercentage
	{
		get { 
			// Same walk and result as rangeValue.
			rangeId = weaponData.rangemin;
			if( rangeStep != 0 ) {
				bool onCounting = false;
				int localStep = rangeStep;
				foreach(string ss in WeaponRangeData.objectList.Keys) {
					if( !onCounting && weaponData.rangemin == ss ) {
						onCounting = true;
					}
					if( onCounting ) {
						localStep--;
						if( localStep < 0 || ss == weaponData.rangemax ) {
							rangeId = ss;
							break;
						}
					}
					rangeId = weaponData.rangemax;
				}
			}
			if( WeaponRangeData.objectList.ContainsKey(rangeId) ) {
				return WeaponRangeData.objectList[rangeId].range; 
			}
			return 1f;
		}
	}

	public WeaponRangeData weaponRangeData
	{
		get { 
			// Same walk, but returns the whole entry, falling back to the fixed key below when the
			// chosen id is absent.
			rangeId = weaponData.rangemin;
			if( rangeStep != 0 ) {
				bool onCounting = false;
				int localStep = rangeStep;
				foreach(string ss in WeaponRangeData.objectList.Keys) {
					if( !onCounting && weaponData.rangemin == ss ) {
						onCounting = true;
					}
					if( onCounting ) {
						localStep--;
						if( localStep < 0 || ss == weaponData.rangemax ) {
							rangeId = ss;
							break;
						}
					}
					rangeId = weaponData.rangemax;
				}
			}
			if( WeaponRangeData.objectList.ContainsKey(rangeId) ) {
				return WeaponRangeData.objectList[rangeId]; 
			}
			return WeaponRangeData.objectList["RangeWeapon1_01"];
		}
	}

	public float zoomValue
	{
		get { 
			// Same walk over WeaponZoomData, returning its value field.
			zoomId = weaponData.zoommin;
			if( zoomStep != 0 ) {
				bool onCounting = false;
				int localStep = zoomStep;
				foreach(string ss in WeaponZoomData.objectList.Keys) {
					if( !onCounting && weaponData.zoommin == ss ) {
						onCounting = true;
					}
					if( onCounting ) {
						localStep--;
						if( localStep < 0 || ss == weaponData.zoommax ) {
							zoomId = ss;
							break;
						}
					}
					zoomId = weaponData.zoommax;
				}
			}
			if( WeaponZoomData.objectList.ContainsKey(zoomId) ) {
				return WeaponZoomData.objectList[zoomId].value; 
			}
			return 1f;
		}
	}
	public string zoomPercentage
	{
		get { 
			// Returns the zoom entry's percentage as text, with "1" as the fallback.
			zoomId = weaponData.zoommin;
			if( zoomStep != 0 ) {
				bool onCounting = false;
				int localStep = zoomStep;
				foreach(string ss in WeaponZoomData.objectList.Keys) {
					if( !onCounting && weaponData.zoommin == ss ) {
						onCounting = true;
					}
					if( onCounting ) {
						localStep--;
						if( localStep < 0 || ss == weaponData.zoommax ) {
							zoomId = ss;
							break;
						}
					}
					zoomId = weaponData.zoommax;
				}
			}
			if( WeaponZoomData.objectList.ContainsKey(zoomId) ) {
				return WeaponZoomData.objectList[zoomId].percentage; 
			}
			return "1";
		}
	}

	public int reliabilityValue
	{
		get { 
			// Same walk over WeaponReliabilityData; this integer is what damageWeapon subtracts
			// from maintenance on each call.
			reliabilityId = weaponData.reliabilitymin;
			if( reliabilityStep != 0 ) {
				bool onCounting = false;
				int localStep = reliabilityStep;
				foreach(string ss in WeaponReliabilityData.objectList.Keys) {
					if( !onCounting && weaponData.reliabilitymin == ss ) {
						onCounting = true;
					}
					if( onCounting ) {
						localStep--;
						if( localStep < 0 || ss == weaponData.reliabilitymax ) {
							reliabilityId = ss;
							break;
						}
					}
					reliabilityId = weaponData.reliabilitymax;
				}
			}
			if( WeaponReliabilityData.objectList.ContainsKey(reliabilityId) ) {
				return WeaponReliabilityData.objectList[reliabilityId].value; 
			}
			return 1;
		}
	}
	public float reliabilityPercentage
	{
		get { 
			// Same walk, returning the reliability entry's percentage.
			reliabilityId = weaponData.reliabilitymin;
			if( reliabilityStep != 0 ) {
				bool onCounting = false;
				int localStep = reliabilityStep;
				foreach(string ss in WeaponReliabilityData.objectList.Keys) {
					if( !onCounting && weaponData.reliabilitymin == ss ) {
						onCounting = true;
					}
					if( onCounting ) {
						localStep--;
						if( localStep < 0 || ss == weaponData.reliabilitymax ) {
							reliabilityId = ss;
							break;
						}
					}
					reliabilityId = weaponData.reliabilitymax;
				}
			}
			if( WeaponReliabilityData.objectList.ContainsKey(reliabilityId) ) {
				return WeaponReliabilityData.objectList[reliabilityId].percentage; 
			}
			return 1f;
		}
	}

	public static PlayerWeaponData UnlockWeapon(string weaponId)
	{
		if (DataManager.Instance) {
			PlayerWeaponData retu = new PlayerWeaponData (weaponId);
			// The id must not already be owned; the push tag then reports the new number of owned
			// weapons, and null is returned when DataManager is absent.
			DataManager.Instance.PlayerWaponDataList.Add (retu.weaponId, retu);
			OneSignalPushManager.sendTag("PlayerWeapons", "" + DataManager.Instance.PlayerWaponDataList.Count);
			return retu;
		}
		return null;
	}

	public void damageWeapon() {
		// The base weapon never wears; the static overload repeats this check.
		if (weaponId != PlayerWeaponData.BaseWeaponId) 
		{
			damageWeapon (this);
		}
	}

	public static void damageWeapon(PlayerWeaponData pwData)
	{
		if (pwData.weaponId != PlayerWeaponData.BaseWeaponId && DataManager.Instance)
		{
			// Wear per call equals reliabilityValue: maintenance 1000 with reliability 30 drops to
			// 970, and the result is floored at 0.
			pwData.maintenance -= pwData.reliabilityValue;
			if (pwData.maintenance < 0)
				pwData.maintenance = 0;
			DataManager.Instance.savePlayerWeaponData ();
		}

	}

	public void repairWeapon(int costo, CurrencyType curType) {
		// Does not restore maintenance itself; it hands the weapon id, a crate id, the price and
		// the currency to MainMenuManager.
		MainMenuManager.instance.gotoRepairWeapon(weaponData.id, true, false, "Crate01", costo, curType);
	}

	public static void repairWeapon(PlayerWeaponData pwData)
	{
		if (DataManager.Instance)
		{
			// Restores maintenance to the weapon's full catalogue value, then saves.
			pwData.maintenance = WeaponData.wapons[pwData.weaponId].maintenance;
			DataManager.Instance.savePlayerWeaponData ();
		}
	}

	public void selectWeapon() {
		selectWeapon (this);
	}

	public static void selectWeapon(PlayerWeaponData pwData)
	{
		if (DataManager.Instance)
		{
			// The equipped weapon is demoted first (lvlupCurrent to lvlup, anything else to
			// owned), so re-selecting the equipped weapon still ends as current or lvlupCurrent.
			if(DataManager.Instance.PlayerWaponDataList[PlayerData.Instance.ecquippedWeaponId].state == Weapon_shop_Table.State.lvlupCurrent)
				DataManager.Instance.PlayerWaponDataList[PlayerData.Instance.ecquippedWeaponId].state = Weapon_shop_Table.State.lvlup;
			else
				DataManager.Instance.PlayerWaponDataList[PlayerData.Instance.ecquippedWeaponId].state = Weapon_shop_Table.State.owned;
			
			if(pwData.state == Weapon_shop_Table.State.lvlup)
				pwData.state = Weapon_shop_Table.State.lvlupCurrent;
			else
				pwData.state = Weapon_shop_Table.State.current;
			
			// The choice is stored both in LocalSave and in PlayerData before the weapon list is
			// saved.
			LocalSave.EcquippedWeaponId = pwData.weaponId;
			PlayerData.Instance.ecquippedWeaponId = pwData.weaponId;
			DataManager.Instance.savePlayerWeaponData ();
		}
	}
}
