/*
 * Plain data record for one daily bonus; id, type and crateid all default to the same string, and
 * quantity and chance to 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DailyBonusData
{

    public int quantity;
    public int chance;

    public static Dictionary<String, DailyBonusData> objectList;

    public string id = "Bonus01";
    public string menuicon = string.Empty;

    public string type = "Bonus01";
    public string crateid = "Bonus01";

}
