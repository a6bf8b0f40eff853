using UnityEngine;

public class BackgroundCamera : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Debug.Log("SCREEEN RATIO " + (float)Screen.width / (float)Screen.height);
        float FixedTargetRatio = (4.0f / 3.0f); //target aspectratio    
        //current resolution aspect ratio
        float CurrentRatio = (float)Screen.width / (float)Screen.height;  //current  aspectratio

        // Scales the 60 degree field of view by 4:3 over the screen ratio. On a 16:9 screen that
        // gives 60 / 1.78 * 1.33 = 45 degrees.
        GetComponent<Camera>().fieldOfView =
            60.0f / CurrentRatio * FixedTargetRatio;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
