/*
 * Drives the in-match banners for the player turn, opponent turn, miss, time over and match end.
 * Each run method fills a label, restarts the banner's TweenPosition from the beginning, and,
 * except for the end-of-match banner, schedules an end handler two seconds later with Invoke. Both
 * turn end handlers set GameState.stop. The turn banners show the shot count and, when the target
 * changes, the distance in metres or yards according to the Metri preference. The player banner
 * can also reveal a zero-range hint built by setZeroRAngeText. The static instance is only
 * assigned in Start, so it is null before this object has started.
 */
using UnityEngine;

public class PnlAnimation : MonoBehaviour {
    public GameObject background;
    public GameObject beginPlayerTurnAnim;
    public GameObject beginOpponentTurnAnim;
    public GameObject endMatcAnim;
    public GameObject missAnimation;
    public GameObject timeOverAnimation;

    public static PnlAnimation instance;
    [Header("tutorial")]
    public GameObject pnlTutorial1;

    [Header("zero range")]
    public GameObject zeroRange;
    public UILabel lblZzeroRange;
    // Use this for initialization
    void Start() {
        instance = this;

        // The first tutorial panel is shown only when the tutorial state is tut1 when this object
        // starts.
        if (TutorialManager.state == tutorialState.tut1) {
            pnlTutorial1.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update() {

    }

    public void runBeginPlayerTurnAnimation() {
        beginPlayerTurnAnim.SetActive(true);
        UILabel lbl = beginPlayerTurnAnim.GetComponentInChildren<UILabel>();
        string text = "\n";

        // In training the text starts with a bare newline instead of the "your turn" line, which
        // keeps the later lines in the same place.
        if (GameManager.gameMode != GameMode.training)
            text = LocalizedString.GetText("lbl_your_turn") + "\n";


        // The first tutorial always shows shot 1/1; other modes show turnNumber + 1 out of
        // TotalTurn, so turn 0 of 5 reads 1/5.
        if (GameManager.gameMode == GameMode.tutorial1)
            text += LocalizedString.GetText("lbl_shotNumber") + ": " + 1 + "/" + 1 + "\n";
        else
            text += LocalizedString.GetText("lbl_shotNumber") + ": " + (GameManager.Instance.turnNumber + 1) + "/" + GameManager.Instance.TotalTurn + "\n";

        TargetBaseData currenttargetData = LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).targetbasedata;
        // lastTargetData starts as the current target and only points at the previous turn's
        // target from turn 1 onward, so on turn 0 the ids match and the turnNumber == 0 test is
        // what shows the distance.
        TargetBaseData lastTargetData = LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).targetbasedata;
        if (GameManager.Instance.turnNumber > 0) {
            lastTargetData = LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber - 1).targetbasedata;
        }

        // The zero-range hint is hidden first, so it only reappears when the distance line is
        // shown and setZeroRAngeText finds the target out of range.
        zeroRange.SetActive(false);


        if (GameManager.Instance.turnNumber == 0 || currenttargetData.id != lastTargetData.id) {

            setZeroRAngeText();
            // With Metri at 0, the raw targetData.z is shown with the metre label; otherwise z is
            // multiplied by yardConversione and floored, so z 100 with a factor of 1.1 shows 110.
            if (PlayerPrefs.GetInt("Metri") == 0)
                text += LocalizedString.GetText("lbl_distance") + ": " + LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).targetData.z + " " + LocalizedString.GetText("lbl_wea_txt_03");
            else {
                float distance = LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).targetData.z * DataManager.Instance.yardConversione;
                distance = Mathf.Floor(distance);
                text += LocalizedString.GetText("lbl_distance") + ": " + distance + " " + LocalizedString.GetText("lbl_wea_txt_03_y");

            }
        }
        lbl.text = text;

        beginPlayerTurnAnim.GetComponent<TweenPosition>().ResetToBeginning();
        beginPlayerTurnAnim.GetComponent<TweenPosition>().PlayForward();
        // The banner is hidden and the game state set to stop two seconds after it starts, whether
        // or not the tween has finished.
        Invoke("endBeginPlayerTurnAnimation", 2);

    }

    /// <summary>
    /// Picks the weapon whose range is compared against the target. In training, a non-empty
    /// tryWeaponId builds a PlayerWeaponData for the weapon being tried; training with no try
    /// weapon, and every other mode, use ecquippedWeaponData. The hint is shown only when the
    /// target's transform z is greater than that weapon's rangeValue.
    /// </summary>
    public void setZeroRAngeText() {
        if (GameManager.gameMode == GameMode.training) {
            if (PlayerData.Instance.tryWeaponId != string.Empty) {
                PlayerWeaponData tryWeaponData = new PlayerWeaponData(PlayerData.Instance.tryWeaponId);
                if (LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).transform.position.z > tryWeaponData.rangeValue) {
                    zeroRange.SetActive(true);
                    string rangeLabel = LocalizedString.GetText("lbl_wea_info_03");

                    string unit = LocalizedString.GetText("lbl_wea_txt_03");
                    if (PlayerPrefs.GetInt("Metri") != 0)
                        unit = LocalizedString.GetText("lbl_wea_txt_03_y");

                    // Both values are cut to int before subtracting, and this branch runs only
                    // when z is beyond the range, so the result is zero or negative. For example,
                    // range 300 and z 450.7 give 300 - 450 = -150. For yards the difference is
                    // multiplied and cut to int again.
                    int zeroRangeValue = (int)tryWeaponData.rangeValue - (int)LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).transform.position.z;
                    if (PlayerPrefs.GetInt("Metri") != 0) zeroRangeValue = (int)(zeroRangeValue * DataManager.Instance.yardConversione);
                    lblZzeroRange.text = rangeLabel + ": " + zeroRangeValue + " " + unit;
                }
                else {
                    zeroRange.SetActive(false);
                }
            }
            else if (LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).transform.position.z > PlayerData.ecquippedWeaponData.rangeValue) {
                zeroRange.SetActive(true);
                string rangeLabel = LocalizedString.GetText("lbl_wea_info_03");


                string unit = LocalizedString.GetText("lbl_wea_txt_03");
                if (PlayerPrefs.GetInt("Metri") != 0)
                    unit = LocalizedString.GetText("lbl_wea_txt_03_y");
                int zeroRangeValue = (int)PlayerData.ecquippedWeaponData.rangeValue - (int)LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).transform.position.z;
                if (PlayerPrefs.GetInt("Metri") != 0) zeroRangeValue = (int)(zeroRangeValue * DataManager.Instance.yardConversione);
                lblZzeroRange.text = rangeLabel + ": " + zeroRangeValue + " " + unit;
            }
            else {
                zeroRange.SetActive(false);
            }
        }
        else {
            if (LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).transform.position.z > PlayerData.ecquippedWeaponData.rangeValue) {
                zeroRange.SetActive(true);
                string rangeLabel = LocalizedString.GetText("lbl_wea_info_03");


                string unit = LocalizedString.GetText("lbl_wea_txt_03");
                if (PlayerPrefs.GetInt("Metri") != 0)
                    unit = LocalizedString.GetText("lbl_wea_txt_03_y");
                int zeroRangeValue = (int)PlayerData.ecquippedWeaponData.rangeValue - (int)LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).transform.position.z;
                if (PlayerPrefs.GetInt("Metri") != 0) zeroRangeValue = (int)(zeroRangeValue * DataManager.Instance.yardConversione);
                lblZzeroRange.text = rangeLabel + ": " + zeroRangeValue + " " + unit;
            }
            else {
                zeroRange.SetActive(false);
            }
        }
    }

    public void endBeginPlayerTurnAnimation() {
        beginPlayerTurnAnim.SetActive(false);

        // Setting GameState.stop is the last step of the player banner, after it has been hidden.
        GameManager.setSatate(GameState.stop);
    }


    public void runBeginOpponentTurnAnimation() {
        beginOpponentTurnAnim.SetActive(true);
        UILabel lbl = beginOpponentTurnAnim.GetComponentInChildren<UILabel>();

        // The opponent banner has no training or tutorial cases and no zero-range hint, but it
        // uses the same shot count and distance rules as the player banner.
        string text = LocalizedString.GetText("lbl_opponent_turn") + "\n";

        text += LocalizedString.GetText("lbl_shotNumber") + ": " + (GameManager.Instance.turnNumber + 1) + "/" + GameManager.Instance.TotalTurn + "\n";


        TargetBaseData currenttargetData = LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).targetbasedata;
        TargetBaseData lastTargetData = LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).targetbasedata;
        if (GameManager.Instance.turnNumber > 0) {
            lastTargetData = LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber - 1).targetbasedata;
        }
        if (GameManager.Instance.turnNumber == 0 || currenttargetData.id != lastTargetData.id) {
            if (PlayerPrefs.GetInt("Metri") == 0)
                text += LocalizedString.GetText("lbl_distance") + ": " + LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).targetData.z + " " + LocalizedString.GetText("lbl_wea_txt_03");
            else {
                float distance = LevelManager.Instance.getCurrentTargetObj(GameManager.Instance.turnNumber).targetData.z * DataManager.Instance.yardConversione;
                distance = Mathf.Floor(distance);
                text += LocalizedString.GetText("lbl_distance") + ": " + distance + " " + LocalizedString.GetText("lbl_wea_txt_03_y");

            }
        }
        lbl.text = text;

        beginOpponentTurnAnim.GetComponent<TweenPosition>().ResetToBeginning();
        beginOpponentTurnAnim.GetComponent<TweenPosition>().PlayForward();
        Invoke("endBeginOpponentTurnAnimation", 2);
    }

    public void endBeginOpponentTurnAnimation() {
        beginOpponentTurnAnim.SetActive(false);
        // The miss and time-over banners are also hidden here, because their run methods schedule
        // this same handler.
        missAnimation.SetActive(false);
        timeOverAnimation.SetActive(false);

        GameManager.setSatate(GameState.stop);
    }

    public void runEndMatchAnimation() {
        endMatcAnim.SetActive(true);
        UILabel lbl = endMatcAnim.GetComponentInChildren<UILabel>();

        string text = string.Empty;
        // Outside training, the result compares GlobalVar.PLAYERSCORE with OPPONENTSCORE, and
        // equal scores give the draw text; training always gets the training text.
        if (GameManager.gameMode != GameMode.training) {
            if (GlobalVar.PLAYERSCORE > GlobalVar.OPPONENTSCORE) {
                text += LocalizedString.GetText("lbl_end_Win");
            }
            else if (GlobalVar.PLAYERSCORE < GlobalVar.OPPONENTSCORE) {
                text += LocalizedString.GetText("lbl_end_lose");
            }
            else {
                text += LocalizedString.GetText("lbl_end_draw");
            }


        }
        else
            text += LocalizedString.GetText("lbl_end_training");

        lbl.text = text;

        // No timer is scheduled for the end banner; endEndMAtchAnimation has to be called to hide
        // it and move on to the end screen.
        endMatcAnim.GetComponent<TweenPosition>().ResetToBeginning();
        endMatcAnim.GetComponent<TweenPosition>().PlayForward();
    }

    public void endEndMAtchAnimation() {
        endMatcAnim.SetActive(false);
        GameManager.Instance.goToEndScreen();
    }


    public void runMissAnimation() {
        missAnimation.SetActive(true);




        missAnimation.GetComponent<TweenPosition>().ResetToBeginning();
        missAnimation.GetComponent<TweenPosition>().PlayForward();
        // The miss and time-over banners reuse the opponent-turn end handler, which hides them with
        // the opponent banner and sets the stop state.
        Invoke("endBeginOpponentTurnAnimation", 2);
    }

    public void runTimeOverAnimation() {
        timeOverAnimation.SetActive(true);




        timeOverAnimation.GetComponent<TweenPosition>().ResetToBeginning();
        timeOverAnimation.GetComponent<TweenPosition>().PlayForward();
        Invoke("endBeginOpponentTurnAnimation", 2);
    }
}
