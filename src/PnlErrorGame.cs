/*
 * Handles the buttons of the in-game error panel: quit to the main menu, reload the current
 * scenario, or close the panel and keep playing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PnlErrorGame : MonoBehaviour {
    public UILabel errorMessage;

    public GameObject btnRetry;
    public GameObject btnContinue;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void onQuitClick() {
        // Time.timeScale carries over into the next scene, so it is reset to 1 before the main
        // menu loads.
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    public void onRestartClick() {
        // Scenario01 is loaded directly by scene name; any other scenario goes through the
        // LoadAssetBundles coroutine with its Bundle_ID passed as the first two arguments.
        if (DataManager.Instance.CurrentScenarioData.scena == "Scenario01") {
            SceneManager.LoadScene(DataManager.Instance.CurrentScenarioData.scena);
            return;
        }

        StartCoroutine(LoadAssetBundles.insance.LoadSceneAsync(DataManager.Instance.CurrentScenarioData.Bundle_ID, DataManager.Instance.CurrentScenarioData.Bundle_ID, DataManager.Instance.CurrentScenarioData.scena));
    }

    public void onContinueClick() {
        GameUiManager.instance.IsOverButton = false;
        gameObject.SetActive(false);
    }


}
