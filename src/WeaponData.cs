/*
 * Weapon definitions and their stat lookup tables, each table being a static string-keyed
 * dictionary that is null until assigned. WeaponData stores string keys and resolves them through
 * WeaponPrecisionData, WeaponZoomData and WeaponReliabilityData in its read-only properties, so
 * those dictionaries must be assigned before the properties are read. A missing key makes
 * precision and consume fall back to 1 and zoom to 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Fourteen static bounds, all starting at 0, so every min and max reads 0 until assigned.
/// </summary>
public class MaxWeaponValue
 {
	
	public static int PrecisionMin = 0;
	public static int PrecisionMax = 0;
    public static int RangeMin = 0;
	public static int RangeMax = 0;
	public static int ReliabilityMin = 0;
	public static int ReliabilityMax = 0;
	public static int ZoomMin = 0;
	public static int ZoomMax = 0;
    public static int TimeMin = 0;
    public static int TimeMax = 0;
	public static int recoilMin = 0;
	public static int recoilMax = 0;
    public static int speedRecoilMin = 0;
    public static int speedRecoilMax = 0;

}

//Shoot weapon Passive
public class SightData
{
    /// <summary>
    /// Every field has an initializer, so a new sight has empty strings, a muzletime of 0.1 and
    /// zero for the rest.
    /// </summary>
    public string id = string.Empty;
    public string icon = string.Empty;
    public string scopeicon = string.Empty;
    public string muzleicon = string.Empty;
    public float muzletime = 0.1f;
    public float muzleposx = 0.0f;
    public float muzleposy = 0.0f;
    public float center_x = 0.0f;
    public float center_y = 0.0f;
    public float zoom = 0.0f;
    public int zoomMaskSize = 0;

    public static Dictionary<String, SightData> objectList;
}

/// <summary>
/// Only ampnoisemax and timenoise have initializers, both 1; every other numeric field starts at 0
/// and id starts as null.
/// </summary>
public class WeaponPrecisionData
{
    public float ampnoisemax = 1f;
    public float timenoise = 1f;

    public string id;
    public float percentage;

    public float rotationspeed;
    public float speedClamp;

    public float inerziaTouch;
    public float inerziaRelease;

    public float ampnoisemin;
    public float speednoise;

    public float waitnoisemin;
    public float waitnoisema;
	
    public static Dictionary<String, WeaponPrecisionData> objectList;

}

//Shoot weapon Attack
public class WeaponRangeData
{
    public string id;
    public float range;
    public float speedup;
    public float trajectoryup;

    public static Dictionary<string, WeaponRangeData> objectList;
}

public class WeaponZoomData
{
    public string id;
    /// <summary>
    /// Here percentage is a string, while value is the float that WeaponData.zoom returns.
    /// </summary>
    public string percentage;
    public float value;

    public static Dictionary<String, WeaponZoomData> objectList;
}

public class WeaponReliabilityData
{
    public string id;
    public float percentage;
    public int value;

    public static Dictionary<String, WeaponReliabilityData> objectList;
}

public class MaintenanceLevelsData
{
    public string id;
    public int value;
    public string color;

    public static Dictionary<String, MaintenanceLevelsData> objectList;
}


public class RarityData
{
    public string id;
    public string name;
    public string color;

    public static Dictionary<String, RarityData> objectList;
}

public class WeaponData
{
    public static Dictionary<String, WeaponData> wapons;

    public string id;
    public string name;
    public int level;

    public CategoryMode category;

    public string rarity;
    
    public int tryable;

    /// <summary>
    /// precisionmin is the key that precision looks up; in the precision, range, zoom and
    /// reliability groups, min and max are strings, while the time group uses floats.
    /// </summary>
    public string precisionmin;
    public string precisionmax;
    public float precisionchance;
    public int precisionstep;
    public int precisiontotstep;

    public float timemin;
    public float timemax;
    public float timechance;
    public float timestep;
    public float timetotstep;

    public string rangemin;
    public string rangemax;
    public float rangechance;
    public int rangestep;
    public int rangetotstep;

    public string zoommin;
    public string zoommax;
    public float zoomchance;
    public int zoomstep;
    public int zoomtotstep;

    public string reliabilitymin;
    public string reliabilitymax;
    public float reliabilitychance;
    public int reliabilitystep;
    public int reliabilitytotstep;

    public int maintenance;

    /// <summary>
    /// Starts as 81 zeros; bulletSpeedData has the same length, and its default values fall from
    /// 300 to 175 without ever rising.
    /// </summary>
    public float[] trajectoryData = new float[81];
    public float[] bulletSpeedData = new float [81]
    {300.0f,297.0f,294.0f,291.0f,288.0f,285.0f,282.0f,280.0f,277.0f,275.0f,273.0f,270.0f,268.0f,266.0f,264.0f,261.0f,259.0f,257.0f,255.0f,253.0f,252.0f,250.0f,248.0f,246.0f,244.0f,242.0f,241.0f,239.0f,237.0f,236.0f,234.0f,232.0f,231.0f,229.0f,228.0f,226.0f,225.0f,223.0f,222.0f,220.0f,219.0f,218.0f,216.0f,215.0f,213.0f,212.0f,211.0f,209.0f,208.0f,207.0f,206.0f,204.0f,203.0f,202.0f,201.0f,200.0f,198.0f,197.0f,196.0f,195.0f,194.0f,193.0f,192.0f,191.0f,190.0f,188.0f,187.0f,186.0f,185.0f,184.0f,184.0f,183.0f,182.0f,181.0f,180.0f,179.0f,178.0f,177.0f,176.0f,175.0f,175.0f};

    public string menuicon;
    public string sighticon;

    public string sfx;

    public int coinsfullrecharge;
    public int bucksfullrecharge;

    public int basicweapon;
    public int isInGameMenu;
    public string trajectoryId;
    public string speedDataId;
    public int bulletOffset = 0;
    public int breath = 0;

    /// <summary>
    /// Returns the percentage of the WeaponPrecisionData row under precisionmin, or 1 when that key
    /// is absent; precisionmin must not be null, because Dictionary.ContainsKey throws on a null
    /// key.
    /// </summary>
    public float precision
    {
        get
        {
            return WeaponPrecisionData.objectList.ContainsKey(precisionmin) ? WeaponPrecisionData.objectList[precisionmin].percentage : 1;
        }
    }

    /// <summary>
    /// Reads timemin directly, with no table lookup.
    /// </summary>
    public float time
    {
        get
        {
            return timemin;
        }
    }

    /// <summary>
    /// A missing zoommin key logs a message and returns 0, so a caller cannot tell a missing row
    /// from a row whose value is 0.
    /// </summary>
    public float zoom
    {
        get
        {
            if (WeaponZoomData.objectList.ContainsKey(zoommin))
            {
                return WeaponZoomData.objectList[zoommin].value;
            }
            else
            {
                Debug.Log("NonHoTrovatoZoom");
                return 0;
            }
        }
    }

    /// <summary>
    /// Returns the int value of the WeaponReliabilityData row under reliabilitymin, falling back to
    /// 1 when the key is absent, the same fallback that precision uses.
    /// </summary>
    public int consume
    {
        get
        {
            return WeaponReliabilityData.objectList.ContainsKey(reliabilitymin) ? WeaponReliabilityData.objectList[reliabilitymin].value : 1;
        }
    }

}
