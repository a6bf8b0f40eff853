/*
 * Shows the debug panel only in development builds and shows the replay file name every frame. It
 * also gives other code a static log call that writes to a label.
 */
using UnityEngine;

public class DebugUiManager : MonoBehaviour
{
	public static DebugUiManager instance;

	public UILabel OutputLabel;
	public UILabel replayname;

	public GameObject debugUi;

	void Start ()
	{
		if (DEBUGmanager.isDevelopmentBuild) {
			debugUi.SetActive (true);
		} else {
			debugUi.SetActive (false);
		}
		instance = this;
	}
	void Update ()
	{
		replayname.text = "Replay: " + ReplayManager.REPLAYFILENAME;
	}

	/// <summary>
	/// Does nothing until Start has set instance. Each call replaces the label text rather than
	/// adding to it.
	/// </summary>
	public static void log (string text)
	{
		if (instance != null) {
			instance.OutputLabel.text = text;
		}
	}
}
