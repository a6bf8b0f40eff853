/*
 * Plain holder of five string fields, all null until assigned.
 */
using UnityEngine;

public class CrateOnlineResults
{
    public string resultsString;
    public string code;
    public string action;

    public string weaponId;
    public string upgradeId;
}
