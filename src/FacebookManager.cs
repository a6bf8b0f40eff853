/*
 * Drives Facebook sign-in through the SPFacebook singleton and keeps static flags for sign-in,
 * user data and profile image. Awake resets those flags and subscribes the init, auth and post
 * handlers. It then connects if SPFacebook is initialised and logged in, hides the loading panel
 * if it is initialised but logged out, or starts Init otherwise. OnInit and OnAuth carry the flow
 * on, and a logged-in session ends in StartMenuManager.onfacebookLogin. LoadUserData fetches the
 * user's info, copies name and email into PlayerData and requests the large profile image. The
 * image becomes a sprite, and its URL is saved to PlayFab once PlayFab reports a login.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;

public class FacebookManager : MonoBehaviour
{

		/// <summary>
		/// Set true only by a successful OnUserDataLoaded, and reset by every Awake.
		/// </summary>
		public static bool IsUserInfoLoaded;
		/// <summary>
		/// Set true by OnInit or OnAuth when SPFacebook reports a login; Connect uses it to skip
		/// Login.
		/// </summary>
		public static bool IsAuntificated;
		/// <summary>
		/// Set by onProfileImageLoaded even when the sprite already existed and no new one was
		/// built.
		/// </summary>
		public static bool IsUserimage ;


		/// <summary>
		/// Points to the copy that ran Awake most recently.
		/// </summary>
		public static FacebookManager instance = null;
		/// <summary>
		/// Built once: onProfileImageLoaded does nothing to it while it is non-null, so later image
		/// loads do not replace it.
		/// </summary>
		public Sprite profileImage;

		void Start ()
		{
				Debug.Log ("[FBM] start");
		}

		void Update ()
		{
		}


		/// <summary>
		/// Each Awake resets the static flags and takes over from an older copy, so a second copy
		/// restarts sign-in from scratch.
		/// </summary>
		void Awake ()
		{
				if (instance != null && instance != this) {
						// Destroy on a component removes only the older FacebookManager component;
						// its GameObject is left in place.
						Destroy (instance);
				}
				IsAuntificated = false;
				IsUserInfoLoaded = false;
				IsUserimage = false;

				StopAllCoroutines ();
				Debug.Log ("[FBM] Awake");
						instance = this;
						DontDestroyOnLoad (gameObject);
						// Handlers are added on every Awake; OnInit, OnAuth and OnPost unsubscribe
						// themselves on their first call, and OnDestroy removes what is left.
						SPFacebook.OnInitCompleteAction += OnInit;
						SPFacebook.OnAuthCompleteAction += OnAuth;

						SPFacebook.OnPostingCompleteAction += OnPost;

						// Initialised and logged in connects now; initialised and logged out only
						// hides the loading panel; not initialised defers to OnInit.
						if (Singleton<SPFacebook> .Instance.IsInited) {
							if (Singleton<SPFacebook> .Instance.IsLoggedIn) {
                            Debug.Log ("[FBM] Awake IsLoggedIn  Connect();");
							Connect ();
					} else {
                                Debug.Log ("[FBM] Awake not logged in");
                                GameObject.Find ("pnl_Loading2").SetActive(false);
					}
				} else {
                            Debug.Log ("[FBM] Awake   SPFacebook.Instance.Init();");
							SPFacebook.Instance.Init ();
				}
	}
    
    public void Connect()
    {
        // The flag is false right after Awake, so the first Connect checks SPFacebook's own state
        // instead.
        if (!IsAuntificated)
        {
            Debug.Log("[FBM] Connect !IsAuntificated");
                Debug.Log("[FBM] call login");
                    Debug.Log(Singleton<SPFacebook>.Instance.IsInited);
                    Debug.Log(Singleton<SPFacebook>.Instance.IsLoggedIn);
                    if (Singleton<SPFacebook>.Instance.IsInited)
                    {
                        if (Singleton<SPFacebook>.Instance.IsLoggedIn)
                        {
                            Debug.Log("[FBM] 2  login in automatico");
                            // Already logged in without OnAuth having run, so the menu is told
                            // directly and the flag stays false.
                            FindObjectOfType<StartMenuManager>().onfacebookLogin(null);
                        }
                        else
                        {
                            // Removed first so OnAuth stays subscribed once, with or without the
                            // Awake subscription.
                            SPFacebook.OnAuthCompleteAction -= OnAuth;
                            SPFacebook.OnAuthCompleteAction += OnAuth;
                            // The outcome arrives in OnAuth.
                            SPFacebook.Instance.Login();
                        }
                    }
                    else
                    {
                        Debug.Log("[FBM] 2 Awake   SPFacebook.Instance.Init();");
                        // OnInit continues once initialisation completes; Connect does not log in
                        // by itself here.
                        SPFacebook.Instance.Init();
                    }
        }
        else
        {
            Debug.Log("[FBM] Connect IsAuntificated");
                    Debug.Log("[FBM] call LoadUserData and StartMenuManager>().onfacebookLogin ");
            FindObjectOfType<StartMenuManager>().onfacebookLogin(null);
                
        }
    }

		/// <summary>
		/// The handler is removed before it is added, so repeated calls keep one OnUserDataLoaded.
		/// </summary>
		public void LoadUserData ()
		{
				SPFacebook.OnUserDataRequestCompleteAction -= OnUserDataLoaded;
				SPFacebook.OnUserDataRequestCompleteAction += OnUserDataLoaded;
				SPFacebook.Instance.LoadUserData ();

				SA_StatusBar.text = "Loadin user data..";
		}


		void OnInit ()
		{
				// Unsubscribing at the start means a later init completion does not rerun this
				// login step.
				SPFacebook.OnInitCompleteAction -= OnInit;
				UnityEngine.Debug.Log ("[FBM] OnInit");
				if (Singleton<SPFacebook> .Instance.IsLoggedIn) {
						UnityEngine.Debug.Log ("[FBM] OnInit IsLoggedIn true");
						// Marks the session as signed in before the menu is told, so a later
						// Connect takes the direct branch.
						IsAuntificated = true;
                    UnityEngine.Debug.Log ("[FBM] login in automatico");
					FindObjectOfType<StartMenuManager>().onfacebookLogin(null);
				} else {
                    UnityEngine.Debug.Log("[FBM] OnInit");
						UnityEngine.Debug.Log ("[FBM] OnInit IsLoggedIn false");
                    GameObject.Find ("pnl_Loading2").SetActive(false);
				}
			

		}

		void OnAuth (FB_LoginResult result)
		{
				// Removed first, so only the current login attempt reaches this handler.
				SPFacebook.OnAuthCompleteAction -= OnAuth;

				if (Singleton<SPFacebook> .Instance.IsLoggedIn) {
						
						UnityEngine.Debug.Log ("[FBM] OnAuth IsLoggedIn true");
						IsAuntificated = true;
				} else {
                        UnityEngine.Debug.Log("[FBM] Failed to log in");
			          // A cancel just clears loading and logs out; any other failure shows the
			          // connection error popup and sends an analytics event.
			          if (result.IsCanceled) {
                    FindObjectOfType<StartMenuManager>().removeLoading();
                    Singleton<SPFacebook>.Instance.Logout();
                }else{
							// Both handlers are added to the popup's action, so its button both
							// clears loading and logs out here and runs the shared
							// connection-error handling.
							PopUpErrorHandler.onErrorActionClick += this.onFacebookError;
							PopUpErrorHandler.onErrorActionClick +=PopUpErrorHandler.OnConnectionErrorActionClick;
							PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection_facebook","lbl_message_error_connection_facebook","lbl_button_error_connection_facebook", string.Empty, string.Empty);
							AnaliticsManager.SendDesignEvent("ERROR:ConnectionErrorFacebook:LoginFailed");
			          }	
			
			          // The panel is looked up first, so deactivation is skipped when no active
			          // object has that name.
			          if(GameObject.Find ("pnl_Loading2"))
						{
							GameObject.Find ("pnl_Loading2").SetActive(false);
						}
					}
		}

		void OnDestroy ()
		{
				// Removes the handlers that this instance added, including the user-data handler
				// from LoadUserData.
				SPFacebook.OnInitCompleteAction -= OnInit;
				SPFacebook.OnAuthCompleteAction -= OnAuth;
				SPFacebook.OnPostingCompleteAction -= OnPost;
				SPFacebook.OnUserDataRequestCompleteAction -= OnUserDataLoaded;
		}

		/// <summary>
		/// Runs from the error popup's button, added in OnAuth.
		/// </summary>
		public void onFacebookError(){		
			FindObjectOfType<StartMenuManager>().removeLoading();
			Singleton<SPFacebook>.Instance.Logout();
		}


		void OnPost (FB_PostResult res)
		{
				// Handles one posting result only; a new post needs the handler added again.
				SPFacebook.OnPostingCompleteAction -= OnPost;
				if (res.IsSucceeded) {
						Debug.Log ("Posting complete");
						Debug.Log ("Posy id: " + res.PostId);
						SA_StatusBar.text = "Posting complete";
				} else {
						SA_StatusBar.text = "Oops, post failed, something was wrong " + res.Error;
						Debug.Log ("Oops, post failed, something was wrong " + res.Error);
				}
	
		}


	


		void OnUserDataLoaded (FB_Result result)
		{
				Debug.Log ("OnUserDataLoaded");

            

				if (result.IsSucceeded) {
						SA_StatusBar.text = "User data loaded";
                // PlayerData takes the Facebook name and email before the image request, which
                // finishes later.
                PlayerData.Instance.name =  Singleton<SPFacebook>.Instance.userInfo.Name;
                PlayerData.Instance.email =  Singleton<SPFacebook>.Instance.userInfo.Email;

						UnityEngine.Debug.Log ("OnUserDataLoaded 1");
						// Remove-then-add keeps one onProfileImageLoaded per userInfo, even across
						// repeated loads.
						SPFacebook.Instance.userInfo.OnProfileImageLoaded-=onProfileImageLoaded;
						SPFacebook.Instance.userInfo.OnProfileImageLoaded+=onProfileImageLoaded;
						SPFacebook.Instance.userInfo.LoadProfileImage (FB_ProfileImageSize.large);
                
                        // The PlayFab name is updated only if PlayFab is already logged in;
                        // otherwise this load does not update it.
                        if (PlayfabManager.Instance.isLoggedIn)
                        {
                            PlayfabManager.Instance.updatePlayerName(Singleton<SPFacebook>.Instance.userInfo.Name);
                        }

					IsUserInfoLoaded = true;
				} else {
						SA_StatusBar.text = "Opps, user data load failed, something was wrong";
						Debug.Log ("Opps, user data load failed, something was wrong");
				}
		}
    
    public void onProfileImageLoaded(FB_UserInfo info){

        if (profileImage == null){

                    UnityEngine.Debug.Log ("onProfileImageLoaded1");
			Texture2D pofileImageFromFB= info.GetProfileImage (FB_ProfileImageSize.large);
			// The sprite covers the whole texture with its pivot at the centre.
			profileImage= Sprite.Create(pofileImageFromFB, new Rect(0, 0, pofileImageFromFB.width, pofileImageFromFB.height), new Vector2(0.5f, 0.5f));

   


			UnityEngine.Debug.Log ("onProfileImageLoaded2");
			if(PlayerData.Instance != null)
			{
				PlayerData.Instance.profileImage = profileImage;
				UnityEngine.Debug.Log ("onProfileImageLoaded3"+PlayerData.Instance.ProfileImageUrl);
				// The URL save runs as a coroutine because it has to wait for PlayFab.
				StartCoroutine(saveProfileImage(info));
				UnityEngine.Debug.Log ("onProfileImageLoaded4");
			}
        }
        IsUserimage = true;
        
    }

	IEnumerator saveProfileImage(FB_UserInfo info)
	{
		UnityEngine.Debug.Log ("onProfileImageLoaded5");
		// Polls once per frame with no time limit until PlayFab reports a login.
		while(!PlayfabManager.Instance.isLoggedIn)
		{
			yield return null;
		}

		// The URL is stored locally first, then saved under the key "profileImageUrl".
		PlayerData.Instance.ProfileImageUrl = info.GetProfileUrl (FB_ProfileImageSize.large);
		PlayfabManager.Instance.savePlayerData("profileImageUrl",PlayerData.Instance.ProfileImageUrl);
	}


}
