/*
 * Target definition with wind limits, per-zone colors and points, combo multipliers, and range
 * bounds and labels. Each group exists twice: as numbered fields and as an array (zoneColor,
 * zonePoint, combo, rangepoint, rangeText). The class itself does not copy the numbered fields
 * into the arrays, so whatever loads the data must fill both.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TargetBaseData	{
	
	public string id;
	public string prefab;
	public int		windmin;
	public int		windmax;
	public int		decimalpoints;
	
	public string zone1color;            
	public string zone2color;            
	public string zone3color;            
	public string zone4color;            
	public string zone5color;            
	public string zone6color;            
	public string zone7color;            
	public string zone8color;            
	public string zone9color;
	public string zone10color;
	
	public string[] zoneColor;
	
	public int zone2point;
	public int zone3point;
	public int zone4point;
	public int zone5point;
	public int zone6point;
	public int zone7point;
	public int zone8point;
	public int zone9point;
	public int zone10point;
	
	public int[] zonePoint;

	public float combo1;
	public float combo2;  
	public float combo3;  
	public float combo4;  
	public float combo5;
	
	public float[] combo;

	public string   rangepoint1;
	public string   rangepoint2;
	public string   rangepoint3;
	public string   rangepoint4;
	public string   rangepoint5;
	public string   rangepoint6;
	
	public Range[]  rangepoint;

	public string rangetext1;
	public string rangetext2;
	public string rangetext3;
	public string rangetext4;
	public string rangetext5;
	public string rangetext6;
	
	public string[] rangeText;

	public string hitSfx = string.Empty;
	
	public static Dictionary<string, TargetBaseData> objectList;

	/// <summary>
	/// Has no backing field; the first zone's points come from zonePoint[0], so zonePoint must be
	/// filled before this is read.
	/// </summary>
	public int zone1point
	{
		get { return zonePoint[0]; }
	}
}
