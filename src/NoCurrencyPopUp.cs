/*
 * Shows a popup telling the player they lack a currency, then either opens the matching shop page
 * or closes. setNoCur must run first: it fills the labels, shows only the coin or the bucks button
 * and logs a view event. The button handlers log the matching confirm event and deactivate the
 * popup's own GameObject.
 */
using UnityEngine;

public class NoCurrencyPopUp : MonoBehaviour
{
	public GameObject btncoin;
	public GameObject btnbuks;
	public UILabel lblTitle;
	public UILabel lblMessage;
	public UILabel lblBtncoin;
	public UILabel lblBtnbucks;
	public GameObject coinStore;
	public GameObject buckStore;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void setNoCur (CurrencyType _Curr)
	{
		// Only Curr1 takes the coin branch; every other currency value falls through to the bucks
		// branch.
		if (_Curr == CurrencyType.Curr1) {

			lblTitle.text = LocalizedString.GetText ("lbl_allert_title");
			lblMessage.text = LocalizedString.GetText ("btn_NoCur1");
			lblBtncoin.text = LocalizedString.GetText ("btn_Buy");
			btncoin.SetActive (true);
			btnbuks.SetActive (false);
			AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:BuyCoins:View");
			
		} else {

			lblTitle.text = LocalizedString.GetText ("lbl_allert_title");
			lblMessage.text = LocalizedString.GetText ("btn_NoCur2");
			lblBtnbucks.text = LocalizedString.GetText ("btn_Buy");
			btncoin.SetActive (false);
			btnbuks.SetActive (true);
			AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:BuyBucks:View");
		}
	}

	public void gotoStoreCoin ()
	{
		MainMenuManager.instance.gotoPage (navPosition.coinShop);
		AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:BuyCoins:Confirm");
		gameObject.SetActive (false);
	}

	public void gotoStoreBuks ()
	{
		MainMenuManager.instance.gotoPage (navPosition.bucksShop);
		AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:BuyBucks:Confirm");
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Closing sends no analytics; only the two store handlers send a confirm event.
	/// </summary>
	public void OnCloseBtn ()
	{
		AudioManager.playEffect ("Click_generic");
		gameObject.SetActive (false);
	}
}
