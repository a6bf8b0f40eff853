using UnityEngine;

/// <summary>
/// Keeps a single object across scene loads.
/// </summary>
public class DontDestroyonload : MonoBehaviour
{
    //our instance
    public static DontDestroyonload instnce;
    
    /// <summary>
    /// When a second copy wakes up, the older one is destroyed and the newcomer is kept.
    /// </summary>
    void Awake()
    {
        //if don't exist an instance of level in game
        if (instnce == null)
        {
            //this is the new instance
            instnce = this;
            //don't destroy this object
            DontDestroyOnLoad(this.gameObject);
        }
        //else if already exist another level in game
        else
        {
            //destroy the old instance
            DestroyImmediate(instnce.gameObject);
            //set the new level how our instance
            instnce = this;
            //don't destroy this object
            DontDestroyOnLoad(this.gameObject);
        }
    }

}
