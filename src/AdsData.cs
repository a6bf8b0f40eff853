/*
 * Plain data record for one ad entry, with a shared static string-keyed dictionary of such
 * entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AdsData
{
    public string id;
    public int frequency;
    public int reward;
    public int sequence;

    public AdsData()
    {
        id = string.Empty;
        frequency = 0;
        reward = 0;
        sequence = 1;
    }

    public static Dictionary<String, AdsData> objectList;

}
