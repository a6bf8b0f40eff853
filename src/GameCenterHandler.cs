using UnityEngine;

public class GameCenterHandler : MonoBehaviour {

    public static GameCenterHandler instance;

    void Awake() {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    // Use this for initialization
    void Start() {
        onConnect();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onConnect() {
		#if ENABLESTORE_IOS
		GameCenterManager.OnAuthFinished	+= OnAuthFinished;
		GameCenterManager.Init();
		#endif
	}

	void OnAuthFinished (SA.Common.Models.Result res) {

		#if ENABLESTORE_IOS
		if(res.IsSucceeded) {
		} else {
			IOSNativePopUpManager.showMessage("Game Center ", "Player auth failed");
		}
		#endif
	}
	
	public void unlockAchivement( string id ) {
		#if ENABLESTORE_IOS
		if(GameCenterManager.IsPlayerAuthenticated) {
			
			bool showNotification = false;
			GameCenterManager.SubmitAchievement(100, id, showNotification);
		}
		#endif
	}

	public void ShowAchievementsUI() {
		#if ENABLESTORE_IOS
		if(GameCenterManager.IsPlayerAuthenticated) {
			GameCenterManager.ShowAchievements();
		}
		#endif
	}

}
