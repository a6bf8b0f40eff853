/*
 * Persists the equipped weapon id in PlayerPrefs.
 */
using UnityEngine;

public class LocalSave : MonoBehaviour {

    public static string EcquippedWeaponId
    {
        get
        {
            string temp = PlayerPrefs.GetString("EcquippedWeaponId");
            // An unset key reads as empty, so the first read stores and returns
            // PlayerWeaponData.BaseWeaponId, and later reads find that value already saved.
            if (temp == string.Empty)
            {
                temp = PlayerWeaponData.BaseWeaponId;
                PlayerPrefs.SetString("EcquippedWeaponId", temp);
            }
            return temp;
        }
        set
        {
            PlayerPrefs.SetString("EcquippedWeaponId", value);
        }
    }
}
