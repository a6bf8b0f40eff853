/*
 * Holds the data and widgets of one scenario card; the scenario list fills these fields after
 * instantiating the card and sets handler back to itself.
 */
using UnityEngine;

public class ScenarioHandler : MonoBehaviour {

	public string _ID=string.Empty;
	public bool btnActive = false;
	public UILabel lbl_Title;
	public UILabel lbl_EntryFee;
	public UILabel lbl_Price;
	public UILabel lbl_Distance;
	public UI2DSprite spr_Category;
	public UI2DSprite CoinsIcon;
	public UILabel lbl_Level;
	public UI2DSprite img_scenarioBack;
	public UI2DSprite spr_Targhet;
	public int Posizione =0;
	public ScenarioData ScenData;
	public int entryFee;
	public GameObject spr_Disabilita;
	public GameObject btn_Info;
	public GameObject spr_FeeIcon;
	public UILabel lbl_FeeIcon;
	public OneVsOneHandler handler;
	
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void setScenarioBack(string ScenarioICon)
	{
		
		StartCoroutine(LoadAssetBundles.insance.setSprite("icone",ScenarioICon, img_scenarioBack));
		
	}
	
	public void onBtnPlayClick()
	{
		// Passes the card's grid position so the list can remember it for each weapon category;
		// the proceed button below sends position 0.
		handler.onScenarioPlayCick(_ID, Posizione);	
	}
	public void onBtnProceedWeaponHandler()
	{
		handler.onScenarioPlayCick(_ID);
	}
}
