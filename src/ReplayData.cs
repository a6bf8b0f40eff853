/*
 * Replay entry naming a scenario, a min–max range, a level and a minimum score; objectList holds
 * entries by string key.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;

public class ReplayData {
	public string idscenario = "Scenario01";
	public int	minrange = 1;
	public int	maxrange = 1000;
	public int	level;
	public int	minscore;

	public static Dictionary<string, ReplayData> objectList;

	public ReplayData(){}
}
