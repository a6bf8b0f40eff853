using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Text;
using Ionic.Zip;
using System.IO;
using System.Linq;

using PlayFabJsonObject = PlayFab.Json.JsonObject;
using PlayFabJsonArray = PlayFab.Json.JsonArray;

public class PlayfabManager : MonoBehaviour
{
	public string PlayFabId;
	public string titleIdDev;
	public string titleIdPub;
	[HideInInspector]
	public string titleId;

	public bool isLoggedIn = false;
	bool isNewUser = false;

	bool iscallingUpdateuserdataname = false;

	bool iscloudcodecalled = false;
	public static int tentativi = 0;

	bool cloudcodeRequested = false;

	#region singleton

	public static PlayfabManager Instance = null;

	#endregion

	void Start()
	{
		iscallingUpdateuserdataname = false;
		StopAllCoroutines ();
	}
	void Update()
	{
	}

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad (this.gameObject);

		if (DEBUGmanager.isDevelopmentBuild) {
			Debug.LogError ("PLAYFAB AMBIENTE TEST");
			PlayFabSettings.TitleId = titleIdDev;
			titleId = titleIdDev;
		} else {
			PlayFabSettings.TitleId = titleIdPub;
			titleId = titleIdPub;
		}
		    
	}

	public System.Action<bool,string> onFileDownloaded; 
	#region login


	string GetId(out bool o_NotValidDeviceUniqueIdentifier)
	{
		o_NotValidDeviceUniqueIdentifier = false;

		string ID = SystemInfo.deviceUniqueIdentifier;

		ID = DEBUGmanager.forceAndroidId ? "cd9e459ea708a948d5c2f5a6ca8838cf" : ID;

		if ( ID == "cd9e459ea708a948d5c2f5a6ca8838cf")
		{
			o_NotValidDeviceUniqueIdentifier = true;
			ID = GetAndroidId ();
		}
		//debug switch
		if ( !DEBUGmanager.uniqueuser) {
			int uid = PlayerPrefs.GetInt ("userLoginId3");
			if (uid == 0) {
				uid = UnityEngine.Random.Range (1, 1000000);
				PlayerPrefs.SetInt ("userLoginId3", uid);
			}
			ID = ID + uid;
		}
		return ID;
	} 

	string GetAndroidId()
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
		string android_id = secure.CallStatic<string>("getString", contentResolver, "android_id");

		return android_id;
	}

	public void loginAaGuest(bool linkAccount = false){
		//button login as guest
		if (PlayerPrefs.GetString ("fbid") != string.Empty) {
			//se sono loggato con un altro account lo faccio accedere come guest
			executeloginGuest(false);
		}else
		executeloginGuest(false);
	}

	public void continueGuest(){
		FindObjectOfType<StartMenuManager> ().pnl_Popup_fbLogin.SetActive(false);
		executeloginGuest(false);

	}

	public void executeloginGuest(bool linkAccount = false){
		bool isNotValidDeviceUniqueIdentifier;
		string playerId = GetId(out isNotValidDeviceUniqueIdentifier);
		if (isNotValidDeviceUniqueIdentifier) 
		{
			Debug.LogWarning ("deviceUniqueIdentifier not valid: switched to ANDROID_ID");
			var request = new LoginWithAndroidDeviceIDRequest
			{
				TitleId = titleId,
				CreateAccount = true,
				AndroidDeviceId = playerId
			};

			PlayFabClientAPI.LoginWithAndroidDeviceID(request,
				(result) => {
					Debug.Log ("Got PlayFabID: " + result.PlayFabId);
					PlayFabId = result.PlayFabId;

					if (result.NewlyCreated) {
						AnaliticsManager.SendDesignEvent ("ERROR:FailedDeviceID");
						if (playerId == SystemInfo.deviceUniqueIdentifier) {
							AnaliticsManager.SendDesignEvent ("ERROR:AndroidIDProblem:AndroidID");

						}

						Debug.Log ("(new account)");
						DataManager.Instance.playerData.playerId = PlayFabId;

						int uid = PlayerPrefs.GetInt ("userLoginId3");
						PlayerPrefs.DeleteAll ();
						PlayerPrefs.SetInt ("userLoginId3", uid);
						if (linkAccount) {
							AnaliticsManager.SendDesignEvent ("LOGIN:New:Facebook");
							LinkFbAccount (SA.Common.Pattern.Singleton<SPFacebook>.Instance.FB.AccessToken);
						} else
							AnaliticsManager.SendDesignEvent ("LOGIN:New:Guest");

						if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.IsLoggedIn) {
							DataManager.Instance.playerData.name = "Guest-" + PlayFabId;
							DataManager.Instance.playerData.fbId = SA.Common.Pattern.Singleton<SPFacebook>.Instance.UserId;

							if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo != null) {
								DataManager.Instance.playerData.name = SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo.Name;
								updatePlayerName (SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo.Name);
							}

						} else {
							DataManager.Instance.playerData.name = "Guest-" + PlayFabId;
							updatePlayerName ("Guest-" + PlayFabId);
						}

						TutorialManager.resettutorial ();
						isNewUser = true;
						savePlayerStats ();

					} else {
						Debug.Log ("(existing account)");
						DataManager.Instance.playerData.playerId = PlayFabId;
						if (linkAccount) {
							AnaliticsManager.SendDesignEvent ("LOGIN:New:Facebook");
							LinkFbAccount (SA.Common.Pattern.Singleton<SPFacebook>.Instance.FB.AccessToken);
						} else
							AnaliticsManager.SendDesignEvent ("LOGIN:Existing:Guest");

						if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.IsLoggedIn) {
							DataManager.Instance.playerData.name = "Guest-" + PlayFabId;
							DataManager.Instance.playerData.fbId = SA.Common.Pattern.Singleton<SPFacebook>.Instance.UserId;

							if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo != null) {
								DataManager.Instance.playerData.name = SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo.Name;
								updatePlayerName (SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo.Name);

							}

						} else {
							DataManager.Instance.playerData.name = "Guest-" + PlayFabId;
							updatePlayerName ("Guest-" + PlayFabId);
						}

					}
					isLoggedIn = true;

				},
				(error) => {
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:LoginCustomID:" + error.HttpCode + ":" + (int)error.Error);
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:LoginCustomID:" + (int)error.Error + ":" + error.HttpCode);
					if (error.HttpCode == 503 || error.HttpCode == 504) {
						//ERRORE HTTP non va bene gli altri solo contatti al server
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection", "lbl_message_error_connection", "lbl_button_error_connection");
						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:PlayFab");
					} else if (error.Error == PlayFabErrorCode.AccountBanned) {
						//ban
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnCriticalErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection_playfab", "lbl_message_error_login_banned", "lbl_button_error_login_banned",string.Empty," (Server ID: "+playerId+")");
						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:PlayFab:Banned");
						Debug.LogError ("ADMIN ERROR - Error logging in player with custom ID:" + error.ErrorMessage);
					} else {
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection_playfab", "lbl_message_error_connection_playfab", "lbl_button_error_connection_playfab");
						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:PlayFab");
						Debug.LogError ("ADMIN ERROR - Error logging in player with custom ID:" + error.ErrorMessage);
					}
					Debug.Log ("Error logging in player with custom ID:");
					Debug.Log (error.ErrorMessage);
				});			
		} else {
			var request = new LoginWithCustomIDRequest
			{
				TitleId = titleId,
				CreateAccount = true,
				CustomId = playerId
			};

			PlayFabClientAPI.LoginWithCustomID(request, 
				(result) => {
					Debug.Log ("Got PlayFabID: " + result.PlayFabId);
					PlayFabId = result.PlayFabId;
					if (result.NewlyCreated) {
						Debug.Log ("(new account)");
						//new user
						#if UNITY_ANDROID
						string A_Imei = GetAndroidId ();
						if (playerId == A_Imei) {
							AnaliticsManager.SendDesignEvent ("ERROR:AndroidIDProblem:CustomID");

						} 
						#endif
						DataManager.Instance.playerData.playerId = PlayFabId;
						int uid = PlayerPrefs.GetInt ("userLoginId3");
						PlayerPrefs.DeleteAll ();
						PlayerPrefs.SetInt ("userLoginId3", uid);

						if (linkAccount) {
							AnaliticsManager.SendDesignEvent ("LOGIN:New:Facebook");
							LinkFbAccount (SA.Common.Pattern.Singleton<SPFacebook>.Instance.FB.AccessToken);
						} else
							AnaliticsManager.SendDesignEvent ("LOGIN:New:Guest");
						
						if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.IsLoggedIn) {
							DataManager.Instance.playerData.name = "Guest-" + PlayFabId;
							DataManager.Instance.playerData.fbId = SA.Common.Pattern.Singleton<SPFacebook>.Instance.UserId;

							if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo != null) {
								DataManager.Instance.playerData.name = SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo.Name;
								updatePlayerName (SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo.Name);
							}

						} else {
							DataManager.Instance.playerData.name = "Guest-" + PlayFabId;
							updatePlayerName ("Guest-" + PlayFabId);
						}

					    TutorialManager.resettutorial ();
						isNewUser = true;
						savePlayerStats ();
					
					} else {
						Debug.Log ("(existing account)");
						DataManager.Instance.playerData.playerId = PlayFabId;
						if (linkAccount) {
							AnaliticsManager.SendDesignEvent ("LOGIN:New:Facebook");
							LinkFbAccount (SA.Common.Pattern.Singleton<SPFacebook>.Instance.FB.AccessToken);
						} else
							AnaliticsManager.SendDesignEvent ("LOGIN:Existing:Guest");

						if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.IsLoggedIn) {
							DataManager.Instance.playerData.name = "Guest-" + PlayFabId;
							DataManager.Instance.playerData.fbId = SA.Common.Pattern.Singleton<SPFacebook>.Instance.UserId;

							if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo != null) {
								DataManager.Instance.playerData.name = SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo.Name;
								updatePlayerName (SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo.Name);
							
							}

						} else {
							DataManager.Instance.playerData.name = "Guest-" + PlayFabId;
							updatePlayerName ("Guest-" + PlayFabId);
						}

					}
					isLoggedIn = true;
				},
				(error) => {
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:LoginCustomID:" + error.HttpCode + ":" + (int)error.Error);
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:LoginCustomID:" + (int)error.Error + ":" + error.HttpCode);

					if (error.HttpCode == 503 || error.HttpCode == 504) {
						//ERRORE HTTP non va bene gli altri solo contatti al server
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection", "lbl_message_error_connection", "lbl_button_error_connection");
						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:PlayFab");
					} else if (error.Error == PlayFabErrorCode.AccountBanned) {
						//ban
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnCriticalErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection_playfab", "lbl_message_error_login_banned", "lbl_button_error_login_banned",string.Empty," (Server ID: "+playerId+")");
						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:PlayFab:Banned");
						Debug.LogError ("ADMIN ERROR - Error logging in player with custom ID:" + error.ErrorMessage);
					} else {
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection_playfab", "lbl_message_error_connection_playfab", "lbl_button_error_connection_playfab");
						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:PlayFab");
						Debug.LogError ("ADMIN ERROR - Error logging in player with custom ID:" + error.ErrorMessage);
					}

					Debug.Log ("Error logging in player with custom ID:");
					Debug.Log (error.ErrorMessage);
				});
		}
	}

	public void loginWithfacebook(string fbToken)
	{
			Debug.Log("[pfman] loginWithfacebook");
		
		if (PlayerPrefs.GetString ("fbid") != string.Empty) {
			if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.UserId != PlayerPrefs.GetString ("fbid")) {
				FindObjectOfType<StartMenuManager> ().showPopupFacebook ();
			} else {
				executeloginWithfacebook (fbToken);
			}
		} else {
			executeloginWithfacebook (fbToken);
		}
	

	}
		
	public void executeloginWithfacebook(string fbToken) 
	{
		Debug.Log ("[pfman] executeloginWithfacebook");
		var request = new LoginWithFacebookRequest
		{
			TitleId = titleId,
			AccessToken = fbToken,
			CreateAccount = false
		};

		PlayFabClientAPI.LoginWithFacebook(request, 
			(result) => {
				Debug.Log ("Got PlayFabID: " + PlayFabId);
				PlayFabId = result.PlayFabId;
				PlayerPrefs.SetString ("fbid", SA.Common.Pattern.Singleton<SPFacebook>.Instance.UserId);
				if (result.NewlyCreated) {
					Debug.Log ("(new account) ERRORE");

				} else {
					Debug.Log ("(existing account)");
					AnaliticsManager.SendDesignEvent("LOGIN:Existing:Facebook");

					TutorialManager.setState (tutorialState.noTut);
					TutorialManager.isTutorial1 = false;
					TutorialManager.isTutorial2 = false;
					TutorialManager.isTutorial3 = false;
					TutorialManager.isFirstAccess = false;
				}
				DataManager.Instance.playerData.playerId = PlayFabId;
				DataManager.Instance.playerData.fbId = SA.Common.Pattern.Singleton<SPFacebook>.Instance.UserId;
				Debug.Log ("[pfman] isLoggedIn"+isLoggedIn);
				isLoggedIn = true;



				if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo != null) {
					 updatePlayerName( SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo.Name);
				}

			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:LoginFacebook:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:LoginFacebook:" + (int)error.Error + ":" + error.HttpCode);
				if (error.HttpCode == 503 || error.HttpCode ==504) {
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection", "lbl_message_error_connection", "lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:PlayFab");
				} else if (error.Error == PlayFabErrorCode.AccountNotFound) {
					///NON AUTORIZZATO
					//provo a rifarlo come account nuovo
					executeloginGuest(true);
				} else {
					SA.Common.Pattern.Singleton<SPFacebook>.Instance.Logout ();

					if (error.Error == PlayFabErrorCode.AccountBanned) {
						//ban
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnCriticalErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection_playfab", "lbl_message_error_login_banned", "lbl_button_error_login_banned");
						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionErrorFacebook:Banned");
					} else {
						Debug.Log ("Error logging in player with facebook:");
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection_facebook", "popup_login_fb_errortoken_text", "popup_login_fb_btn");
						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionErrorFacebook:NoAuth");
					}
				}
				Debug.Log (error.ErrorMessage);

			});
	}
		
	public void LinkFbAccount(string fbToken) 
	{
		var request = new LinkFacebookAccountRequest
		{
			AccessToken = fbToken

		};
		PlayFabClientAPI.LinkFacebookAccount(request, 
			(result) => {
				Debug.Log("PlayfabManager FB linked");
				AnaliticsManager.SendDesignEvent("LOGIN:New:Facebook");

				DataManager.Instance.playerData.fbId = SA.Common.Pattern.Singleton<SPFacebook>.Instance.UserId;
				if (SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo != null) {
					updatePlayerName( SA.Common.Pattern.Singleton<SPFacebook>.Instance.userInfo.Name);
				}
				isLoggedIn = true;
			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:LinkFbAccount:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:LinkFbAccount:" + (int)error.Error + ":" + error.HttpCode);
				Debug.Log("PlayfabManager FB not linked "+error.Error +" " +error.ErrorMessage);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}else{
					executeloginWithfacebook(SA.Common.Pattern.Singleton<SPFacebook>.Instance.FB.AccessToken);
				}

			});
		
	}
		
	public void UnlinkFbAccount(System.Action<bool> callbak) 
	{
		var request = new UnlinkFacebookAccountRequest();
		PlayFabClientAPI.UnlinkFacebookAccount(request, 
			(result) => {
				Debug.Log("PlayfabManager FB unlinked");
				callbak.Invoke (true);
			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:UnlinkFbAccount:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:UnlinkFbAccount:" + (int)error.Error + ":" + error.HttpCode);
				Debug.Log("PlayfabManager FB not unlinked"+error.Error +" "+error.ErrorMessage);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				callbak.Invoke (false);
			});

	}


	#endregion

	#region account management
	public void getUseAccountData(){
		//carico i dati dell'account che mi servono
		var request = new GetAccountInfoRequest {PlayFabId = PlayFabId,Email=DataManager.Instance.playerData.email};
		PlayFabClientAPI.GetAccountInfo(request, result => {
			if (result.AccountInfo != null)
			{
				Debug.Log("Got user INFO :" + result.AccountInfo.Username);
				PlayerData tmpdata = DataManager.Instance.playerData;
				if (result.AccountInfo.Username != null) {
					tmpdata.name = result.AccountInfo.Username;
					tmpdata.playerId = result.AccountInfo.PlayFabId;
				}

				DataManager.Instance.isUseAccountDataLoaded = true;
			}
			else
			{
				Debug.Log("No user info available");
			}
		},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetAccountInfo:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetAccountInfo:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error retrieving user data:");
				Debug.Log(error.ErrorMessage);
		});
	}
	//user data DB


	public void loadPlayerData(){
		//legge tutti i dati dal db assegna se possibile
		var req = new GetUserDataRequest { PlayFabId = PlayFabId,Keys=new List<string>{"playerweapon","achievement","AchievementStats","profileImageUrl"}};
		PlayFabClientAPI.GetUserData(req, result => 
			{
				if (result.Data == null || result.Data.Count == 0)
				{
					Debug.Log("No user data available");
					//if no data exist Create Initial values
					DataManager.Instance.crateInitialData();
				}else{
					if (result.Data.ContainsKey("playerweapon")) {
						DataManager.Instance.parsePlayerWeaponData (result.Data ["playerweapon"].Value);
					} else {
						//new weapon create weapon
						Debug.Log("CREATE NEW playerweapon DATA");
						DataManager.Instance.crateInitialData();
					}

					if (result.Data.ContainsKey("achievement")) {
						DataManager.Instance.parseAchievementData (result.Data ["achievement"].Value);
					} else {
						Debug.Log("CREATE NEW achievement DATA");
						DataManager.Instance.crateInitialData();
					}

					if (result.Data.ContainsKey ("AchievementStats")) {
						AchivementChecker.instance.ParseAchivementStats (result.Data ["AchievementStats"].Value);
					} else {
						Debug.Log("CREATE NEW AchievementStats DATA");
						DataManager.Instance.crateInitialData();
					}

					if (result.Data.ContainsKey("profileImageUrl")) {
						PlayerData.Instance.ProfileImageUrl = result.Data ["profileImageUrl"].Value;
					}
				}
			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetUserData:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetUserData:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error retrieving user data:");
				Debug.Log(error.ErrorMessage);
		});
	}


	public void saveNewPlayerData(Dictionary<string,string> data){
		var request = new UpdateUserDataRequest {
			Data = data
		};
		PlayFabClientAPI.UpdateUserData(request, 
			result => {
				Debug.Log ("Successfully updated user data");
				DataManager.Instance.isPlayerWeaponLoaded = true;
			},
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:UpdateUserData:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:UpdateUserData:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log ("Got error setting user data Ancestor to Arthur");
				Debug.Log(error.ErrorDetails);
			}
		);
	}
		
	//WEAPON
	#region WEAPON
	public void loadPlayerWeaponData(){
		var req = new GetUserDataRequest { PlayFabId = PlayFabId,Keys=new List<string>{"playerweapon","achievement"}};
		PlayFabClientAPI.GetUserData(req, result => 
			{
				if (result.Data == null || result.Data.Count == 0)
				{
					Debug.Log("No user data available");
					//if no data exist Create Initial values
					DataManager.Instance.crateInitialData();
				}else{
					if (result.Data.ContainsKey ("playerweapon")) {
						string dataString = result.Data["playerweapon"].Value;
						DataManager.Instance.parsePlayerWeaponData(dataString);
					}

					//acheivement
					if (result.Data.ContainsKey ("achievement")) {
						DataManager.Instance.parseAchievementData (result.Data ["achievement"].Value);
					} else {
						Debug.Log("CREATE NEW ACHIVEMENT DATA");
						DataManager.Instance.saveAchivementData ();
					}
				}

			},
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetUserData:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetUserData:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error retrieving user data:");
				Debug.Log(error.ErrorMessage);
			});
	}

	public void savePlayerWeaponData(string wpDataString){
		var request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string> {
				{ "playerweapon", wpDataString}
			}
		};
		PlayFabClientAPI.UpdateUserData(request, 
			result => {
			},
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:UpdateUserData:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:UpdateUserData:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log ("Got error setting user data Ancestor to Arthur");
				Debug.Log(error.ErrorDetails);
			}
		);
	}
	#endregion

	//ACHIVEMENT
	#region Achivement
	public void saveAchievemntData(string ACDataString){
		var request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string> {
				{ "achievement", ACDataString}
			}
		};
		PlayFabClientAPI.UpdateUserData(request, 
			result => {
				Debug.Log ("Successfully updated ACHIEVEMeNT");
			},
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:UpdateUserData:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:UpdateUserData:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log ("Got error setting user ACHIEVEMeNT");
				Debug.Log(error.ErrorDetails);
			}
		);
	}
	#endregion

	//GENERIC
	#region Generic
	public void savePlayerData(string dataName,string dataString){
		Debug.Log ("[playfab manager] savePlayerData "+dataName+" "+dataString);
		var request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string> {
				{ dataName, dataString}
			}
		};
		PlayFabClientAPI.UpdateUserData(request, 
			result => {
				Debug.Log ("Successfully updated user data");
			},
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:UpdateUserData:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:UpdateUserData:" + (int)error.Error + ":" + error.HttpCode);
				Debug.Log ("Got error setting user data");
				Debug.Log(error.ErrorDetails);
				Debug.Log(error.HttpCode);
			}
		);
	}

	public void LoadPlayerData(string dataName,System.Action<string> callback){
		List<string> listdata = new List<string> ();
		listdata.Add (dataName);
		var req = new GetUserDataRequest { PlayFabId = PlayFabId,Keys=listdata};
		PlayFabClientAPI.GetUserData(req, result => 
			{
				if (result.Data == null || result.Data.Count == 0)
				{
					Debug.Log("No user data"+dataName+" available");
					callback.Invoke(string.Empty);

				}else
				{
					if(result.Data.ContainsKey(dataName) ){
						callback.Invoke(result.Data[dataName].Value);
					}else{
						Debug.Log ("Got error setting user "+dataName);
						callback.Invoke(string.Empty);

					}
				}
			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:UpdateUserData:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:UpdateUserData:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error retrieving user data: "+dataName);
				Debug.Log(error.ErrorMessage);
			});
	}

	#endregion

	//TITLE DATA
	public void loadTitleData(string key, string callbackMethod=""){
		var request = new GetTitleDataRequest();
		request.Keys = new List<string> ();
		request.Keys.Add (key);
		PlayFabClientAPI.GetTitleData(request, result => 
			{
				Dictionary<string, string> data = result.Data;
				string value = data[key];
				if ( callbackMethod != string.Empty){
					DataManager.Instance.SendMessage(callbackMethod,value);
				}
			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetTitleData:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetTitleData:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error getting weaponData:");
				Debug.Log(error.ErrorMessage);
			}
		);
	}
	public void loadTitleDatas(List<string> key, string callbackMethod=""){
		var request = new GetTitleDataRequest();
		request.Keys = key;
		PlayFabClientAPI.GetTitleData(request, result => 
			{
				Dictionary<string, string> data = result.Data;
				if ( callbackMethod != string.Empty){
					DataManager.Instance.SendMessage(callbackMethod,data);
				}
			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetTitleData:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetTitleData:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error getting weaponData:");
				Debug.Log(error.ErrorMessage);
			}
		);
	}

	// Level populate from title data

	public void ClientGetTitleData (string levelname="level0")
	{
		// for migration from local level to title data level
		var request = new GetTitleDataRequest();
		request.Keys = new List<string> ();
		request.Keys.Add (levelname);
		PlayFabClientAPI.GetTitleData(request, result => {
			Debug.Log("Got the following titleData:");
			foreach (var eachTitleData in result.Data)
			{
				Debug.Log(eachTitleData.Key + ": " + eachTitleData.Value);
				DataManager.Instance.parseLevelData(eachTitleData.Value);
			}
		},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetTitleData:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetTitleData:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error getting titleData:");
				Debug.Log(error.ErrorMessage);
		});
	}

	public void SetTitleData(string levelkey,string jsonLevel="{levelId : 0 }"){
		Debug.Log ("salva livello con cloud code");
		//chiamo una giunzione di cloud code per aggiornare e salvare
		//non lo salvo dall'utente per evitare trarre vantaggio da sconosciuto

		var request = new ExecuteCloudScriptRequest() {
			FunctionName = "saveGameData",
			FunctionParameter = new { key=levelkey, value=jsonLevel },
		};
		PlayFabClientAPI.ExecuteCloudScript(request, 
			result2 => {
				DebugUiManager.log("SALVATO");
				// Logs and returns from the function called:
				Debug.Log ("Got log entries:");
				Debug.Log(result2.Logs);
				Debug.Log("and return value: " + result2.FunctionResult.ToString());
			},
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ExecuteScript:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ExecuteScript:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				DebugUiManager.log("ErroreSalvataggio");
				Debug.Log("Error calling saveGameData in Cloud Script:");
				Debug.Log(error.ErrorMessage);
			
			});
	}
	//TITLE DATA

	#endregion


	#region player wallet methods
	public void getUserInventory(){
		var request = new GetUserInventoryRequest();
		PlayFabClientAPI.GetUserInventory(
			request,
			result => {
				DataManager.Instance.playerData.curr1 = result.VirtualCurrency ["01"];
				DataManager.Instance.playerData.curr2= result.VirtualCurrency ["02"];

				if (isNewUser) {
					AnaliticsManager.SendResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "coins", result.VirtualCurrency ["01"], "NewUserStart", "StartingCoins");
					AnaliticsManager.SendResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "bucks", result.VirtualCurrency ["02"], "NewUserStart", "StartingBucks");
				}
				DataManager.Instance.isUserInventoryLoaded = true;
			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetUserInventory:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetUserInventory:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error retrieving user Inventory: ");
				Debug.Log(error.ErrorMessage);
			}
		);
	}
		
	public void subtractCurrency(string currency="01", int ammount=0){
		var request = new SubtractUserVirtualCurrencyRequest();
		request.VirtualCurrency = currency;
		request.Amount = ammount;
		PlayFabClientAPI.SubtractUserVirtualCurrency(
			request,
			result => {
				//ok
			},error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:SubUserCurrency:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:SubUserCurrency:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error subtract currency ");
				Debug.Log(error.ErrorMessage);
			});	
	}
	public void addCurrency(string currency="01", int ammount=0){
		var request = new AddUserVirtualCurrencyRequest();
		request.VirtualCurrency = currency;
		request.Amount = ammount;
		PlayFabClientAPI.AddUserVirtualCurrency(
			request,
			result => {
				//ok
			},error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:AddUserCurrency:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:AddUserCurrency:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error adding ");
				Debug.Log(error.ErrorMessage);
			});	
	}
	#endregion

	//statistic
	public void loadPlayerStats(){

		var request = new GetPlayerStatisticsRequest();
		PlayFabClientAPI.GetPlayerStatistics(request, 
			result => {
				if (result.Statistics != null)
				{
					Dictionary<string,int> stats= new Dictionary<string,int>();
					foreach(var stat in result.Statistics)
					{
						stats.Add(stat.StatisticName,stat.Value);
					}



					if ( PlayerData.Instance != null){
						if ( stats.ContainsKey("level")) {
							PlayerData.Instance.level = stats["level"];
							OneSignalPushManager.sendTag ("PlayerLevel", "" + PlayerData.Instance.level);
							if (PlayerData.Instance.level <= 0)
								PlayerData.Instance.level = 1;
							
							PlayerData.Instance.xpPoint = stats["xpPoint"];
						}

						if (stats.ContainsKey ("matchPlayed")) {
							PlayerData.Instance.matchPlayed = stats ["matchPlayed"];
							PlayerData.Instance.matchWon = stats ["matchWon"];
							PlayerData.Instance.perfectHit = stats ["perfectHit"];
						}
						if (stats.ContainsKey ("targhetHit")) {
							PlayerData.Instance.targhetHit = stats ["targhetHit"];
						}
						if (stats.ContainsKey ("totalShoot")) {
							PlayerData.Instance.totalShoot = stats ["totalShoot"];
						}
						if (stats.ContainsKey ("globalChartPoint")) {
							PlayerData.Instance.gloalChartPoint = stats ["globalChartPoint"];
						}
						if ( stats.ContainsKey ("NumberOfspin")){
							PlayerData.Instance.NumberOfSpin = stats ["NumberOfspin"];
						}

						DataManager.Instance.isUserInfoLoaded = true;
					}

				}else{
								Debug.Log("No user statistics available");
				}
			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetPlayerStats:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetPlayerStats:" + (int)error.Error + ":" + error.HttpCode);

				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error retrieving user statistic:");
				Debug.Log(error.ErrorMessage);
			});
	}
	public void savePlayerStats()
	{

		List<StatisticUpdate> stats = new List<StatisticUpdate> ();
		//controllo che ci sia il fighter e player data
		if (PlayerData.Instance != null ) {
			stats.Add(new StatisticUpdate ("level", PlayerData.Instance.level));
			stats.Add(new StatisticUpdate ("xpPoint", PlayerData.Instance.xpPoint));
			stats.Add(new StatisticUpdate ("matchPlayed", PlayerData.Instance.matchPlayed));
			stats.Add(new StatisticUpdate ("matchWon", PlayerData.Instance.matchWon));
			stats.Add(new StatisticUpdate ("perfectHit", PlayerData.Instance.perfectHit));
			stats.Add(new StatisticUpdate ("totalShoot", PlayerData.Instance.totalShoot));
			stats.Add(new StatisticUpdate ("targhetHit", PlayerData.Instance.targhetHit));
			stats.Add(new StatisticUpdate ("globalChartPoint", PlayerData.Instance.gloalChartPoint));
		} else {
			stats.Add (new StatisticUpdate ("level", 0));
			stats.Add (new StatisticUpdate ("xpPoint", 0));
			stats.Add (new StatisticUpdate ("matchPlayed", 0));
			stats.Add (new StatisticUpdate ("matchWon", 0));
			stats.Add (new StatisticUpdate ("perfectHit", 0));
			stats.Add (new StatisticUpdate ("totalShoot", 0));
			stats.Add (new StatisticUpdate ("targhetHit", 0));
			stats.Add (new StatisticUpdate ("globalChartPoint", 0));
		}

		var request = new UpdatePlayerStatisticsRequest
		{
			Statistics = stats
		};
		PlayFabClientAPI.UpdatePlayerStatistics(request, 
			results => {
				Debug.Log("Updated statistics");
			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:SetPlayerStats:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:SetPlayerStats:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error Saving stats ");
				Debug.Log(error.ErrorMessage);
			});
	}

	public void savePlayerStat(string statName,int Score)
	{

		List<StatisticUpdate> stats = new List<StatisticUpdate> ();
		StatisticUpdate newStat = new StatisticUpdate (statName, Score);

		stats.Add (newStat);

		var request = new UpdatePlayerStatisticsRequest
		{
			Statistics = stats
		};
		PlayFabClientAPI.UpdatePlayerStatistics(request, 
			results => {
				Debug.Log("Updated statistics");
			},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:SetPlayerStats:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:SetPlayerStats:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error Saving stats ");
				Debug.Log(error.ErrorMessage);
			});
	}
	//user name
	public void updatePlayerName(string name){
		if (  !iscallingUpdateuserdataname ) {
			iscallingUpdateuserdataname = true;
			Debug.Log ("[playfabmanager ] UpdateUserTitleDisplayName " + name);
			var request = new UpdateUserTitleDisplayNameRequest {
				DisplayName = name
			};
			PlayFabClientAPI.UpdateUserTitleDisplayName (request, 
				results => {
					iscallingUpdateuserdataname = false;
					Debug.Log ("UpdateUserTitleDisplayName");
				}, 
				(error) => {
					iscallingUpdateuserdataname = false;
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:SetUserName:" + error.HttpCode + ":" + (int)error.Error);
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:SetUserName:" + (int)error.Error + ":" + error.HttpCode);
					if (error.HttpCode == 503 || error.HttpCode == 504) {
						//ERRORE HTTP non va bene gli altri solo contatti al server
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection", "lbl_message_error_connection", "lbl_button_error_connection");
						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:PlayFab");
					}
					Debug.Log ("Got error UpdateUserTitleDisplayName ");
					Debug.Log (error.ErrorMessage);
					Debug.Log (error.HttpCode);
				});
		}

	}

	public void getOpponentAroundUser(){
		GetLeaderboardAroundPlayerRequest leaderboardAroundRequest = new GetLeaderboardAroundPlayerRequest {StatisticName = "level",MaxResultsCount=50}; //level is pre ranking
		PlayFabClientAPI.GetLeaderboardAroundPlayer(leaderboardAroundRequest, results => {
			//select user
			if (results.Leaderboard.Count > 1) {

				//select random opponet
				var item = results.Leaderboard [UnityEngine.Random.Range (0, results.Leaderboard.Count)];
				//cerco se no è uguale ai dati dell'utente
				if (results.Leaderboard.Count > 1) {
					while (item.PlayFabId == DataManager.Instance.playerData.playerId) {
						item = results.Leaderboard [UnityEngine.Random.Range (0, results.Leaderboard.Count)];
					}
				}


				Debug.Log ("selected opponent : " + item.PlayFabId);
				OpponentData opponent = new OpponentData ();
				if (item.DisplayName == null) {
					opponent.name = "Guest-" + item.PlayFabId;
				} else
					opponent.name = item.DisplayName;
				
				opponent.playfabId = item.PlayFabId;
				DataManager.Instance.CurrentOpponentData = opponent;

				runCloudCode("getOpponentStats",new {opponentid = item.PlayFabId},parseOpponetndata);
			} else {
				//ci sono solo io contro me stesso
				Debug.Log ("CI SONO SOLO IO");
				OpponentData opponent = new OpponentData ();
				opponent.name = DataManager.Instance.playerData.name; //io
				opponent.playfabId = DataManager.Instance.playerData.playerId;
				DataManager.Instance.CurrentOpponentData = opponent;

				DataManager.Instance.isOpponentSelected = true;
			}
		},
			(error) => {
				if (error.HttpCode == 503 || error.HttpCode == 504) {
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetLeaderboardAP:" + error.HttpCode + ":" + (int)error.Error);
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetLeaderboardAP:" + (int)error.Error + ":" + error.HttpCode);
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection", "lbl_message_error_connection", "lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:PlayFab");
				}else
					GameObject.FindObjectOfType<ShowOpponentHandler>().erroreLoadingOpponent();
				Debug.Log("Got error getting leaderboard ");
				Debug.Log(error.ErrorMessage);
		});
	}

	//opponetn data
	public void parseOpponetndata(string result){
		if (result == "error") {
			GameObject.FindObjectOfType<ShowOpponentHandler>().erroreLoadingOpponent();
		} else {
			var response = SimpleJson.DeserializeObject<PlayFabJsonObject> (result);

			OpponentData opponent = DataManager.Instance.CurrentOpponentData;

			if (response ["Data"] != null && (response ["Data"] as PlayFabJsonObject).ContainsKey("profileImageUrl")){
				if ( ((response ["Data"] as PlayFabJsonObject)["profileImageUrl"] as PlayFabJsonObject).ContainsKey("Value"))	{
					opponent.ProfileImageUrl =  ((response ["Data"] as PlayFabJsonObject) ["profileImageUrl"] as PlayFabJsonObject)["Value"].ToString ();
					StartCoroutine (LoadCoroutin (opponent));
				}
			}


			PlayFabJsonArray statistic = response ["statistic"] as PlayFabJsonArray;

			Dictionary<string,string> stats = new Dictionary<string, string> ();
			for (int i = 0; i < statistic.Count; i++) {
				PlayFabJsonObject d = statistic[i] as PlayFabJsonObject;
				stats[d["StatisticName"].ToString()] = d["Value"].ToString();
			}

			if (stats.ContainsKey ("xpPoint"))
				opponent.xpPoint = int.Parse(stats ["xpPoint"].ToString());

			if (stats.ContainsKey ("level")) {
					opponent.level = int.Parse(stats ["level"].ToString());
			}

			if (stats.ContainsKey ("matchPlayed"))
				opponent.matchPlayed = int.Parse(stats ["matchPlayed"].ToString());
			
			if (stats.ContainsKey ("matchWon"))
				opponent.matchWon = int.Parse(stats ["matchWon"].ToString());
			
			DataManager.Instance.isOpponentSelected = true;
		}
	}

	//carica l'immagine di profilo dalla url
	IEnumerator LoadCoroutin(OpponentData opponent) 
	{
		WWW www = new WWW(opponent.ProfileImageUrl);
		yield return www;
		if ( www.error == null){
			opponent.profileImageLoaded = true;
			opponent.profileImage = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
		} else {
			opponent.profileImageLoaded = false;
		}
	}

	//global classifica
	public void getGlobalLeaderboard (Action<LeaderboardData> callBack, string statsName, int MaxResultsCount = 20, int StartPosition=0) {
		if ( ! cloudcodeRequested) {
			Debug.Log ("URL is set");
			cloudcodeRequested = true;
			callGlobalLeaderboard (callBack, statsName,MaxResultsCount,StartPosition);
		} else {
			callGlobalLeaderboard (callBack, statsName ,MaxResultsCount,StartPosition);
		}
	}

	public void callGlobalLeaderboard(Action<LeaderboardData> callBack, string statsName, int MaxResultsCount = 20, int StartPosition = 0)
	{
		var request = new ExecuteCloudScriptRequest()
		{
			FunctionName = "GetGlobalLeaderboard",
			FunctionParameter = new { MaxResultsCount = MaxResultsCount, StatisticNames = statsName,PlayFabId= PlayFabId,StartPosition= StartPosition },
		};
		PlayFabClientAPI.ExecuteCloudScript(request,
			result => {
				LeaderboardData leaderboard = parseLeaderboardResults (result.FunctionResult.ToString ());
				if (callBack != null)
					callBack.Invoke (leaderboard);
			}, 
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ExecuteScript:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ExecuteScript:" + (int)error.Error + ":" + error.HttpCode);
				Debug.Log("Error calling helloWorld in Cloud Script:");
				Debug.Log(error.ErrorMessage);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				} else {
					callBack.Invoke (new LeaderboardData ());
				}
			});
	}

	#region parse leaderboard req
	public void callNormalLeaderboard(Action<LeaderboardData> callBack, string statsName, int MaxResultsCount = 20, int StartPosition = 0){
		GetLeaderboardRequest leaderboardRequest = new GetLeaderboardRequest {StatisticName = statsName,MaxResultsCount=MaxResultsCount,StartPosition=StartPosition};
		PlayFabClientAPI.GetLeaderboard(leaderboardRequest, results => {
			//tabelle classifica
			Debug.Log("LEADERBOARD");
			LeaderboardData tmpData = new LeaderboardData();
			List<OpponentData> tmpList = new List<OpponentData>();

			for(int i = 0, il = results.Leaderboard.Count;  i < il; i ++){
				OpponentData opponent = new OpponentData ();
				opponent.name = results.Leaderboard [i].DisplayName;
				opponent.chartPosition = results.Leaderboard [i].Position;
				opponent.chartScore = results.Leaderboard [i].StatValue;
				opponent.playfabId = results.Leaderboard [i].PlayFabId;
				tmpData.topPlayer = opponent;
				tmpList.Add (opponent);
			}
			tmpData.leaderboardList = tmpList;
			if (callBack != null)
				callBack.Invoke (tmpData);
		},
			(error) => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetLeaderboard:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetLeaderboard:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Got error getting leaderboard ");
				Debug.Log(error.ErrorMessage);
		});
	}




	public void getTournamentLeaderboard (Action<LeaderboardData> callBack, string statsName, int MaxResultsCount = 20, int StartPosition=0) {
		if ( ! cloudcodeRequested) {
			Debug.Log ("URL is set");
			cloudcodeRequested = true;
			callTournamentLeaderboard (callBack, statsName,MaxResultsCount,StartPosition);
		} else {
			callTournamentLeaderboard (callBack, statsName ,MaxResultsCount,StartPosition);
		}
	}
	public void callTournamentLeaderboard(Action<LeaderboardData> callBack, string statsName, int MaxResultsCount = 20, int StartPosition = 0)
	{
		var request = new ExecuteCloudScriptRequest()
		{
			FunctionName = "GetTournamentLeaderboard",
			FunctionParameter = new { MaxResultsCount = MaxResultsCount, StatisticNames = statsName,PlayFabId= PlayFabId,StartPosition= StartPosition.ToString () },
			RevisionSelection=CloudScriptRevisionOption.Latest,
		};
		PlayFabClientAPI.ExecuteCloudScript(request,
			result => {
				LeaderboardData leaderboard = parseLeaderboardResults (result.FunctionResult.ToString ());
				if (callBack != null)
					callBack.Invoke (leaderboard);
			}, 
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ExecuteScript:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ExecuteScript:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				} else {
					callBack.Invoke (new LeaderboardData ());
				}
				Debug.Log("Error calling helloWorld in Cloud Script:");
				Debug.Log(error.ErrorMessage);
			});
	}

	public LeaderboardData parseLeaderboardResults(string result){
		LeaderboardData tmpData = new LeaderboardData();
		var response = SimpleJson.DeserializeObject<PlayFabJsonObject>(result);
		List<OpponentData> tmpList = new List<OpponentData> ();
		PlayFabJsonArray leaderboard = response["Leaderboard"] as PlayFabJsonArray;
		if (leaderboard.Count > 0) {
		for (int i = 0; i < leaderboard.Count; i++) {
			OpponentData opponent = new OpponentData ();
			PlayFabJsonObject node = leaderboard [i] as PlayFabJsonObject;
				opponent.fbId = string.Empty;
				if (node.ContainsKey ("DisplayName"))
					opponent.name = node ["DisplayName"].ToString ();
				else
					opponent.name = "Guest-" + node ["PlayFabId"].ToString ();

			opponent.playfabId=node["PlayFabId"].ToString();
			opponent.chartPosition=int.Parse (node["Position"].ToString());
			opponent.chartScore=int.Parse (node["StatValue"].ToString());

			PlayFabJsonArray userStats = node["UserStatistics"] as PlayFabJsonArray;
			Dictionary<string,string> stats = new Dictionary<string, string> ();
			for (int ii = 0; ii < userStats.Count; ii++) {
				PlayFabJsonObject d = userStats[ii] as PlayFabJsonObject;
				stats[d["StatisticName"].ToString()] = d["Value"].ToString();
			}

			opponent.xpPoint = int.Parse(stats["xpPoint"].ToString());
			

			opponent.level = int.Parse(stats["level"].ToString());

			opponent.matchPlayed = int.Parse(stats["matchPlayed"].ToString());
			opponent.matchWon = int.Parse(stats["matchWon"].ToString());
				opponent.perfectHit = int.Parse (stats ["perfectHit"].ToString ());
				opponent.totalShoot = int.Parse (stats ["totalShoot"].ToString ());
				if ( stats.ContainsKey ("targhetHit"))
					opponent.targhetHit = int.Parse (stats ["targhetHit"].ToString ());
				
				if ( stats.ContainsKey ("globalChartPoint"))
					opponent.gloalChartPoint = int.Parse (stats ["globalChartPoint"].ToString ());

				if ( opponent.playfabId == PlayerData.Instance.playerId) {
					tmpData.playerScore = opponent.chartScore;
				}

				if ( node.ContainsKey("profileImageUrl"))
					opponent.ProfileImageUrl = node["profileImageUrl"].ToString();
				
			tmpList.Add (opponent);
		}
		}
		if (response.ContainsKey ("MyPosition")) {
			tmpData.playerPosition = int.Parse (((response ["MyPosition"] as PlayFabJsonArray) [0] as PlayFabJsonObject) ["Position"].ToString ());
			tmpData.playerScore = int.Parse (((response ["MyPosition"] as PlayFabJsonArray) [0] as PlayFabJsonObject) ["StatValue"].ToString ());
		} else if ( response.ContainsKey ("FirstPosition")) {//FirstPosition

				//per prendere l'utente ma supera il betch non è giusto
				OpponentData opponent = new OpponentData ();
				PlayFabJsonObject node = (response ["FirstPosition"] as PlayFabJsonArray) [0] as PlayFabJsonObject;
				opponent.fbId = string.Empty; 
				if (node.ContainsKey ("DisplayName"))
					opponent.name = node ["DisplayName"].ToString ();
				else
					opponent.name = "Guest-" + node ["PlayFabId"].ToString ();
				
				opponent.playfabId = node ["PlayFabId"].ToString ();
				opponent.chartPosition = int.Parse (node ["Position"].ToString ());
				opponent.chartScore = int.Parse (node ["StatValue"].ToString ());

				PlayFabJsonArray userStats = node ["UserStatistics"] as PlayFabJsonArray;
				Dictionary<string, string> stats = new Dictionary<string, string> ();
				for (int ii = 0; ii < userStats.Count; ii++) {
					PlayFabJsonObject d = userStats [ii] as PlayFabJsonObject;
					stats [d ["StatisticName"].ToString ()] = d ["Value"].ToString ();
				}

				opponent.xpPoint = int.Parse (stats ["xpPoint"].ToString ());


				opponent.level = int.Parse (stats ["level"].ToString ());

				opponent.matchPlayed = int.Parse (stats ["matchPlayed"].ToString ());
				opponent.matchWon = int.Parse (stats ["matchWon"].ToString ());
				opponent.perfectHit = int.Parse (stats ["perfectHit"].ToString ());
				opponent.totalShoot = int.Parse (stats ["totalShoot"].ToString ());
				if (stats.ContainsKey ("targhetHit"))
					opponent.targhetHit = int.Parse (stats ["targhetHit"].ToString ());
				
				if (stats.ContainsKey ("globalChartPoint"))
					opponent.gloalChartPoint = int.Parse (stats ["globalChartPoint"].ToString ());
				
				if ( node.ContainsKey("profileImageUrl"))
					opponent.ProfileImageUrl = node["profileImageUrl"].ToString(); 
				
				tmpData.topPlayer = opponent;

		}



		tmpData.leaderboardList = tmpList;
		return tmpData;
	}
	//fine parse

	#endregion 

	//test title datas
	#region test title data

	//test cloud script
	public void testClodCode(){
		Debug.Log ("URL is set");
		runCloudCode();

	}
	public void runCloudCode(){
		Debug.Log ("bo lo fa prima ?");
		var request = new ExecuteCloudScriptRequest()
		{
			FunctionName = "updateTurnamentDAU",
		};
		PlayFabClientAPI.ExecuteCloudScript(request, 
			result => {
				// Logs and returns from the function called:
				Debug.Log ("Got log entries:");
				Debug.Log(result.Logs);
				Debug.Log("and return value: SERVER TIME " + result.FunctionResult.ToString());

				DateTime start = new DateTime(long.Parse(result.FunctionResult.ToString())*10000 + 621355968000000000);
				Debug.Log ("server " + start);


				Debug.Log ("server tick" + (long.Parse (result.FunctionResult.ToString ()) * 10000 + 621355968000000000));
				Debug.Log ("current time tiks " + DateTime.Now.ToUniversalTime());
				Debug.Log ("current time tiks " + DateTime.Now.ToUniversalTime().Ticks);
			},
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ExecuteScript:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ExecuteScript:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Error calling helloWorld in Cloud Script:");
				Debug.Log(error.ErrorMessage);
			});
	}

	public void runCloudCode(string scriptName,object param,Action<string> callback){
		if ( ! cloudcodeRequested) {
			cloudcodeRequested = true;
			runCloudCode (scriptName,param,callback);
		} else {
			var request = new ExecuteCloudScriptRequest () {
				FunctionName = scriptName,
				FunctionParameter = param,
				RevisionSelection = CloudScriptRevisionOption.Latest
			};
			PlayFabClientAPI.ExecuteCloudScript (request, 
				result => {
					if (callback != null && result.FunctionResult != null) {
						callback.Invoke (result.FunctionResult.ToString ());
					}
				},
				error => {
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ExecuteScript:" + error.HttpCode + ":" + (int)error.Error);
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ExecuteScript:" + (int)error.Error + ":" + error.HttpCode);
					if (error.HttpCode == 503 || error.HttpCode == 504) {
						//ERRORE HTTP non va bene gli altri solo contatti al server
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_connection", "lbl_message_error_connection", "lbl_button_error_connection");
						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:PlayFab");
					}
					Debug.Log ("Error calling helloWorld in Cloud Script:");
					Debug.Log (error.ErrorMessage);
					if (callback != null)
						callback.Invoke ("error");
				});
		}
	}
	public void cloudcodeforreplay(string scriptName, object param,Action<string>callback){
		if ( ! cloudcodeRequested) {
			cloudcodeRequested = true;
			cloudcodeforreplay (scriptName,param,callback);
		} else {
			var request = new ExecuteCloudScriptRequest () {
				FunctionName = scriptName,
				FunctionParameter = param,
				RevisionSelection=CloudScriptRevisionOption.Latest,
			};
			PlayFabClientAPI.ExecuteCloudScript (request, 
				result => {
					if ( !ReplayManager.isReplayLoaded ){//evita che il risultato sopraggiunga in ritardo e il replay sia stato già caricato...
						if (callback != null  ) {
							if (result.FunctionResult != null) {
								tentativi = 0;
								callback.Invoke (result.FunctionResult.ToString ());
							} else {
								Debug.LogError (result.Error.Error);
								Debug.LogError ("Reload replay "+tentativi);
								if (tentativi  < 10 ) {
									ReplayManager.loadReplay ();
									tentativi++;

									if ( result.Error.Error.Contains("TimeLimit")){
										Debug.LogError (result.Error.Error);
									}
								} else {
									PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
									PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_service", "lbl_message_error_service", "lbl_button_error_service");
									AnaliticsManager.SendDesignEvent ("ERROR:ServiceError");
									Debug.LogError ("ADMIN ERROR - backBlaze Did not response");

										if ( result.Error.Error.Contains("TimeLimit")){
											Debug.LogError (result.Error.Error);
										}


								}

							}
						}
					}
				},
				error => {
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ExecuteScript:" + error.HttpCode + ":" + (int)error.Error);
					AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ExecuteScript:" + (int)error.Error + ":" + error.HttpCode);
					if ( error.HttpCode == 503 || error.HttpCode == 504){
						//ERRORE HTTP non va bene gli altri solo contatti al server
						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
						PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
						AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
					}
					Debug.Log("Error calling "+scriptName+" in Cloud Script:");
					Debug.Log(error.ErrorMessage);
					if ( !ReplayManager.isReplayLoaded && callback != null ) {
						callback.Invoke ("error");
					}
				});
		}
	}

	//utils
	public void checkServerTime(Action<int> callback)
	{
		if (!cloudcodeRequested) {
			Debug.Log("URL is set");
			cloudcodeRequested = true;
			callServerTime (callback);
		} else {
			callServerTime (callback);
		}
	}
	public void callServerTime(Action<int> callBack)
	{
		var request = new ExecuteCloudScriptRequest()
		{
			FunctionName = "checkfreecoin",
		};
		PlayFabClientAPI.ExecuteCloudScript(request,
			result => {
				Debug.Log("SERVER TIME " + result.FunctionResult.ToString());
				callBack((int)float.Parse(result.FunctionResult.ToString()));

			},
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ExecuteScript:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ExecuteScript:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Error calling helloWorld in Cloud Script:");
				Debug.Log(error.ErrorMessage);
			});
	}

	public void checkServerTimeServer(Action<int> callback){

		if (!cloudcodeRequested) {
			Debug.Log("URL is set");
			cloudcodeRequested = true;
			callServerTimeserver (callback);
		} else {
			callServerTimeserver (callback);
		}
	}
	public void callServerTimeserver(Action<int> callBack)
	{
		var request = new ExecuteCloudScriptRequest()
		{
			FunctionName = "checkfreecoinStart",
		};
		PlayFabClientAPI.ExecuteCloudScript(request,
			result => {
				Debug.Log("SERVER TIME " + result.FunctionResult.ToString());
				callBack((int)float.Parse(result.FunctionResult.ToString()));

			},
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ExecuteScript:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ExecuteScript:" + (int)error.Error + ":" + error.HttpCode);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
				Debug.Log("Error calling helloWorld in Cloud Script:");
				Debug.Log(error.ErrorMessage);
			});
	}

	public void updateTurnamentDAU(){
		if ( ! cloudcodeRequested) {
			Debug.Log ("URL is set");
			runUpdateTurnamentDAU();
		} else {
			runUpdateTurnamentDAU();
		}
	}

	//mantiene il database dei leaderboard aggiornati per evitare di dover resettare
	public void runUpdateTurnamentDAU()
	{
		var request = new ExecuteCloudScriptRequest()
		{
			FunctionName = "updateTurnamentDAU",
		};
		PlayFabClientAPI.ExecuteCloudScript(request,
			result => {
				Debug.Log ("runUpdateTurnamentDAU");
			},
			error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ExecuteScript:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ExecuteScript:" + (int)error.Error + ":" + error.HttpCode);
				Debug.Log("Error calling runUpdateTurnamentDAU in Cloud Script:");
				Debug.Log(error.ErrorMessage);
				if ( error.HttpCode == 503 || error.HttpCode == 504){
					//ERRORE HTTP non va bene gli altri solo contatti al server
					PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
					PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection");
					AnaliticsManager.SendDesignEvent("ERROR:ConnectionError:PlayFab");
				}
			});
	}
		
	//CRATE

	public void getCrateOnline(System.Action<CrateOnlineResults> callBack, string playerId, string crateId){
		if ( ! cloudcodeRequested) {
			Debug.Log ("URL is set");
			cloudcodeRequested = true;
			callCrateOnline (callBack, playerId, crateId);
		} else {
			callCrateOnline (callBack, playerId, crateId);
		}
	}
	public void callCrateOnline(System.Action<CrateOnlineResults> callBack, string _userId, string _crateId){
		var request = new ExecuteCloudScriptRequest(){
			FunctionName = "CrateCloud",
			FunctionParameter = new { userId = _userId, crateId = _crateId },
		};
		PlayFabClientAPI.ExecuteCloudScript(request,
			result => {
			
				// Logs and returns from the function called:
				Debug.Log ("Got log entries:");
				Debug.Log(result.FunctionResult);
				Debug.Log(result.Logs);
				CrateOnlineResults toresult = new CrateOnlineResults();
				toresult.resultsString = result.FunctionResult.ToString();
				var response = SimpleJson.DeserializeObject<PlayFabJsonObject>(result.FunctionResult.ToString());
				toresult.code = response["code"] as string;
				if ( toresult.code == "200") {
					toresult.action = response ["action"] as string;
					toresult.weaponId = response ["weapon_id"] as string;
				} else {
					toresult.action =string.Empty;
					toresult.weaponId = string.Empty;
				}
				if ( response.ContainsKey("upgrade_id"))
					toresult.upgradeId = response ["upgrade_id"] as string;
				

				if (callBack != null)
					callBack.Invoke (toresult);

			},
			error => {
				Debug.Log("Error calling helloWorld in Cloud Script:");
				Debug.Log(error.ErrorMessage);
				if (callBack != null)
					callBack.Invoke (null);
			});
	}
	//fine crate

	//validation purchase
	public static void validateAndroidPurchase(string recepitJson,string signature,string currencyCode,float purchasePrice,System.Action<bool,string> OnValidateCallback){
		Debug.Log ("[VALIDATION] purchase validating "+recepitJson+" - - "+signature);
		uint price = (uint)purchasePrice;
		var request = new ValidateGooglePlayPurchaseRequest {
			ReceiptJson = recepitJson,
			Signature=signature,
			CurrencyCode=currencyCode,
			PurchasePrice=price
		};
		PlayFabClientAPI.ValidateGooglePlayPurchase(request,
			result=>{
				Debug.Log ("[VALIDATION] purchase validated -  ");
				if ( OnValidateCallback != null )
					OnValidateCallback(true,"valid");
			},
			error=>{
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ValidateGPPurch:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ValidateGPPurch:" + (int)error.Error + ":" + error.HttpCode);
				Debug.Log ("[VALIDATION] Error validating the request - "+error.ErrorMessage);
				Debug.Log (" "+ error.ErrorDetails);
				if ( OnValidateCallback != null )
					OnValidateCallback(false,error.ErrorMessage);
			});
	}

	public static void validateIOSPurchase(string recepitJson,string currencyCode,int purchasePrice,System.Action<bool,string> OnValidateCallback){
		var request = new ValidateIOSReceiptRequest {
			ReceiptData = recepitJson,
			CurrencyCode=currencyCode,
			PurchasePrice=purchasePrice
		};
		PlayFabClientAPI.ValidateIOSReceipt(request,
			result=>{
				Debug.Log ("[VALIDATION] purchase IOS validated - ");
				if (OnValidateCallback != null)
					OnValidateCallback (true, "valid");
			},
			error=>{
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:ValidateIOSRec:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:ValidateIOSRec:" + (int)error.Error + ":" + error.HttpCode);
				Debug.Log ("[VALIDATION] Error IOS validating the request - "+error.ErrorMessage);
				Debug.Log (" "+ error.ErrorDetails);
				if (OnValidateCallback != null)
					OnValidateCallback (false, error.ErrorMessage);
			});

	}

	public void DownloadDbFile(){
		PlayFab.ClientModels.GetContentDownloadUrlRequest request = new PlayFab.ClientModels.GetContentDownloadUrlRequest ();
		request.Key = "export";

		PlayFabClientAPI.GetContentDownloadUrl(request, result => {
			Debug.Log("GetContentDownloadUrl"+ result.URL);


			// Demonstrate that we can fetch data from the content delivery network (CDN)
			WWW downloadRequest = new WWW(result.URL);
			StartCoroutine(WaitForFile(downloadRequest));
		}, error => {
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabHttp:GetDownloadUrl:" + error.HttpCode + ":" + (int)error.Error);
				AnaliticsManager.SendDesignEvent ("ERROR:PlayFabCode:GetDownloadUrl:" + (int)error.Error + ":" + error.HttpCode);
			Debug.Log("Failed to retrieve Cloud Script URL");
		});

	}

	IEnumerator WaitForFile(WWW www)
	{
		Debug.Log("WaitForRequest ");
		// wait till the request is done
		yield return www;

		// check for errors
		if (www.error == null)
		{
			Debug.Log("WWW download Ok!: " + www.text);
			if ( onFileDownloaded != null)
				onFileDownloaded(true,www.text);

			PlayFabJsonObject response = SimpleJson.DeserializeObject<PlayFabJsonObject>(www.text);

			Debug.Log("as");
		}
		else
		{
			Debug.Log("WWW download Error: " + www.error);
			if ( onFileDownloaded != null)
				onFileDownloaded(false,"error");

		}
	}


	#endregion debug mode
	string text;

	void OnGUI()
	{
		if ( AnaliticsManager.instance == null)
			return;
		if (AnaliticsManager.instance.DebugAnlitics)
		{

			int w = Screen.width, h = Screen.height;

			GUIStyle style = new GUIStyle();

			Rect rect = new Rect(0, 20, w, h*2/100);

			style.alignment = TextAnchor.UpperLeft;
			style.fontSize = h*3/100;
			style.normal.textColor = new Color (0, 0, 1, 1);
			style.normal.textColor = Color.red;
			style.hover.textColor = Color.red;
			GUI.Label(rect,text,style);

		}

	}
}
