using UnityEngine;
using System.Collections;

public class GlobalGooglePlayManager : MonoBehaviour {
    bool isAutenticated = false;

    public static GlobalGooglePlayManager instance = null;

    public static bool eseguito = false;

    void Awake() {
        instance = this;

        DontDestroyOnLoad(gameObject);

        eseguito = true;
        #if ENABLESTORE_ANDROID
        //listening for connection results
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

        GooglePlayConnection.Instance.Connect();
        #endif
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update()
    {
     
    }


    public void Connect() {

        #if ENABLESTORE_ANDROID
        Debug.Log("[GP] connect");

        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

        GooglePlayConnection.Instance.Connect();
        #endif
    }

    void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
        #if ENABLESTORE_ANDROID
        Debug.Log("[GP] ActionConnectionResultReceived " + result);
        if (result.IsSuccess) {
            Debug.Log("[GP] Connected!");
            isAutenticated = true;
        }
        else {
            Debug.Log("[GP]  Cnnection failed with code: " +result.code);

        }
        #endif
    }
    
    void ActionOAuthTokenLoaded(string token) {
        #if ENABLESTORE_ANDROID
        Debug.Log("[GP] ActionOAuthTokenLoaded " + GooglePlayManager.Instance.loadedAuthToken);
        #endif
    }
    
    public void unlockAchivement( string id ) {
        #if ENABLESTORE_ANDROID
        Debug.Log("[GP] unlockAchivement");

        GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
        GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;

        if (isAutenticated)
        {
            Debug.Log("[GP] isAutenticated " + isAutenticated);

            GooglePlayManager.Instance.UnlockAchievementById(id);
            AndroidNativeUtility.HideCurrentPopup();
        }
        else
        {
            StartCoroutine(unlockAchivementRutnine(id));
        }
        #endif
    
    }

    IEnumerator unlockAchivementRutnine(string id)
    {
        #if ENABLESTORE_ANDROID
        Debug.Log("[GP] unlockAchivementRutnine 1");
        while (!isAutenticated)
        {
            yield return null;
        }

        Debug.Log("[GP] unlockAchivementRutnine 2");

        GooglePlayManager.Instance.UnlockAchievementById(id);
        #else
        yield break;
        #endif
    }
    

    void OnAchievementUpdated(GP_AchievementResult result) {
        #if ENABLESTORE_ANDROID
        Debug.Log("[GP]OnAchievementUpdated " + result.IsSucceeded);
        string message = result.Response.ToString();
        string achievementID = result.achievementId;
        Debug.Log("[GP]OnAchievementUpdated Id: " + achievementID +" "+ message);
        #endif
    }

    public void ShowAchievementsUI() {
        #if ENABLESTORE_ANDROID
        if (isAutenticated) {
            Debug.Log("[GP] ShowAchievementsUI " + isAutenticated);

            GooglePlayManager.Instance.ShowAchievementsUI();
        }
        else {

            Connect();
            StartCoroutine(ShowAchievementsUIRutnine());
        }
        #endif
    }

    IEnumerator ShowAchievementsUIRutnine()
    {
        #if ENABLESTORE_ANDROID
        Debug.Log("[GP] ShowAchievementsUIRutnine 1");
        while (!isAutenticated) {
            yield return null;
        }

        Debug.Log("[GP] ShowAchievementsUIRutnine 2");

        GooglePlayManager.Instance.ShowAchievementsUI();
        #else
        yield break;
        #endif
        }

    }
