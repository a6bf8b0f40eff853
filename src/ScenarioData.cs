/*
 * Scenario table row: scene, bet and prize, target settings, XP for win, loss and draw
 * (pareggio_xp, read by PlayerData.XpGained), level and weapon category.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;

public class ScenarioData {
	
	public string id;
	public string Bundle_ID;
	public string name;
	public string scena;
	public int	bet;
	public int	prize;
	public string	targetstype;
	public string	targetsdistance;
	public string targetset;
	public string	points;
	public int	win_xp;
	public int	lose_xp;
	public int	pareggio_xp;
	public int	level;
	public int	training;
	public CategoryMode	weaponCat;
	public string icon;
	
	public int	type;

	public int	posta;
	
	public static Dictionary<string, ScenarioData> objectList;

	public int[] levelIds;

	public ScenarioData(){
		// Starts as an empty array so levelIds is non-null after construction.
		levelIds = new int[]{};
	}
}
