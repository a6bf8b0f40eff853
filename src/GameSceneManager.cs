using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneManager : MonoBehaviour
{
    public GameObject fakeLoading;
    UI2DSprite sprback;
    // Start is called before the first frame update
    void Start()
    {


        sprback = fakeLoading.GetComponentInChildren<UI2DSprite>();

       

            // Loads the scenario icon into the loading screen sprite while the fake loading panel
            // is shown.
            StartCoroutine(LoadAssetBundles.insance.setSprite("icone", DataManager.Instance.CurrentScenarioData.icon, sprback));

            fakeLoading.SetActive(true);
     

        GameObject ambiente = GameObject.Find("scenario_ambient_music");

        // A scene without the ambient music leaves no scenario music to switch on later.
        AudioManager.instance.scenario_music = ambiente != null ? ambiente.GetComponent<AudioSource>() : null;

        if (ambiente != null && AudioManager.musicOn == false)
        {
            ambiente.SetActive(false);
        }

        // Delays the additive load of the Game scene by 0.2 seconds, giving the loading panel a
        // chance to be drawn first.
        Invoke("Start2", 0.2f);
    }



    IEnumerator Start1()
    {
        yield return SceneManager.LoadSceneAsync("Game", LoadSceneMode.Additive);
        Debug.Log("Loading complete");
    }

    void Start2()
    {
        TweenAlpha alpha = sprback.gameObject.AddComponent<TweenAlpha>();
        alpha.from = 1;
        alpha.to = 0;
        alpha.duration = 0.3f;
        alpha.PlayForward();
        // Loads the Game scene synchronously and additively, so its objects exist alongside this
        // scene.
        SceneManager.LoadScene("Game", LoadSceneMode.Additive);
        fakeLoading.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
