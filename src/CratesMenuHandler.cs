/*
 * Crate shop panel. On enable it either lists the purchasable crates in a grid or, when FREECARTE
 * is set, opens free crates straight away. It switches between the selection view and the opening
 * animation, using setCrateanimation and resetAnimation, which CrateHandler calls around each
 * purchase. The statics selectedCrateID and isFreeCrate pass the current crate and the paid/free
 * mode to CrateHandler. It also converts hex strings to ribbon colours and scans weapon data to
 * set status flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class CratesMenuHandler : MonoBehaviour {

    public GameObject Crates;

    public UIGrid _Grid;
    public UIScrollView _ScrollView;

    /// <summary>
    /// CrateHandler and popolateFree write this, and setCrateanimation reads it.
    /// </summary>
    public static string selectedCrateID = string.Empty;

    public GameObject CrateSelect;
    public GameObject CrateOpen;

    public GameObject BackBtn;
    public GameObject BarraAlto;

    public int FROM;

    /// <summary>
    /// Makes OnEnable take the free-crate path; resetAnimation clears it and closes the panel.
    /// </summary>
    public bool FREECARTE = false;

    /// <summary>
    /// CrateHandler.setReward reads this to choose between its paid and free handling.
    /// </summary>
    public static bool isFreeCrate = false;

    public UI2DSprite crateDapreire;

    [HideInInspector]
    public int _ID_scenario;
    [HideInInspector]
    public OneVsOneHandler Targhet_scenario;

    bool weaponsCheck;
    bool brokenCheck;
    bool damageCheck;
    bool upgradeCheck;
    bool allCheck;

    List<GameObject> CrateList = new List<GameObject>();

    void Start () {
	}

    /// <summary>
    /// Runs each time the panel is shown, so the shop list is rebuilt on every opening.
    /// </summary>
    void OnEnable ()
    {
        CheckStatus();

        if (!FREECARTE)
        {
            CrateSelect.SetActive(true);
            CrateOpen.SetActive(false);

            BackBtn.SetActive(true);
            BarraAlto.SetActive(true);
            popolateShop();
        }
        else
        {
            popolateFree();
        }
    }


    void Awake()
    {
    }

    private void popolateShop()
    {
        CrateSelect.SetActive(true);
        CrateOpen.SetActive(false);

        BackBtn.SetActive(true);
        BarraAlto.SetActive(true);



            /////Destroy

            foreach(GameObject item in CrateList)
        {
            // Destroy takes effect only at the end of the frame, so the old entries are moved out
            // of the grid first. This keeps them from being counted when the grid repositions.
            item.transform.parent = transform;
            Destroy(item);
        }

        CrateList = new List<GameObject>();

        // Only crates whose showInMenu is "1" appear in the shop.
        foreach (var item in CrateData.objectList.Values)
        {
            if (item.showInMenu == "1")
            {
                GameObject curItem = Instantiate(Crates);
                curItem.GetComponent<CrateHandler>()._ID = item.id;
                curItem.GetComponent<CrateHandler>().setCrate();
                curItem.transform.parent = _Grid.transform;
                curItem.GetComponent<UIDragScrollView>().scrollView = _ScrollView;


                // This sets the world position after reparenting; the grid places the entry when
                // repositionNow is handled.
                curItem.transform.position = new Vector3(0, 0, 0);
                curItem.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

                // The ribbon is shown only when both specialcolor and specialtext are non-empty;
                // specialcolor must be a hex string that HexToColor accepts.
                if (item.specialcolor != string.Empty && item.specialtext != string.Empty)
                {
                    curItem.GetComponent<CrateHandler>().Fascia.gameObject.SetActive(true);
                    curItem.GetComponent<CrateHandler>().Fascia.color = HexToColor(item.specialcolor);
                    curItem.GetComponent<CrateHandler>().lblFascia.text = LocalizedString.GetText(item.specialtext);

                }
                else
                {
                    curItem.GetComponent<CrateHandler>().Fascia.gameObject.SetActive(false);
                }

                CrateList.Add(curItem);
            }
        }

        _Grid.repositionNow = true;

        // Puts CrateHandler into paid mode for any purchase made from this list.
        isFreeCrate = false;
    }

    /// <summary>
    /// Handles every crate whose showInMenu is "0". Each one is created without being parented to
    /// the grid, put into the opening animation and requested immediately.
    /// </summary>
    private void popolateFree()
    {

        isFreeCrate = true;

        foreach (var item in CrateData.objectList.Values)
        {
            if (item.showInMenu == "0")
            {
                GameObject curItem = Instantiate(Crates);
                curItem.GetComponent<CrateHandler>()._ID = item.id;
                // This is set before setCrateanimation, which loads the icon through this id.
                selectedCrateID = item.id;
                curItem.GetComponent<CrateHandler>().setCrate();

                setCrateanimation();
                curItem.GetComponent<CrateHandler>().BuyFreeCrate();
                CrateList.Add(curItem);
            }
        }
    }

	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// The loop sound started here is stopped at the start of CrateHandler.setReward.
    /// </summary>
    public void setCrateanimation()
    {

        AudioManager.playEffectLoop("Crate_Loop");


        Debug.Log("id " + selectedCrateID);

        StartCoroutine(LoadAssetBundles.insance.setSprite("icone", CrateData.objectList[selectedCrateID].icon, crateDapreire));

        CrateSelect.SetActive(false);
        CrateOpen.SetActive(true);
        BackBtn.SetActive(false);
        BarraAlto.SetActive(false);
    }

    public void btnBackClick()
    {
        MainMenuManager.instance.Back();
    }

    public void CoinsClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.coinShop);
    }

    public void BuckClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.bucksShop);
    }

    public void onProfileClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.profile);
    }

    /// <summary>
    /// Restores the selection view. In free mode it also hides this panel and returns to the main
    /// menu.
    /// </summary>
    public void resetAnimation()
    {

        CrateSelect.SetActive(true);
        CrateOpen.SetActive(false);
        BackBtn.SetActive(true);
        BarraAlto.SetActive(true);


        if (FREECARTE)
        {
            FREECARTE = false;
            gameObject.SetActive(false);
            MainMenuManager.instance.pnl_MainMenu.SetActive(true);

        }
    }


    /// <summary>
    /// Sets weaponsCheck when the player owns fewer weapons than WeaponData lists, then checks each
    /// weapon for damage, breakage and upgrades still available.
    /// </summary>
    private void CheckStatus()
    {

        int live = DataManager.Instance.PlayerWaponDataList.Count;
        int max = WeaponData.wapons.Count;

        if (live < max)
        {
            weaponsCheck = true;
        }


        foreach (var w in DataManager.Instance.WeaponDataList.Values)
        {
            if (w.maintenance < 100)
            {
                damageCheck = true;
            }

            if (w.maintenance == 0)
            {
                brokenCheck = true;
            }

            // Upgradable means at least one stat is still below its total step count.
            if (w.precisionstep < w.precisiontotstep ||
            w.rangestep < w.rangetotstep ||
            w.timestep < w.timetotstep ||
            w.reliabilitystep < w.reliabilitytotstep ||
            w.zoomstep < w.zoomtotstep)
            {
                upgradeCheck = true;
            }

            // Stops scanning once damage, breakage and upgrade flags have all been found.
            if (damageCheck && brokenCheck && upgradeCheck)
            {
                allCheck = true;
                break;
            }

        }
        allCheck = true;
    }

    /// <summary>
    /// Reads the first six characters as RRGGBB with full alpha; for example, "FF8000" gives (255,
    /// 128, 0, 255). A leading '#' makes byte.Parse throw a FormatException.
    /// </summary>
    Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }
}
