/*
 * Plain data record holding eight bonus id slots, each defaulting to an empty string, plus a spin
 * count starting at 0, kept in a static string-keyed dictionary.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class DailyExtraData
{

    public string Bonus01_ID = string.Empty;
    public int numerospin = 0;

    public string Bonus02_ID = string.Empty;

    public string Bonus03_ID = string.Empty;

    public string Bonus04_ID = string.Empty;

    public string Bonus05_ID = string.Empty;

    public string Bonus06_ID = string.Empty;

    public string Bonus07_ID = string.Empty;

    public string Bonus08_ID = string.Empty;

    public static Dictionary<String, DailyExtraData> objectList;



}
