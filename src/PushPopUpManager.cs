/*
 * Two push-notification classes. OneSignalPushManager starts the OneSignal SDK in Start with a
 * callback that only logs opened notifications, and has static helpers for sending tags.
 * PushPopUpManager keeps its prompt counters in PlayerPrefs. showPushMessage uses them to decide
 * whether to ask the player to enable notifications, and the popup's two buttons record the
 * answer.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneSignalPushManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		OneSignal.Init ("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	private static void HandleNotification (string message, Dictionary<string, object> additionalData, bool isActive)
	{
		Debug.Log ("OPENED NOTIFICATION");
	}
	
	/// <summary>
	/// Wraps a single tag into a new dictionary, because SendTags takes a whole dictionary.
	/// </summary>
	public static void sendTag (string tagName, string value)
	{
		Dictionary<string, string> tags = new Dictionary<string, string> ();
		tags.Add (tagName, value);
		OneSignal.SendTags (tags);
	}

	public static void sendTags (Dictionary<string, string> tags)
	{
		OneSignal.SendTags (tags);
	}
}

public class PushPopUpManager : MonoBehaviour
{
	public GameObject pushPopup;
	public UILabel lblTitle;
	public UILabel lblMessage;
	public UILabel lblBtn1;
	public UILabel lblBtn2;
	public UIButton btn1;
	public UIButton btn2;
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install all four counters read
	/// 0, meaning not registered and not postponed.
	/// </summary>
	public static int isRegisteredForPush {
		get {
			return PlayerPrefs.GetInt ("isRegisteredForPush");
		}
		set {
			PlayerPrefs.SetInt ("isRegisteredForPush", value);
		}
	}
	
	public static int posticipatePushMessage {
		get {
			return PlayerPrefs.GetInt ("posticipatePushMessage");
		}
		set {
			PlayerPrefs.SetInt ("posticipatePushMessage", value);
		}
	}
	
	public static int freeForPush {
		get {
			return PlayerPrefs.GetInt ("freeForPush");
		}
		set {
			PlayerPrefs.SetInt ("freeForPush", value);
		}
	}
	
	public static int tournamentForPush {
		get {
			return PlayerPrefs.GetInt ("tournamentForPush");
		}
		set {
			PlayerPrefs.SetInt ("tournamentForPush", value);
		}
	}
	
	/// <summary>
	/// Static and not stored in PlayerPrefs, so it starts as false on every launch.
	/// </summary>
	public static bool wasFreecoin = false;
	
	/// <summary>
	/// A player who never registered is asked straight away until they postpone. After that they
	/// are asked only when freeForPush reaches 50 or tournamentForPush reaches 20. If both are over
	/// their limits, the first showPopUp1 resets both counters to 0, so the second check fails and
	/// the popup opens once.
	/// </summary>
	public void showPushMessage ()
	{
		if (isRegisteredForPush == 0) {
			if (posticipatePushMessage == 0) {
				showPopUp1 ();
			} else {
				if (freeForPush >= 50) {
					showPopUp1 ();
				}
				
				if (tournamentForPush >= 20) {
					showPopUp1 ();
				}
			}
		}
		
	}
	
	public void showPopUp1 ()
	{
		AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:PushNotification:TotalView");
		AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:PushNotification:View");
		// Resetting both counters starts the count toward the next prompt again.
		freeForPush = 0;
		tournamentForPush = 0;
		lblTitle.text = LocalizedString.GetText ("lbl_push1_title");
		lblMessage.text = LocalizedString.GetText ("lbl_push1_msg");
		lblBtn1.text = LocalizedString.GetText ("lbl_push1_btn1");
		lblBtn2.text = LocalizedString.GetText ("lbl_push1_btn2");
		
		// The handlers are cleared before new ones are added, so showing the popup again never
		// stacks duplicate handlers.
		btn1.onClick.Clear ();
		btn2.onClick.Clear ();
		btn1.onClick.Add (new EventDelegate (this, "ok1"));
		btn2.onClick.Add (new EventDelegate (this, "no1"));
		pushPopup.SetActive (true);
	}

	public void ok1() {
		AnaliticsManager.SendDesignEvent("INTERACTIVEPOPUP:PushNotification:Confirm");
		pushPopup.SetActive(false);
		// Once this is 1, showPushMessage never shows the prompt again.
		isRegisteredForPush = 1;
		OneSignal.RegisterForPushNotifications();
	}

	public void no1() {
		pushPopup.SetActive(false);
		// After postponing, only the counter thresholds in showPushMessage can bring the prompt
		// back.
		posticipatePushMessage = 1;
	}
}
