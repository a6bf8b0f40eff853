/*
 * Debug tuning panel for training. abilita copies the live wind, target scale and breath values
 * into sliders on a 0 to 1 scale, and the change handlers map slider values back, apply them, and
 * store them in PlayerPrefs with an "isdebug" flag next to each value.
 */
using UnityEngine;

public class PnlSettingsHandler : MonoBehaviour {
    public GameObject btnDebug;
    public GameObject btnsett;

    public UILabel lblCurrentWeapon;

    [Header("sett Livello")]
    public UISlider windSlider;
    public UILabel windLbl;

    public UISlider targetScaleSlider;
    public UILabel lblTargetScale;

    public UISlider sliRespiro;
    public UILabel lblrespiro;

    public UISlider slispeed;
    public UILabel lblspeed;

    public UISlider sliinerzia;
    public UILabel lblinerzia;

    // Use this for initialization
    void Start() {
        // The debug and settings buttons appear only in training on a development build.
        if (GameManager.gameMode == GameMode.training && DEBUGmanager.isDevelopmentBuild) {
            btnDebug.SetActive(true);
            btnsett.SetActive(true);
        }
    }

    void OnEnable() {
    }

    public void abilita() {
        // Wind from -50 to 50 maps to 0 to 1, so wind 10 sets the slider to 0.6; target scale is
        // divided by 20 and breath by 100.
        windSlider.value = (LevelManager.Instance.windPower + 50) / 100f;
        windLbl.text = string.Empty + (LevelManager.Instance.windPower);

        targetScaleSlider.value = LevelManager.Instance.currentTarget.transform.localScale.x / 20f;
        lblTargetScale.text = string.Empty + (LevelManager.Instance.currentTarget.transform.localScale.x);

        sliRespiro.value = WeaponManager.Instance.respiro / 100f;
        lblrespiro.text = string.Empty + (WeaponManager.Instance.respiro);
    }
    // Update is called once per frame
    void Update() {

    }

    public void onWindSliderChange() {
        float v = UIProgressBar.current.value;
        float newValue = v * 100f;
        // This is the reverse of abilita: a value of 0.6 gives 60 - 50 = 10, while 0.237 gives
        // -26.3, which the int casts below cut to -26.
        float windPower = newValue - 50f;

        windLbl.text = string.Empty + ((int)windPower);

        PlayerPrefs.SetInt("isdebugWind", 1);
        PlayerPrefs.SetFloat("debugwind", (int)windPower);
        LevelManager.Instance.setWindPower((int)windPower);
    }

    public void onTargetScaleSliderChange() {
        float v = UIProgressBar.current.value;

        // The slider is cut to a whole scale from 0 to 20, so 0.37 gives 7. The value is applied
        // to x and y with z kept at 1, and anything below 0.05 gives scale 0.
        int newValue = (int)(v * 20f);

        lblTargetScale.text = string.Empty + (newValue);

        LevelManager.Instance.currentTarget.transform.localScale = new Vector3(newValue, newValue, 1);

        PlayerPrefs.SetInt("isdebugScale", 1);
        PlayerPrefs.SetFloat("debugscale", newValue);
    }

    #region zoom

    public void OnChangeZoom() {
    }
    #endregion zoom

    #region spira

    public void OnChangeBreathe() {
        float v = UIProgressBar.current.value;

        // The breath value is cut to an int from 0 to 100 before it is stored, so the label and
        // PlayerPrefs hold the whole number.
        int newValue = (int)(v * 100f);
        WeaponManager.Instance.respiro = newValue;
        lblrespiro.text = string.Empty + ((float)WeaponManager.Instance.respiro);

        PlayerPrefs.SetInt("isdebugBreath", 1);
        PlayerPrefs.SetFloat("debugbreath", WeaponManager.Instance.respiro);
    }
    #endregion spira

    #region speed
    public void OnChangeSpeed() {
        float v = UIProgressBar.current.value;
    }
    #endregion Speed

    #region sensibility
    public void OnChangeInerzia() {
        float v = UIProgressBar.current.value;
    }
    #endregion sensibility
}
