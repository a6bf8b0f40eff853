/*
 * Plain data record for one crate, with coin and bucks costs, integer chance fields and display
 * text, kept in a static string-keyed dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CrateData
{
   

    public static Dictionary<String, CrateData> objectList;

    public string id;
    public string name;
    public string icon;
    public int coins;
    public int bucks;

    public int chanceweapon;
    public int minchanceweapon;
    public int chanceupgrade;
    public int chancerecharge;
    public int chancefullrecharge;

    public string showInMenu;

    public string raritychance;
    public string specialtext;
    public string specialcolor;
    /// <summary>
    /// Both lists start empty on each new instance, while the string fields stay null until set.
    /// </summary>
    public List<String> rarityChangeListPublic = new List<String>();
    public List<String> rarityChangeListShadow = new List<String>();
}
