/*
 * Shot feedback entry with text, color and sound, keyed in objectList.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootText {
	public string id;
	public string text;
	public string color;
	public string audiofx;

	public static Dictionary<string, ShootText> objectList;
}
