/*
 * Runs the scene's loading sequence. Start publishes the static instance, sends the player back to
 * the start menu when no DataManager exists, mounts the scenario camera under the main camera and
 * shows the loading panel. A coroutine then asks LevelManager to load the level and polls it every
 * frame. After that, startGame and a deferred awakeGameManager move the bar to full and call
 * GameManager.AwakeGame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameDataManager : MonoBehaviour
{
    private GameManager gameManager;

    public static GameDataManager instance;

    [Header("UI")]
    public GameObject pnlLoading;
    public UI2DSprite barraLoading;
    public UILabel lblLoadingLog;

    public Shader simpletextdeepalpha;

    void Start()
    {
       

        instance = this;

        CancelInvoke();

        if (DataManager.Instance == null)
        {
            SceneManager.LoadScene("StartMenu");
        }

        GameObject targetCamera = GameObject.Find("ScenarioCamera");

        // Only a scenario camera that carries an AudioListener has it disabled and its field of
        // view reset to 60.
        if (targetCamera != null && targetCamera.GetComponent<AudioListener>())
        {
            targetCamera.GetComponent<AudioListener>().enabled = false;
            targetCamera.GetComponent<Camera>().fieldOfView = 60;
        }

        GameObject mainCAmera = GameObject.Find("Main Camera");

        if (targetCamera == null || mainCAmera == null)
        {
            Debug.Log("errore caricamento scene");
        }
        else
        {
            // Zeroing the local position after reparenting puts the scenario camera exactly on the
            // main camera. Objects named Left and Right must exist, or GetComponent on the null
            // Find result throws.
            targetCamera.transform.parent = mainCAmera.transform;
            targetCamera.transform.localPosition = Vector3.zero;



            GameObject.Find("Left").GetComponent<MeshRenderer>().material.shader = simpletextdeepalpha;
            GameObject.Find("Right").GetComponent<MeshRenderer>().material.shader = simpletextdeepalpha;
        }

        pnlLoading.SetActive(true);
        lblLoadingLog.text = LocalizedString.GetText("lbl_loading");
        barraLoading.fillAmount = 0.10f;

        StartCoroutine(loadLevelData());
    }

    IEnumerator loadLevelData()
    {
        // Without a DataManager the coroutine ends at once and the game is never started.
        if (DataManager.Instance != null)
        {
            lblLoadingLog.text = LocalizedString.GetText("lbl_loading");
            barraLoading.fillAmount = 0.30f;

            if (GlobalVar.isDebugLevel)
            {
            }
            else
            {
                int targetIndex = Random.Range(0, DataManager.Instance.CurrentScenarioData.levelIds.Length);
                DataManager.Instance.SelectedLevelId = DataManager.Instance.CurrentScenarioData.targetset;
            }

            LevelManager.Instance.loadLevelData();

            // Checks once per frame until LevelManager reports the level loaded.
            while (!LevelManager.Instance.isLevelLoaded )
                yield return null;

            startGame();
        }
    }

    void startGame()
    {
        lblLoadingLog.text = LocalizedString.GetText("lbl_loading");
        barraLoading.fillAmount = 0.80f;

        Invoke("awakeGameManager", 0);
    }

    void awakeGameManager()
    {
        lblLoadingLog.text = LocalizedString.GetText("lbl_loading");
        barraLoading.fillAmount = 1.00f;

        GameManager.Instance.AwakeGame();
    }
}
