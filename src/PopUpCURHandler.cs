/*
 * A currency popup used in two ways. setNoCur titles it as a shortage of one of two currencies.
 * setCUR and setReward show each positive amount with its icon and credit it to PlayerData at
 * once. Its buttons lead to the coin store or back to one-vs-one, or just close it. MostraTutto
 * reveals the abort and buy buttons and makes the close button leave the game too.
 */
using UnityEngine;

public class PopUpCURHandler : MonoBehaviour
{
	public GameObject BucksIcon;
	public GameObject CoinIcon;
    
	public UILabel lbl_Bucks;
	public UILabel lbl_Coins;
	public UILabel lbl_Title;
    
	public GameObject Coinstore;
    
	public GameObject btn_Abort;
	public GameObject btn_Buy;
	public GameObject btn_Close;
    
	// Use this for initialization
	void Start ()
	{
        
	}
    
	// Update is called once per frame
	void Update ()
	{
        
	}

	/// <summary>
	/// Curr1 selects the "btn_NoCur1" text, and any other currency selects "btn_NoCur2".
	/// </summary>
	public void setNoCur (CurrencyType _Curr)
	{
		if (_Curr == CurrencyType.Curr1) {
			lbl_Title.text = LocalizedString.GetText ("btn_NoCur1");
		} else {
			lbl_Title.text = LocalizedString.GetText ("btn_NoCur2");
		}

	}

	/// <summary>
	/// Each amount above zero shows its icon and a "+amount" label and is credited right away. Zero
	/// or a negative amount hides the icon and credits nothing. For example, setCUR(100) shows
	/// "+100" coins and hides the bucks icon.
	/// </summary>
	public void setCUR (int Coins, int Bucks = 0)
	{
		if (Coins > 0) {
			CoinIcon.SetActive (true);
			lbl_Coins.text = "+" + Coins;
			PlayerData.addMoney (Coins, CurrencyType.Curr1);
		} else {
			CoinIcon.SetActive (false);
		}
        
		if (Bucks > 0) {
			BucksIcon.SetActive (true);
			lbl_Bucks.text = "+" + Bucks;
			PlayerData.addMoney (Bucks, CurrencyType.Curr2);
		} else {
			BucksIcon.SetActive (false);
		}
        
		
	}
    
	/// <summary>
	/// Works the same way as setCUR, except that Bucks must be passed.
	/// </summary>
	public void setReward (int Coin, int Bucks)
	{
		if (Coin > 0) {
			CoinIcon.SetActive (true);
			lbl_Coins.text = "+" + Coin;
			PlayerData.addMoney (Coin, CurrencyType.Curr1);
		} else {
			CoinIcon.SetActive (false);
		}
        
		if (Bucks > 0) {
			BucksIcon.SetActive (true);
			lbl_Bucks.text = "+" + Bucks;
			PlayerData.addMoney (Bucks, CurrencyType.Curr2);
		} else {
			BucksIcon.SetActive (false);
		}

	}
    
	public void gotoStore ()
	{
		// SetActive(true) runs the store's OnEnable at once, so that code runs before FROM is set
		// to 11.
		Coinstore.SetActive (true);
		Coinstore.GetComponent<StoreCoinHandler> ().FROM = 11;
		gameObject.SetActive (false);
	}
    
	public void abortGame ()
	{
		gameObject.SetActive (false);
		MainMenuManager.instance.gotoOneVsOne ();
	}
    
	public void OnCloseBtn ()
	{
		// The flag is cleared first so that closing this popup only tries the push prompt once.
		// freeForPush goes up after showPushMessage has checked it, so the new count only counts
		// toward the next check.
		if (PushPopUpManager.wasFreecoin) {
			PushPopUpManager.wasFreecoin = false;
			FindObjectOfType<PushPopUpManager> ().showPushMessage ();
			PushPopUpManager.freeForPush++;
		}
    
		AudioManager.playEffect ("Click_generic");
		gameObject.SetActive (false);
	}
    
	public void MostraTutto ()
	{
		btn_Abort.SetActive (true);
		btn_Buy.SetActive (true);
		// Adds abortGame once, without clearing, so the close button also leaves for one-vs-one
		// from then on.
		if (!btn_Close.GetComponent<UIButton> ().onClick.Exists (d => d.target == this && d.methodName == "abortGame"))
			btn_Close.GetComponent<UIButton> ().onClick.Add (new EventDelegate (this, "abortGame"));
	}
}
