/*
 * Asks for an app rating in two stages. Start shows the first popup if the player has not rated
 * yet and winPopUp has reached the stored threshold winforPopUp, which defaults to 5. Confirming
 * opens the store rating page and stops all further prompts. Declining shows a second popup half a
 * second later, and its answers push the threshold up by 10 or 30.
 */
using UnityEngine;

public class RatePopUpManager : MonoBehaviour
{
	public GameObject ratePopup;
	public UILabel lblTitle;
	public UILabel lblMessage;
	public UILabel lblBtn1;
	public UILabel lblBtn2;
	public UIButton btn1;
	public UIButton btn2;
	
	public static int showRatePopUp {
		get {
			return PlayerPrefs.GetInt ("showRatePopUp");
		}
		set {
			PlayerPrefs.SetInt ("showRatePopUp", value);
		}
	}
	
	protected static int winforPopUp {
		get {
			return PlayerPrefs.GetInt ("winforPopUp");
		}
		set {
			PlayerPrefs.SetInt ("winforPopUp", value);
		}
	}
	
	public static int winPopUp {
		get {
			return PlayerPrefs.GetInt ("winPopUp");
		}
		set {
			PlayerPrefs.SetInt ("winPopUp", value);
		}
	}

	void Start ()
	{
		// Depth 80 places this panel above any NGUI panels that have a lower depth.
		ratePopup.GetComponent<UIPanel> ().depth = 80;
		// A stored 0 means no threshold has been saved yet, so it is replaced with 5.
		if (winforPopUp == 0) {
			winforPopUp = 5;
		}
		// The check runs only in Start, so a win count that reaches the threshold mid-session
		// shows the popup on a later Start.
		if (showRatePopUp == 0 && winPopUp >= winforPopUp) {
			showPopUp1 ();
		}
	}
    
	void OnEnable ()
	{
		
	}
	
	public void showPopUp1 ()
	{
		AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:Rating:RatingFirst:View");
		lblTitle.text = LocalizedString.GetText ("lbl_rate1_title");
		lblMessage.text = LocalizedString.GetText ("lbl_rate1_msg");
		lblBtn1.text = LocalizedString.GetText ("lbl_rate1_btn1");
		lblBtn2.text = LocalizedString.GetText ("lbl_rate1_btn2");
        
		btn1.onClick.Clear ();
		btn2.onClick.Clear ();
		btn1.onClick.Add (new EventDelegate (this, "ok1"));
		btn2.onClick.Add (new EventDelegate (this, "no1"));
		ratePopup.SetActive (true);
	}

	public void ok1 ()
	{
		AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:Rating:TotalConfirm");
		AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:Rating:RatingFirst:Confirm");
		ratePopup.SetActive (false);
		showRatePopUp = 1;
		AndroidNativeUtility.OpenAppRatingPage (GlobalVar.adroidStoreUrl);
	}

	public void no1 ()
	{
		ratePopup.SetActive (false);
		// The popup is hidden first and the second stage is called by name after 0.5 seconds, so
		// it reappears with the new text and handlers.
		Invoke ("showPopUp2", 0.5f);
	}
    
	public void showPopUp2 ()
	{
		AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:Rating:RatingSecond:View");
		lblTitle.text = LocalizedString.GetText ("lbl_rate2_title");
		lblMessage.text = LocalizedString.GetText ("lbl_rate2_msg");
		lblBtn1.text = LocalizedString.GetText ("lbl_rate2_btn1");
		lblBtn2.text = LocalizedString.GetText ("lbl_rate2_btn2");
        
		btn1.onClick.Clear ();
		btn2.onClick.Clear ();
		btn1.onClick.Add (new EventDelegate (this, "ok2"));
		btn2.onClick.Add (new EventDelegate (this, "no2"));
		ratePopup.SetActive (true);
	}

	public void ok2 ()
	{
		AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:Rating:TotalConfirm");
		AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:Rating:RatingSecond:Confirm");
		ratePopup.SetActive (false);
		
		// For example, a threshold of 5 becomes 15, so the popup stays hidden until winPopUp
		// reaches 15. showRatePopUp is not set here, so the prompt can come back.
		winforPopUp = winforPopUp + 10;
	}

	public void no2 ()
	{
		ratePopup.SetActive (false);
		// For example, a threshold of 5 becomes 35.
		winforPopUp = winforPopUp + 30;
	}
}
