/*
 * Handles the pause panel's quit and continue buttons, including the audio switch between the
 * in-match loops and the menu loop. attivaAudio unpauses the audio and, when effects are on,
 * restarts the scenario audio. Quitting sets MainMenuManager.JumpTo for the menu scene to read, or
 * moves a running tutorial on to its third stage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PnlPause : MonoBehaviour {


    bool isendgame = true;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void OnDisable() {
    }

    public void onQuitClick() {
        isendgame = false;

        DataManager.Instance.sponsoredEntryFee = false;

        // Quitting during the first or second tutorial jumps to tut3 and loads the End scene
        // instead of the main menu, skipping the JumpTo setting below.
        if (TutorialManager.state == tutorialState.tut1 || TutorialManager.state == tutorialState.tut2) {
            TutorialManager.isTutorial1 = false;
            TutorialManager.isTutorial2 = false;
            TutorialManager.isTutorial3 = true;
            TutorialManager.setState(tutorialState.tut3);
            AudioManager.instance.StopAllEffect();
            attivaAudio();
            AudioManager.stopEffectLoop("scenario_playerLoop");
            AudioManager.playEffect("Click_generic");
            AudioManager.playEffectLoop("Menu_Loop");

            AnaliticsManager.SendDesignEvent("SH_SINGLE:Pause:Quit");

            SceneManager.LoadScene("End");

            return;
        }

        // Training quits clear the training data and set JumpTo to 2; every other mode sets 1.
        if (GameManager.gameMode == GameMode.training) {
            PlayerData.Instance.resetTrainingData();
            MainMenuManager.JumpTo = 2;
        }
        else
            MainMenuManager.JumpTo = 1;

        // attivaAudio may restart scenario_playerLoop on the player's turn, and the next line
        // stops it again before the menu loop starts.
        AudioManager.instance.StopAllEffect();
        attivaAudio();
        AudioManager.stopEffectLoop("scenario_playerLoop");
        AudioManager.playEffect("Click_generic");
        AudioManager.playEffectLoop("Menu_Loop");

        AnaliticsManager.SendDesignEvent("SH_SINGLE:Pause:Quit");

        SceneManager.LoadScene("MainMenu");
    }

    public void onContinueClick() {
        isendgame = false;
        attivaAudio();
        AudioManager.stopEffectLoop("Menu_Loop");
        AudioManager.playEffect("Click_generic");
        AnaliticsManager.SendDesignEvent("SH_SINGLE:Pause:Continue");
        GameUiManager.instance.IsOverButton = false;
        GameManager.isPause = false;
        gameObject.SetActive(false);
    }

    public void attivaAudio() {
        AudioManager.instance.unPausaAudio();

        // Only when sfxOn is set does it restart the player loop on the player's turn and
        // reactivate and replay scenario_music when that exists.
        if (AudioManager.sfxOn) {
            if (GameManager.Instance.playerTurn)
                AudioManager.playEffectLoop("scenario_playerLoop");

            if (AudioManager.instance.scenario_music != null) {
                AudioManager.instance.scenario_music.gameObject.SetActive(true);
                AudioManager.instance.scenario_music.Play();
            }
        }
    }
}
