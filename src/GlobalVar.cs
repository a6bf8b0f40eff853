/*
 * Process-wide settings: plain static fields for scores, version and the debug flag, plus
 * properties that read and write PlayerPrefs on every access, so their values persist between
 * sessions.
 */
using UnityEngine;


public class GlobalVar {

    public static float versionClient = 0;
    
    public static float contentClientVersion
    {
        get
        {
            return PlayerPrefs.GetFloat("contentClientVersion");
        }
        set
        {
            PlayerPrefs.SetFloat("contentClientVersion", value);
        }
    }

    public static string localContent
    {
        get
        {
            return PlayerPrefs.GetString("localContent");
        }
        set
        {
            PlayerPrefs.SetString("localContent", value);
        }
    }

    /// <summary>
    /// The getter maps any stored value of 0 or below to 1.0, and a missing key reads as 0, so an
    /// unset sensitivity also yields 1.0; for example, storing -2 reads back as 1.0.
    /// </summary>
    public static float sensitivita
    {
        get
        {
            float temp = PlayerPrefs.GetFloat("sensitivita");
            if (temp <= 0)
            {
                temp = 1.0f;
            }
            return temp;
        }
        set
        {
            PlayerPrefs.SetFloat("sensitivita", value);
        } 
    }

    

    public static float PLAYERSCORE = 0;
    public static float OPPONENTSCORE = 0; 

   
    public static int ScoreDecimalNumber; 

    public static bool isDebugLevel = false;

    //Store
    public static string adroidStoreUrl = "https://play.google.com/store/apps/details?id=com.raldavia.shootingrangechallenge";
    public static string iosStoreUrl = "https://itunes.apple.com/app/shooting-academy/id972037645";

}
