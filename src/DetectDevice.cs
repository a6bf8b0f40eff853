using UnityEngine;
using System;

public class DetectDevice : MonoBehaviour
{
    public static bool IsPhone()
    {
		try
		{
        // Taken from the pixels, as dpi would cancel out (and is 0 where unknown): a 1080x1920
        // portrait screen gives 1.78 and counts as a phone, while any landscape screen gives less than 1.
        float ProportionDevice = (float)Screen.height / Screen.width;
		
		//1.4 XCode = 4.5 / 3.21
        if (ProportionDevice < 1.4f)
        return false;
			else
				return true;
				
			
		}
		catch(Exception)
		{
			return false;
		}
    }
}
