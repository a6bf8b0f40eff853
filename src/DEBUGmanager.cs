/*
 * Keeps a persistent debug object that caps the frame rate at 60 and exposes toggle handlers for
 * UI buttons. Start registers the object as the static instance and keeps it alive across scene
 * loads, so instance stays null until that first Start runs. Each toggle flips a static flag and
 * rewrites the text of a label it finds by name in the active scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class DEBUGmanager : MonoBehaviour {

    public  static DEBUGmanager  instance;
    public static bool isDevelopmentBuild;
    public  bool  IsDebug;
	public  bool GAMEWIN;
	public  bool GAMELOSE;

	public  bool DeletePlayerPref;
	public  int  Curr1;
	public  int  Curr2;
	public  bool unlockall=false;
	public  bool isIpad;

	public string scenario = "Scenario01";
	public int level = 1;
	public static bool stressStesDebug = false;
	public static bool uniqueuser = true;
	public static bool forceAndroidId = false;
	
    // Use this for initialization
 	private void  Start () {
		Application.targetFrameRate=60;
		DontDestroyOnLoad(gameObject);
	    instance=this;
		// The coroutine is started by its method name string, so renaming debug breaks this call
		// without a compile error.
		StartCoroutine("debug");
	}
	private void  Update () {
	}

 	IEnumerator debug () {
		// When IsDebug is false the coroutine ends at once; otherwise it waits a single frame and
		// then ends.
		if (IsDebug)
		{
            yield return null;
		}
	}

	public void setfakerecipe()
	{
		if (GlobalStoreManager.isFakeReceive)
		{
			GlobalStoreManager.isFakeReceive=false;
			// The label is looked up by name on every click, so the scene must contain an active
			// object called LabelFakeReceive with a UILabel.
			GameObject.Find("LabelFakeReceive").GetComponent<UILabel>().text="real receive";
		}
		else
		{
			GameObject.Find("LabelFakeReceive").GetComponent<UILabel>().text="fake receive";
			GlobalStoreManager.isFakeReceive=true;
		}
	}
	public void setFakeREpaly()
	{
	}

	public void testGetReplay()
	{
		// With the default values, scenario Scenario01 and level 1 give the ID Scenario01-1.
		string replayID = string.Empty+scenario+"-"+level;
		Debug.Log("Carica vera  Lista replay "+replayID);
	}

	public void onstressTesOn()
	{
		if (stressStesDebug )
		{
			stressStesDebug=false;
			GameObject.Find("lblStressTEst").GetComponent<UILabel>().text="stress off";
		}
		else
		{
			stressStesDebug=true;
			GameObject.Find("lblStressTEst").GetComponent<UILabel>().text="stress on";
		}
	}

	public void uniqueuserclick()
	{
		if (uniqueuser )
		{
			uniqueuser=false;
			GameObject.Find("lblStressuniqueuser").GetComponent<UILabel>().text="unique user off";
		}
		else
		{
			uniqueuser=true;
			GameObject.Find("lblStressuniqueuser").GetComponent<UILabel>().text="unique user on";
		}
	}
	
	public void forceAndroidIdClick()
	{
		if (forceAndroidId )
		{
			forceAndroidId=false;
			GameObject.Find("lblForceAndroidId").GetComponent<UILabel>().text="Force Android ID: Off";
		}
		else
		{
			forceAndroidId=true;
			GameObject.Find("lblForceAndroidId").GetComponent<UILabel>().text="Force Android ID: On";
		}
	}
}
