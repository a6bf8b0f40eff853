using UnityEngine;

/// <summary>
/// On first wake, spawns obj as a child and keeps itself across scenes.
/// </summary>
public class DontDestroyonload2 : MonoBehaviour
{
    //our instance
    public static DontDestroyonload2 instnce;

    public bool isInitialized = false;

    public GameObject obj;

    /// <summary>
    /// A later copy destroys itself and hides the loading panel, so the first one survives.
    /// </summary>
    void Awake()
    {
        //if don't exist an instance of level in game
        if (!instnce)
        {
            // obj must be set in the inspector, or Instantiate fails.
            GameObject go = Instantiate(obj);
            go.transform.parent = transform;

            isInitialized = true;

            // This is always true inside this branch, so the else part below never runs.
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
        else
        {
            // Throws NullReferenceException if no active object named pnl_Loading2 exists, because
            // GameObject.Find only returns active objects.
            GameObject.Find("pnl_Loading2").SetActive(false);
            Destroy(gameObject);
        }

  
    }
}
