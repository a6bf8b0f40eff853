/*
 * Holds a level's ids, difficulty, raw string data and its targets; the constructor makes
 * targetList non-null.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelData {
	
	public static Dictionary<string, LevelData> objectList;
	public int objectId;
	public int levelId;
	public int difficulty;
	public string stringData;
	public List<TargetData> targetList;

	public LevelData() {
		targetList = new List<TargetData>();
	}

	public void parseTargetData() {
	}
}
