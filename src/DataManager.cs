/*
 * Loads the game configuration and the player's saved data from PlayFab title data and turns the
 * JSON into static lookup tables on the data classes: weapons, scenarios, targets, crates, shop,
 * achievements, localization and more. Start launches the loadData coroutine. It waits for login,
 * asks PlayfabManager for title data with parsedatabase as the callback, then requests player data
 * and waits on the achievement flag. After that it loads asset bundles, account data and
 * inventory. The parsers report progress through the public is...Loaded flags, which loadData and
 * isDataLoaded poll. Player weapons and achievement states go back as JSON strings built by
 * getWeapondataString and getAchievementDataString, the same shapes parsePlayerWeaponData and
 * parseAchievementData read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using PlayFab.Json;


/// <summary>
/// One instance is meant to live for the whole session, and Start marks its GameObject to survive
/// scene loads. Most parsers write static objectList tables on other classes rather than fields
/// here, and they replace those tables on every call.
/// </summary>
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start. loadData and the JSON helpers reach this instance's collections through
    /// it.
    /// </summary>
    public static DataManager Instance;


    /// <summary>
    /// Awake strips the dots and parses what is left as a number for GlobalVar.versionClient:
    /// "0.1.1" becomes "011", which parses to 11. Server versions are reduced the same way before
    /// they are compared with it.
    /// </summary>
    public string clientVersion = "0.1.1";
    public float yardConversione = 1.09361f;


    /// <summary>
    /// Created empty in Start and filled by parseWeaponConfig with Add, so a second pass over the
    /// same weapon ids throws on the duplicate key. WeaponData.wapons holds the same objects but is
    /// rebuilt on each pass.
    /// </summary>
    public Dictionary<string,WeaponData> WeaponDataList;
    /// <summary>
    /// Filled by parseScenarioConfig with Add and never cleared here, unlike
    /// ScenarioData.objectList, which is replaced on every parse.
    /// </summary>
    public Dictionary<string,ScenarioData> ScenarioDataList;
    public PlayerData playerData;
    /// <summary>
    /// Keyed by weapon id. Filled by parsePlayerWeaponData or crateInitialData, and written back
    /// whole by getWeapondataString.
    /// </summary>
    public Dictionary <string,PlayerWeaponData>PlayerWaponDataList;
    public ScenarioData CurrentScenarioData;
    public OpponentData CurrentOpponentData;
    public LevelData currentLevelData;
    public string SelectedLevelId = string.Empty;
    /// <summary>
    /// Set together with isWeaponLoaded and isConfigLoaded, only after every config parser in the
    /// chosen path has returned. loadData blocks until it turns true.
    /// </summary>
    public bool isDatabaseLoaded = false;
    public bool isConfigLoaded = false;
    public bool isWeaponLoaded = false;
    /// <summary>
    /// Second gate in loadData. It is set by parseAchievementData for stored player data or by
    /// crateInitialData for a new player record.
    /// </summary>
    public bool isAchivementLoaded = false;
    public bool isUserInfoLoaded = false;
    public bool isPlayerWeaponLoaded = false;
    public bool isUserInventoryLoaded = false;
    public bool isUseAccountDataLoaded = false;

    public bool isOpponentSelected = false;
    public bool sponsoredEntryFee = false;

    /// <summary>
    /// True only when config, weapons, player weapons, inventory and user info are all loaded.
    /// isDatabaseLoaded, isAchivementLoaded and isUseAccountDataLoaded take no part in it.
    /// </summary>
    public bool isDataLoaded{
        get{
            return isConfigLoaded&& isWeaponLoaded && isPlayerWeaponLoaded && isUserInventoryLoaded && isUserInfoLoaded;
           }
    }

    /// <summary>
    /// Holds the version of the bundle entry named "titleData". It is set by parsedatabase and
    /// onLoadCheckVersion and compared against GlobalVar.contentClientVersion.
    /// </summary>
    private float contentVersion;
    void Awake()
    {
        // Only digits remain once the dots are removed, so the device culture's decimal separator
        // plays no part in this parse. Awake runs before Start, so the value is ready before
        // loadData can reach parsedatabase.
        string tempVersion = clientVersion.Replace(".",string.Empty);
        GlobalVar.versionClient = float.Parse(tempVersion);
    }
    // Use this for initialization
    void Start()
    {
        // Stops any coroutine still running on this component before a new loadData is started
        // below.
        StopAllCoroutines();
        // Every launch turns the debug toggles off and puts their values back to defaults: Z 2,
        // scale 1, the rest 0. Overrides from an earlier session therefore don't carry over.
        PlayerPrefs.SetInt("isdebugWind",0);
        PlayerPrefs.SetInt("isdebugZ", 0);
        PlayerPrefs.SetInt("isdebugScale", 0);
        PlayerPrefs.SetInt("isdebugBreath", 0);
        PlayerPrefs.SetInt("isdebugZoom", 0);
        PlayerPrefs.SetFloat("debugwind",0);
        PlayerPrefs.SetFloat("debugZ",2);
        PlayerPrefs.SetFloat("debugscale",1);
        PlayerPrefs.SetFloat("debugbreath",0);
        PlayerPrefs.SetFloat("debugzoom",0);



        // The instance is published and kept across scene loads before the collections exist.
        // loadData only touches them after login, by which time they have been created.
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
       
        WeaponDataList = new Dictionary<string,WeaponData>();
        ScenarioDataList = new Dictionary<string,ScenarioData>();
        PlayerWaponDataList = new Dictionary<string, PlayerWeaponData>();
        playerData = new PlayerData();   
        // Started last, so the collections that it and the parsers fill already exist.
        StartCoroutine(loadData());
    }

    void Update()
    {

    }

    /// <summary>
    /// Drives startup as a chain of waits. Each loop yields one frame until a flag set by another
    /// step turns true. The database must be parsed before player data: parseAchievementData looks
    /// up states in AchievementData.objectList, and parsePlayerWeaponData relies on
    /// PlayerWeaponData.BaseWeaponId, and both are filled by the config parsers.
    /// </summary>
    IEnumerator loadData()
    {
        while (!PlayfabManager.Instance.isLoggedIn) {
            yield return null;
        }

        Debug.Log ("LOAD DATABASE");
        getDatabase ();
        // If parsedatabase takes one of its error branches, isDatabaseLoaded stays false and the
        // coroutine keeps yielding here.
        while (!isDatabaseLoaded) {
            yield return null;
        }
        // Player data is requested next. The flag waited on below is set by parseAchievementData
        // or crateInitialData, whichever path the data takes.
        getPlayerData();
        while (!isAchivementLoaded) {
            yield return null;
        }
        Debug.Log ("LOAD ASET BUNDLE");

		// Asset bundles are loaded here only when the tutorial state is tut0 or tut3; in every
		// other state this step is skipped. LoadedAsset is reset first so the wait can't pass on a
		// value left from an earlier load.
		if (TutorialManager.state == tutorialState.tut0 || TutorialManager.state == tutorialState.tut3) 
		{
			LoadAssetBundles.LoadedAsset = false;
			LoadAssetBundles.insance.StartLoadAssetBundle ();
			while (!LoadAssetBundles.LoadedAsset) {
				yield return null;
			}
		}

        Debug.Log ("LOAD USER DATA");
        // Account data is requested only when the player record holds a non-empty email.
        if (Instance.playerData.email != string.Empty) {
            getUseAccountData();
        }
       
        // Inventory and stats are requested without waiting for them. The coroutine then ends by
        // copying the locally saved equipped weapon id into both the equipped and current weapon
        // fields of PlayerData.Instance.
        GetUserInventoryAndStats ();
       PlayerData.Instance.ecquippedWeaponId = LocalSave.EcquippedWeaponId;
       PlayerData.Instance.currentWeaponId = LocalSave.EcquippedWeaponId;

    }


    public void getUseAccountData() 
    {
        PlayfabManager.Instance.getUseAccountData();
    }

    public void updatePlayerStats()
    {
        PlayfabManager.Instance.savePlayerStats();
    }



    /// <summary>
    /// Both requests go out only when playerData exists. Nothing here waits for their completion.
    /// </summary>
    public void GetUserInventoryAndStats(){
        
        if(Instance.playerData != null){
            PlayfabManager.Instance.getUserInventory();
            PlayfabManager.Instance.loadPlayerStats();
        }
    }

    /// <summary>
    /// Maps the enum to the code string passed to PlayfabManager: Curr1 sends "01" and Curr2 sends
    /// "02". Any other value sends nothing. With the default amount of 0 the request still goes
    /// out.
    /// </summary>
    public void addCurrency(CurrencyType currency , int ammount = 0)
    {
        if(currency == CurrencyType.Curr1)
        {
            PlayfabManager.Instance.addCurrency("01",ammount);
        }else
        if(currency == CurrencyType.Curr2)
        {
            PlayfabManager.Instance.addCurrency("02",ammount);
        }
    }


    /// <summary>
    /// Uses the same enum-to-code mapping as addCurrency, routed to subtractCurrency.
    /// </summary>
    public void subtractCurrency(CurrencyType currency , int ammount = 0)
    {
        if(currency == CurrencyType.Curr1)
        {
            PlayfabManager.Instance.subtractCurrency("01",ammount);
        }else
        if(currency == CurrencyType.Curr2)
        {
            PlayfabManager.Instance.subtractCurrency("02",ammount);
        }
    }

    /// <summary>
    /// Requests one title data entry by level name. Turning a level's JSON into a level is done
    /// separately by parseLevelData.
    /// </summary>
    public void getLevelData(string levelname)
    {
        PlayfabManager.Instance.ClientGetTitleData(levelname);
    }

    /// <summary>
    /// Builds a LevelData from one level's JSON and starts LevelManager.createLevel as a coroutine
    /// on this component. It reads camelCase keys (waitTime, timeUp, scaleX). The level loop in
    /// parseScenarioConfig reads lowercase keys instead, so the two formats are not
    /// interchangeable.
    /// </summary>
    public void parseLevelData(string leveljson)
    {
        Debug.Log(leveljson);
        LevelData leveldata = new LevelData();
        Dictionary<string,object>dict = PlayFab.SimpleJson.DeserializeObject<Dictionary<string,object>>(leveljson);
        leveldata.levelId = int.Parse(dict["levelId"].ToString());
        JsonArray datalist = dict["targets"] as JsonArray;
        // Every numeric field arrives as text and is parsed with the invariant culture, so "2.5"
        // reads as 2.5 on any device. A missing or non-string field makes the parse throw and
        // abandons the whole level.
        for(int cont = 0 ; cont< (dict["targets"] as JsonArray).Count;cont++)
        {
            TargetData data = new TargetData();
            JsonObject data_array = datalist[cont] as JsonObject;
            data.type = int.Parse(data_array["type"] as string);
            // When targetid is null, the target falls back to the "Target01" base data id.
            if(data_array["targetid"]!= null)
            {
                data.baseDataId = data_array["targetid"] as string;
            }else{
                data.baseDataId = "Target01";
            }
            // Type 1 targets also carry speed, waitTime and the tox/toy/toz coordinates. Type 2
            // targets carry timeUp and timeDown. Any other type reads only the shared position and
            // scale.
            if(data.type == 1)
            {
                data.speed = float.Parse(data_array["speed"] as string, CultureInfo.InvariantCulture);
                data.waitTime = float.Parse(data_array["waitTime"] as string, CultureInfo.InvariantCulture);
                data.tox = float.Parse(data_array["tox"] as string, CultureInfo.InvariantCulture);
                data.toy = float.Parse(data_array["toy"] as string, CultureInfo.InvariantCulture);
                data.toz = float.Parse(data_array["toz"] as string, CultureInfo.InvariantCulture);
            }
            if(data.type == 2)
            {
                data.timeUp = float.Parse(data_array["timeUp"]as string, CultureInfo.InvariantCulture);
                data.timeDown = float.Parse(data_array["timeDown"]as string, CultureInfo.InvariantCulture);
            }
            data.x = float.Parse(data_array["x"] as string, CultureInfo.InvariantCulture);
            data.y = float.Parse(data_array["y"] as string, CultureInfo.InvariantCulture);
            data.z = float.Parse(data_array["z"] as string, CultureInfo.InvariantCulture);
            data.scaleX = float.Parse(data_array["scaleX"]as string, CultureInfo.InvariantCulture);
            data.scaleY = float.Parse(data_array["scaleY"]as string, CultureInfo.InvariantCulture);
            // Depth scale is fixed at 1; only X and Y scale come from the data.
            data.scaleZ = 1;
            // Base data is attached only when parseScenarioConfig has already registered that id;
            // otherwise baseData keeps its default.
            if(TargetBaseData.objectList.ContainsKey(data.baseDataId))
            {
                data.baseData = TargetBaseData.objectList[data.baseDataId];
            }
            leveldata.targetList.Add(data);
        }
        StartCoroutine(LevelManager.Instance.createLevel(leveldata));
    }

    /// <summary>
    /// Writes the given level JSON under levelname through PlayfabManager.SetTitleData.
    /// </summary>
    public void serializeLevelData(string levelname , string leveldata)
    {
        PlayfabManager.Instance.SetTitleData(levelname,leveldata);
    }

    /// <summary>
    /// Requests only the ClientVersion and AssetBundles entries and names onLoadCheckVersion as the
    /// callback by string, so that method's name has to stay in step with this literal.
    /// </summary>
    public void checkContentVerison()
    {
        List<string>listdata = new List<string>();
        listdata.Add("ClientVersion");
        listdata.Add ("AssetBundles");
        PlayfabManager.Instance.loadTitleDatas(listdata,"onLoadCheckVersion");
    }

    /// <summary>
    /// Does nothing unless both keys are present. The server's android client version is reduced to
    /// digits like clientVersion ("0.2.0" becomes 20) and compared with GlobalVar.versionClient. If
    /// the app is at least that version, a popup appears only when the content version is newer
    /// than the stored one or some bundle needs downloading. If the app is older, the version popup
    /// appears instead.
    /// </summary>
    public void onLoadCheckVersion(Dictionary<string,string> dict)
    {
        if (dict.ContainsKey ("ClientVersion")) 
        {
            if (dict.ContainsKey("AssetBundles")) {
                JsonObject clientVersionObject = PlayFab.SimpleJson.DeserializeObject <JsonObject>(dict["ClientVersion"].ToString());
                string tempVersion = clientVersionObject["android"].ToString();
                tempVersion = tempVersion.Replace (".", string.Empty);
                float version = float.Parse (tempVersion);
                parseAssetBundleData (dict);
                // The bundle list must contain an entry named "titleData"; without it this lookup
                // throws.
                contentVersion = LoadAssetBundles.AssetBundleVersion ["titleData"];
                bool newContent = false;
                // A bundle counts as new when its server version exceeds the one saved under
                // "bundleVersion_" plus its name. GetFloat returns 0 for a key never saved, so a
                // never-downloaded bundle with a positive version triggers the popup. The loop
                // stops at the first hit.
                foreach (string str in LoadAssetBundles.AssetBundleVersion.Keys) {
                    float locVer = PlayerPrefs.GetFloat ("bundleVersion_" + str);
                    if (locVer <  LoadAssetBundles.AssetBundleVersion [str]) {
                        Debug.Log ("devo scaricare nuovi assetbundle");
                        newContent = true;
                        break;
                    }
                }
                if (GlobalVar.versionClient >= version) {
                    if (GlobalVar.contentClientVersion < contentVersion || newContent) {
                        // The handler is added with +=, so each call adds another subscription
                        // alongside any added before.
                        PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
                        PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_version", "lbl_message_error_version", "lbl_button_error_version", true);

                        Debug.LogError ("ADMIN ERROR - download new content version");
                    }
                } else { 
                    PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnVersionErrorActionClick;
                    PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_version", "lbl_message_error_version", "lbl_button_error_version", true);
                    Debug.LogError ("ADMIN ERROR - download new client version");

                }
            }
		}
    }

    /// <summary>
    /// Passes an empty key list and names parsedatabase as the callback by string. parsedatabase
    /// then reads many separate keys from the dictionary it receives.
    /// </summary>
    public void getDatabase()
    {
        List<string>listdata = new List<string>();
        PlayfabManager.Instance.loadTitleDatas(listdata,"parsedatabase");
	}


    /// <summary>
    /// TutorialConfig is optional and is applied first. ClientVersion is required: without it the
    /// service error popup is shown and nothing else is parsed. When the server's version is higher
    /// than the app's, the version popup is shown and no table is loaded, so loadData stays at its
    /// database wait.
    /// </summary>
    public void parsedatabase(Dictionary<string,string> dict)
    {
        if (dict.ContainsKey("TutorialConfig"))
        {
            JsonObject tutConfigObject = PlayFab.SimpleJson.DeserializeObject<JsonObject>(dict["TutorialConfig"].ToString());
            int tutKey = int.Parse(tutConfigObject["android"].ToString());
            TutorialManager.setTutorialFromConfig(tutKey);
        }
        if (dict.ContainsKey("ClientVersion")) {
            JsonObject clientVersionObject = PlayFab.SimpleJson.DeserializeObject <JsonObject>(dict["ClientVersion"].ToString());
            string tempVersion = clientVersionObject["android"].ToString();
            tempVersion = tempVersion.Replace (".", string.Empty);
            float version = float.Parse (tempVersion);
            // AssetBundles must be present alongside ClientVersion; parseAssetBundleData indexes
            // it directly and throws if it is absent.
            parseAssetBundleData(dict);
            contentVersion = LoadAssetBundles.AssetBundleVersion ["titleData"];
            if (GlobalVar.versionClient >= version) {
                // Tournament and free-coin data are read only on this path, not by
                // OnDownloadDbFile or OnRecivedDB. contentClientVersion is stored before the
                // config tables are built. The three flags are set only after the last parser
                // returns, so an exception in any parser leaves them false.
                parseTournamentData(dict);
                parsefreecoin(dict);
                GlobalVar.contentClientVersion = contentVersion;
               parseCrateConfig(dict);
                parsePlayerLevel(dict);
                parseShopAdsConfig(dict);
                parseWeaponConfig(dict);
                parseScenarioConfig(dict);
                parseAcheivementData(dict);
                parseLocalization(dict);
                isWeaponLoaded = true;
                isConfigLoaded = true;

                isDatabaseLoaded = true;
            } else {
                PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnVersionErrorActionClick;
                PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_version", "lbl_message_error_version", "lbl_button_error_version");
                Debug.LogError ("ADMIN ERROR - download new client version");
            }
        } else {
            PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
            PopUpErrorHandler.ShowErrorMessage ("lbl_title_error_service", "lbl_message_error_service", "lbl_button_error_service");
            AnaliticsManager.SendDesignEvent ("ERROR:ServiceError");
            Debug.LogError ("ADMIN ERROR - titledata 'clientVersion' is missing");
        }
    }

    /// <summary>
    /// Alternative entry that receives the whole database as one JSON document. Each top-level
    /// value is turned into text with ToString so the same string-keyed parsers can read it. Unlike
    /// parsedatabase, this path runs no version check, skips tournament and free-coin data, and
    /// leaves contentClientVersion unchanged.
    /// </summary>
    public  void OnDownloadDbFile(bool isSuccess, string file)
    {
        if (isSuccess)
        {
            JsonObject DB = PlayFab.SimpleJson.DeserializeObject<JsonObject>(file);

            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (string key in DB.Keys)
            {
                dict.Add(key, DB[key].ToString());
            }

            Debug.Log(dict.Count);
            parseCrateConfig(dict);
            parsePlayerLevel(dict);
            parseShopAdsConfig(dict);
            parseWeaponConfig(dict);
            parseScenarioConfig(dict);
            parseAcheivementData(dict);
            parseLocalization(dict);
            isWeaponLoaded = true;
            isConfigLoaded = true;

            isDatabaseLoaded = true;
        }
        else
        {
            PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
            PopUpErrorHandler.ShowErrorMessage("lbl_title_error_service", "lbl_message_error_service", "lbl_button_error_service");
            AnaliticsManager.SendDesignEvent("ERROR:ServiceError");
        }
    }




    /// <summary>
    /// Parses the same way as OnDownloadDbFile, but an empty string, instead of a failure flag,
    /// selects the service error popup.
    /// </summary>
    public void OnRecivedDB(string file)
    {
        #region 
        if (file != string.Empty)
        {
            JsonObject DB = PlayFab.SimpleJson.DeserializeObject<JsonObject>(file);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (string key in DB.Keys)
            {
                dict.Add(key, DB[key].ToString());
            }
            Debug.Log(dict.Count);

            parseCrateConfig(dict);
            parsePlayerLevel(dict);
            parseShopAdsConfig(dict);
            parseWeaponConfig(dict);
            parseScenarioConfig(dict);
            parseAcheivementData(dict);
            parseLocalization(dict);
            isWeaponLoaded = true;
            isConfigLoaded = true;
            isDatabaseLoaded = true;

        }
        else
        {

            PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
            PopUpErrorHandler.ShowErrorMessage("lbl_title_error_service", "lbl_message_error_service", "lbl_button_error_service");
            AnaliticsManager.SendDesignEvent("ERROR:ServiceError");
        }
        #endregion
    }

    /// <summary>
    /// Rebuilds AchievementData.objectList, so each achievement starts at its default state until
    /// parseAchievementData applies the player's saved states. Ids are added with Add, so a
    /// duplicate id throws. The quantity and reward fields must be numeric text.
    /// </summary>
    public void parseAcheivementData(Dictionary<string,string> dict)
    {
        Debug.Log("Achivement");
        JsonArray achievementArray = PlayFab.SimpleJson.DeserializeObject<JsonArray >(dict["Achievements"]);
        AchievementData.objectList = new Dictionary<string, AchievementData>();
        for(int cont = 0 ; cont < achievementArray.Count;cont++)
        {
            AchievementData data = new AchievementData();
            JsonObject achievement_array = achievementArray[cont] as JsonObject;
            data.id = achievement_array["id"] as string;
            data.name = achievement_array["name"] as string;
            data.icon = achievement_array["icon"] as string;
            data.desclocked = achievement_array["desclocked"] as string;
            data.descunlocked = achievement_array["descunlocked"] as string;
            data.category = achievement_array["category"] as string;
            data.quantity = int.Parse(achievement_array["quantity"] as string);
            data.rewardcoins = int.Parse(achievement_array["rewardcoins"] as string);
            data.rewardbucks = int.Parse(achievement_array["rewardbucks"] as string);
            data.playstore = achievement_array["playstore"] as string;
            data.appstore = achievement_array["appstore"] as string;
            data.params1 = achievement_array["params1"] as string;
            data.weaponcat = achievement_array["weaponcat"] as string;
            AchievementData.objectList.Add(data.id, data);
        }
    }

    /// <summary>
    /// Replaces LoadAssetBundles.AssetBundleVersion with one entry per bundle name, using the
    /// android version parsed with the invariant culture ("1.5" gives 1.5). A repeated name throws
    /// on Add.
    /// </summary>
    public void parseAssetBundleData(Dictionary<string,string> dict)
    {
        JsonArray bundleArray = PlayFab.SimpleJson.DeserializeObject<JsonArray >(dict["AssetBundles"]);
        LoadAssetBundles.AssetBundleVersion = new Dictionary <string, float>();
        for(int cont = 0 ; cont < bundleArray.Count;cont++)
        {
            JsonObject bundle_array = bundleArray[cont] as JsonObject;
            string name = bundle_array["name"] as string;
            float version = float.Parse(bundle_array["android"] as string, CultureInfo.InvariantCulture);
            LoadAssetBundles.AssetBundleVersion.Add(name,version);

        }
    }


    /// <summary>
    /// Rebuilds CrateData.objectList; a repeated id replaces the earlier crate. Fields read with a
    /// (string) cast throw if the JSON value isn't a string, while fields read with as become null
    /// instead.
    /// </summary>
    public void parseCrateConfig(Dictionary <string,string> dict)
    {
        JsonArray crateArray = PlayFab.SimpleJson.DeserializeObject<JsonArray >(dict["Crate"]);
        CrateData.objectList = new  Dictionary<string,CrateData >();
        for(int cont = 0 ; cont< crateArray.Count;cont++)
        {
            CrateData crate = new CrateData();
            JsonObject crate_array = crateArray[cont] as JsonObject;
            crate.id = (string)crate_array["id"];
            crate.name = (string)crate_array["name"];
            crate.icon = (string)crate_array["icon"];
            crate.coins = int.Parse(crate_array["coins"] as string);
            crate.bucks = int.Parse(crate_array["bucks"] as string);
            crate.chanceweapon = int.Parse(crate_array["chanceweapon"] as string);
            crate.minchanceweapon = int.Parse(crate_array["minchanceweapon"] as string);
            crate.chanceupgrade = int.Parse(crate_array["chanceupgrade"] as string);
            crate.chancerecharge = int.Parse(crate_array["chancerecharge"] as string);
            crate.chancefullrecharge = int.Parse(crate_array["chancefullrecharge"] as string);
            crate.showInMenu = (string) crate_array["showinmenu"];
            crate.raritychance = (string) crate_array["raritychance"];
            crate.specialtext = (string) crate_array["specialtext"];
            crate.specialcolor = (string) crate_array["specialcolor"];
            // raritychance holds pairs, split first on '-' and then on ';'. The first half of each
            // pair goes to rarityChangeListPublic and the second to rarityChangeListShadow. For
            // "a;b-c;d" the public list gets a and c, the shadow list b and d. A pair without ';'
            // throws on index 1.
            string[] splitted = crate.raritychance.Split(new char[]{'-'});
            for(int i = 0 ; i < splitted.Length;i++)
            {
                string [] splitted2 = splitted [i].Split (new char[] {';'});
                crate.rarityChangeListShadow.Add(splitted2 [1]);
                crate.rarityChangeListPublic.Add(splitted2 [0]);
            }
           CrateData.objectList[crate.id] = crate;

        }
    }
    /// <summary>
    /// Keys each row by its level number. LevelMax ends up as the level of the last row read, so
    /// rows listed 1 to 50 in ascending order give 50. Rows in another order give whatever level
    /// comes last.
    /// </summary>
    public void parsePlayerLevel(Dictionary<string,string> dict)
    {
        JsonArray levelArray = PlayFab.SimpleJson.DeserializeObject<JsonArray >(dict["PlayerLevel"]);
        PlayerLevelData.objectList = new Dictionary<int,PlayerLevelData>();
        for(int cont = 0 ; cont < levelArray.Count;cont++)
        {
            PlayerLevelData data = new PlayerLevelData();
            JsonObject level_array = levelArray[cont] as JsonObject;
            data.Level = int.Parse(level_array["level"] as string);
            data.XP_Required = int.Parse(level_array["xp"]as string);
            data.Reward_Bucks = int.Parse(level_array ["bucks"] as string);
            data.Reward_Coins = int.Parse(level_array["coins"] as string);
            PlayerLevelData.objectList[data.Level] = data;
            PlayerLevelData.LevelMax = data.Level;
        }
    }

    /// <summary>
    /// Each row replaces FreeCoins.freeCoin, so only the last row's quantity and time remain. An
    /// empty array leaves the previous value in place.
    /// </summary>
    public void parsefreecoin(Dictionary<string,string> dict)
    {
        JsonArray freecoinsArray = PlayFab.SimpleJson.DeserializeObject<JsonArray>(dict["FreeCoins"]);
        for (int cont = 0; cont < freecoinsArray.Count; cont++)
        {
            FreeCoins.freeCoin = new FreeCoins();

            JsonObject freecoin_array = freecoinsArray[cont] as JsonObject;
            FreeCoins.freeCoin.quantity = int.Parse(freecoin_array["quantity"] as string);
            FreeCoins.freeCoin.time = int.Parse(freecoin_array["time"] as string);

        }

    }
    /// <summary>
    /// Builds four tables from the CreditShop, Ads, DailyBonus and DailyBonus_extra keys. Each
    /// table is replaced, and a repeated id keeps the later row.
    /// </summary>
    public void parseShopAdsConfig(Dictionary<string,string> dict )
    {
        CreditShopData.objectList = new Dictionary<string, CreditShopData>();
        JsonArray shopArray = PlayFab.SimpleJson.DeserializeObject <JsonArray >(dict["CreditShop"]);
        for(int cont = 0 ; cont < shopArray.Count;cont++)
        {
            CreditShopData data = new CreditShopData();
            JsonObject shop_array = shopArray[cont] as JsonObject;
            data.id = shop_array["id"] as string;
            data.icon = shop_array["icon"] as string;
            data.quantity = int.Parse(shop_array["quantity"] as string);
            data.currency_type = shop_array["currency_type"] as string;
            data.store_apple = shop_array["storeapple"] as string;
            data.store_google = shop_array["storegoogle"] as string;
            // An empty pricevalue means a price of 0.
            if(shop_array["pricevalue"] as string != string.Empty)
            {
                data.price_value = int.Parse(shop_array["pricevalue"] as string);
            }else{
                data.price_value = 0;
            }
            // Any showdiscount other than the text "0" turns the discount flag on, including a
            // null value.
            if (shop_array["showdiscount"]as string != "0")
            {
                data.discount_discount = true;
            }
            else{
                data.discount_discount = false;
            }
            CreditShopData.objectList[data.id] = data;
        }

        AdsData.objectList = new Dictionary<string, AdsData>();
        JsonArray adsArray = PlayFab.SimpleJson.DeserializeObject <JsonArray >(dict["Ads"]);

        for(int cont = 0 ; cont < adsArray.Count;cont++)
        {
            JsonObject ads_array = adsArray[cont] as JsonObject;
            AdsData data = new AdsData();
            data.id = ads_array["id"] as string;
            data.frequency = int.Parse(ads_array["frequency"] as string);
            data.reward = int.Parse(ads_array ["reward"] as string);
            // sequence is optional; without it the field keeps its default.
            if(ads_array.ContainsKey("sequence"))
            {
                data.sequence = int.Parse (ads_array ["sequence"] as string);
            }
            AdsData.objectList[data.id] = data;
        }

        // One timer per ad id is registered after the ad table is complete, so
        // TimerManager.instance has to exist before this parser runs.
        foreach (AdsData d in AdsData.objectList.Values) {
            TimerManager.instance.AddTimer (d.id, 1);
        }
            

        DailyBonusData.objectList = new Dictionary<string,DailyBonusData>();
        JsonArray dailyArray = PlayFab.SimpleJson.DeserializeObject <JsonArray >(dict["DailyBonus"]);
        for(int cont = 0 ; cont < dailyArray.Count;cont++)
        {
            JsonObject daily_array = dailyArray[cont] as JsonObject;
            DailyBonusData data = new DailyBonusData();
            data.id = daily_array["id"] as string;
            data.menuicon = daily_array["menuicon"] as string;
            data.type = daily_array["type"] as string;
            data.quantity = int.Parse(daily_array["quantity"] as string);
            data.crateid = daily_array["crateid"]as string;
            DailyBonusData.objectList[data.id] = data;
        }

        DailyExtraData.objectList = new Dictionary<string, DailyExtraData>();
        JsonArray dailyExtraArray = PlayFab.SimpleJson.DeserializeObject<JsonArray>(dict["DailyBonus_extra"]);
        for (int cont = 0; cont < dailyExtraArray.Count; cont++)
        {
            JsonObject array = dailyExtraArray[cont] as JsonObject;
            DailyExtraData data = new DailyExtraData();
            data.numerospin = int.Parse(array["numerospin"] as string);
            data.Bonus01_ID = array["bonus01_id"] as string;
            data.Bonus02_ID = array["bonus02_id"] as string;
            data.Bonus03_ID = array["bonus03_id"] as string;
            data.Bonus04_ID = array["bonus04_id"] as string;
            data.Bonus05_ID = array["bonus05_id"] as string;
            data.Bonus06_ID = array["bonus06_id"] as string;
            data.Bonus07_ID = array["bonus07_id"] as string;
            data.Bonus08_ID = array["bonus08_id"] as string;

            // Rows are keyed by the spin count as text, so numerospin 3 is stored under "3"; a
            // repeated count keeps the later row.
            DailyExtraData.objectList[data.numerospin.ToString()] = data;
       }
    }

    /// <summary>
    /// Loads, in this order, shoot texts, target base data, scenarios, the level layout of each
    /// scenario and replay limits. Target base data has to come before the levels, which attach it
    /// to each target by id.
    /// </summary>
    public void parseScenarioConfig(Dictionary<string,string>dict)
    {
        JsonArray ShootArray = PlayFab.SimpleJson.DeserializeObject <JsonArray >(dict["ShootText"]);
        ShootText.objectList = new Dictionary<string, ShootText>();
        for(int cont = 0 ; cont< ShootArray.Count ; cont++)
        {
            ShootText data = new ShootText();
            JsonObject shoot_array = ShootArray[cont] as JsonObject;
            data.id = shoot_array["id"]as string;
            data.text = shoot_array["text"]as string;
            data.color = shoot_array["color"]as string;
            if(shoot_array.ContainsKey("audiofx"))
            {
                data.audiofx = shoot_array["audiofx"] as string;
            }
            ShootText.objectList[data.id] = data;
        }
        JsonArray TargetArray = PlayFab.SimpleJson.DeserializeObject<JsonArray >(dict["Target"]);
        TargetBaseData.objectList = new Dictionary<string, TargetBaseData>();
        for(int cont = 0 ; cont< TargetArray.Count ; cont++)
        {
            TargetBaseData data = new TargetBaseData();
            JsonObject target_array = TargetArray[cont] as JsonObject;
            data.id = target_array["id"] as string;
            data.prefab = target_array["prefab"] as string;
            data.windmin = int.Parse (target_array["windmin"] as string);
            data.windmax = int.Parse(target_array["windmax"]as string);
            data.decimalpoints = int.Parse(target_array["decimalpoints"] as string);
            if(target_array.ContainsKey("hitsfx"))
            {
                data.hitSfx = target_array["hitsfx"] as string;
            }
            // Each target has ten scoring zones, read from zone1color to zone10color and
            // zone1point to zone10point. A point given as the text "null" scores 0, while a
            // missing key or non-numeric point throws.
            data.zoneColor = new string[10];
            for(int i=0;i < 10;i++)
            {
                data.zoneColor[i] =target_array["zone"+(i+1)+"color"] as string;
            }
            data.zonePoint = new int[10];
            for(int i=0;i < 10;i++)
            {
                if(target_array["zone"+(i+1)+"point"] as string != "null")
                {
                    data.zonePoint[i] =int.Parse( target_array["zone"+(i+1)+"point"] as string);
                }else{
                    data.zonePoint[i] = 0;
                }
            }
            data.combo = new float[5];
            for(int i=0 ;i < 5;i++)
            {
                data.combo[i] =float.Parse(target_array["combo"+(i+1)] as string, CultureInfo.InvariantCulture);
            }
            // Six distance ranges arrive as "min;max" text: "1.5;3" gives Range(1.5, 3), and the
            // text "null" gives Range(0, 0).
            data.rangepoint = new Range[6];
            for(int i = 0 ;i < 6;i++)
            {
                string range_array = target_array["rangepoint"+(i+1)] as string;
                if(range_array != "null")
                {
                    data.rangepoint[i] = new Range(float.Parse(range_array.Split(new char [] {';'})[0], CultureInfo.InvariantCulture),float.Parse(range_array.Split(new char [] {';'})[1], CultureInfo.InvariantCulture));

                }else{
                    data.rangepoint[i] = new Range(0f,0f);
                }
            }
            data.rangeText = new string[6];
            for(int i = 0 ;i < 6;i++)
            {
                data.rangeText[i] = target_array["rangetext"+(i+1)] as string;


            }
            TargetBaseData.objectList[data.id] = data;
        }  
        JsonArray ScenarioArray = PlayFab.SimpleJson.DeserializeObject  <JsonArray>(dict["Scenario"]);
        ScenarioData.objectList = new Dictionary<string, ScenarioData>();
        for (int cont = 0; cont < ScenarioArray.Count; cont++)
        {
            ScenarioData data = new ScenarioData();
            JsonObject scenario_array = ScenarioArray[cont] as JsonObject;
            data.id = scenario_array["id"] as string;
            data.Bundle_ID = scenario_array["bundle_id"] as string;
            data.name = scenario_array["name"] as string;
            data.scena = scenario_array["scena"] as string;
            data.bet = int.Parse(scenario_array["bet"] as string);
            data.prize = int.Parse(scenario_array["prize"] as string);
            data.targetstype = scenario_array["targetstype"] as string;
            data.targetsdistance = scenario_array["targetsdistance"] as string;
            data.targetset = scenario_array["targetset"] as string;
            data.points = scenario_array["points"] as string;
            data.level = int.Parse(scenario_array["level"] as string);
            data.training = int.Parse(scenario_array["training"] as string);
            data.icon = scenario_array["scenarioicon"]as string;
            // Scenario categories are matched in lowercase, and any other value leaves weaponCat
            // at its default. parseWeaponConfig matches weapon categories capitalised instead.
            switch(scenario_array["weaponscat"]as string)
            {
                case "tele":
                    data.weaponCat = CategoryMode.tele;
                    break;
                case "acog":
                    data.weaponCat = CategoryMode.acog;
                    break;
                case "iron":
                    data.weaponCat = CategoryMode.iron;
                    break;
            }
            // Empty XP fields are skipped, so they keep their defaults rather than being parsed.
            if(scenario_array ["win_xp"] as string != string.Empty)
            {
                data.win_xp = int.Parse (scenario_array ["win_xp"] as string);
            }
            if(scenario_array ["lose_xp"] as string != string.Empty)
            {
                data.lose_xp = int.Parse (scenario_array ["lose_xp"] as string);
            }
            if(scenario_array ["pareggio_xp"] as string != string.Empty)
            {
                data.pareggio_xp = int.Parse (scenario_array ["pareggio_xp"] as string);
            }

            // Every scenario gets type 0, posta equal to bet, and a single level id of 0.
            data.type = 0;
            data.posta = data.bet;
            data.levelIds = new int[1];
            data.levelIds[0] = 0;
            // ScenarioDataList uses Add and isn't reset here, so a scenario id already present
            // throws. ScenarioData.objectList was just replaced and is assigned by index.
            ScenarioDataList.Add(data.id,data);
            ScenarioData.objectList[data.id]=data;
        }



        // Each scenario's targetset names another key in the same dictionary, and that key holds
        // its level JSON. Scenarios sharing a targetset rebuild the same entry, and the last one
        // is kept.
        LevelData.objectList = new Dictionary<string,LevelData>();
        foreach (ScenarioData scenario in ScenarioData.objectList.Values)
        {
            LevelData leveldata = new LevelData();
            JsonObject LevelObj = PlayFab.SimpleJson.DeserializeObject<JsonObject>(dict[scenario.targetset]);
            JsonArray datalist = LevelObj["targets"] as JsonArray;
            for(int cont = 0 ; cont< datalist.Count; cont++)
            {
                TargetData data = new TargetData();

                JsonObject data_array = datalist[cont] as JsonObject;

                if (data_array["type"].ToString() != null )
                {
                    data.type = int.Parse(data_array["type"].ToString());
                }
                // Without a targetid this path stores an empty base id, where parseLevelData uses
                // "Target01".
                if(data_array["targetid"]!= null)
                {
                    data.baseDataId = data_array ["targetid"] as string;
                }else{
                    data.baseDataId = string.Empty;
                }
                if(data.type == 1)
                {
                    data.speed = float.Parse(data_array["speed"] as string, CultureInfo.InvariantCulture);
                    data.waitTime = float.Parse(data_array["waitTime"] as string, CultureInfo.InvariantCulture);
                    data.tox = float.Parse(data_array["tox"] as string, CultureInfo.InvariantCulture);
                    data.toy = float.Parse(data_array["toy"] as string, CultureInfo.InvariantCulture);
                    data.toz = float.Parse(data_array["toz"] as string, CultureInfo.InvariantCulture);
                }
                if(data.type == 2)
                {
                    // Level keys on this path are lowercase (timeup, timedown, scalex, scaley),
                    // unlike parseLevelData.
                    data.timeUp = float.Parse(data_array["timeup"]as string, CultureInfo.InvariantCulture);
                    data.timeDown = float.Parse(data_array["timedown"]as string, CultureInfo.InvariantCulture);
                }
                data.x = float.Parse(data_array["x"] as string, CultureInfo.InvariantCulture);
                data.y = float.Parse(data_array["y"] as string, CultureInfo.InvariantCulture);
                data.z = float.Parse(data_array["z"] as string, CultureInfo.InvariantCulture);
                data.scaleX = float.Parse(data_array["scalex"]as string, CultureInfo.InvariantCulture);
                data.scaleY = float.Parse(data_array["scaley"]as string, CultureInfo.InvariantCulture);
                data.scaleZ = 1;
                if(TargetBaseData.objectList.ContainsKey(data.baseDataId))
                {
                    data.baseData = TargetBaseData.objectList[data.baseDataId];
                }
                leveldata.targetList.Add(data); 
            }
            LevelData.objectList[scenario.targetset] = leveldata;

        }

        // Replay limits are keyed by scenario id; a repeated id keeps the later row.
        JsonArray ReplayArray = PlayFab.SimpleJson.DeserializeObject  <JsonArray>(dict["NewReplayConfig"]);
        ReplayData.objectList = new Dictionary<string,ReplayData>();
        for(int cont = 0 ; cont< ReplayArray.Count; cont++)
        {
            ReplayData data = new ReplayData();
            JsonObject replay_array = ReplayArray[cont] as JsonObject;
            data.idscenario = replay_array["idscenario"] as string;
            data.minrange = int.Parse(replay_array["minrange"] as string);
            data.maxrange = int.Parse(replay_array["maxrange"] as string);
            data.minscore = int.Parse(replay_array["minscore"] as string);
            ReplayData.objectList[data.idscenario] = data;
        }
    }

    /// <summary>
    /// Builds the attribute tables (sight, precision, range, zoom, reliability, maintenance, rarity
    /// and trajectory) before the weapons, because each weapon links its trajectory and speed
    /// arrays by id. It ends by reading the global min/max limits into MaxWeaponValue.
    /// </summary>
    public void parseWeaponConfig(Dictionary<string,string> dict)
    {
        Debug.Log ("WEAPON ");
        SightData.objectList = new Dictionary<string,SightData>();
        JsonArray SightArray = PlayFab.SimpleJson.DeserializeObject <JsonArray>(dict["Sight"]);
        for (int cont = 0; cont < SightArray.Count; cont++)
        {
            SightData data = new SightData();
            JsonObject data_array = SightArray[cont] as JsonObject;
            data.id = data_array["id"] as string;
            data.icon = data_array["icon"] as string;
            data.center_x = float.Parse(data_array["center_x"]as string, CultureInfo.InvariantCulture);
            data.center_y = float.Parse(data_array["center_y"]as string, CultureInfo.InvariantCulture);
            data.zoom = float.Parse(data_array["zoom"]as string, CultureInfo.InvariantCulture);
            data.scopeicon = data_array["scopeicon"]as string;
			// The muzzle fields form one optional group keyed on muzleicon: when it is present,
			// muzleposx, muzleposy and muzletime must be present too.
			if(data_array.ContainsKey("muzleicon"))
			{
				data.muzleicon = data_array["muzleicon"]as string;
				data.muzleposx = float.Parse(data_array["muzleposx"]as string, CultureInfo.InvariantCulture);
				data.muzleposy = float.Parse(data_array["muzleposy"]as string, CultureInfo.InvariantCulture);
				data.muzletime = float.Parse(data_array["muzletime"]as string, CultureInfo.InvariantCulture);
			}
		
			if (data_array.ContainsKey ("zoommasksize")) 
			{
				data.zoomMaskSize = int.Parse (data_array["zoommasksize"].ToString ());
			}

            SightData.objectList[data.id] = data;
        }


        WeaponPrecisionData.objectList = new Dictionary<string,WeaponPrecisionData>();
        JsonArray PrecisionArray = PlayFab.SimpleJson.DeserializeObject <JsonArray>(dict["WeaponPrecision"]);
        for(int cont = 0 ; cont < PrecisionArray.Count ;cont++)
        {
            WeaponPrecisionData data = new WeaponPrecisionData();
            JsonObject data_array = PrecisionArray[cont] as JsonObject;
            data.id =data_array["id"] as string;
            data.percentage = float.Parse(data_array["percentage"] as string, CultureInfo.InvariantCulture);
            // Optional groups: a non-null rotationspeed brings speedclamp, inerziatouch and
            // inerziarelease. ampnoisemin brings the other noise values, with noisemovetime stored
            // in timenoise. noisemovespeed is read on its own.
            if(data_array["rotationspeed"] != null)
            {
                data.rotationspeed = float.Parse(data_array["rotationspeed"] as string, CultureInfo.InvariantCulture);
                data.speedClamp = float.Parse(data_array["speedclamp"] as string, CultureInfo.InvariantCulture);
                data.inerziaTouch = float.Parse(data_array["inerziatouch"] as string, CultureInfo.InvariantCulture);
                data.inerziaRelease = float.Parse(data_array["inerziarelease"] as string, CultureInfo.InvariantCulture);

            }
            if(data_array.ContainsKey("ampnoisemin"))
            {
                data.ampnoisemin = float.Parse(data_array["ampnoisemin"] as string, CultureInfo.InvariantCulture);
                data.ampnoisemax = float.Parse(data_array["ampnoisemax"] as string, CultureInfo.InvariantCulture);
                data.timenoise= float.Parse(data_array["noisemovetime"] as string, CultureInfo.InvariantCulture);
                data.waitnoisemin = float.Parse(data_array["waitnoisemin"] as string, CultureInfo.InvariantCulture);
                data.waitnoisema = float.Parse(data_array["waitnoisemax"] as string, CultureInfo.InvariantCulture);

            }
            if(data_array.ContainsKey("noisemovespeed"))
            {
                data.speednoise = float.Parse(data_array["noisemovespeed"] as string, CultureInfo.InvariantCulture);

            }
            WeaponPrecisionData.objectList[data.id] = data;


        }

        WeaponRangeData.objectList = new Dictionary<string, WeaponRangeData>();
        JsonArray RangeArray = PlayFab.SimpleJson.DeserializeObject <JsonArray>(dict["WeaponRange"]);
        for(int cont = 0 ; cont < RangeArray.Count ; cont ++)
        {
            WeaponRangeData data = new WeaponRangeData();
            JsonObject data_array = RangeArray[cont] as JsonObject;
            data.id =data_array["id"] as string;
            data.range = float.Parse(data_array["range"] as string, CultureInfo.InvariantCulture);

            if(data_array["speedup"] != null)
            {
                data.speedup = float.Parse(data_array["speedup"] as string, CultureInfo.InvariantCulture);
                data.trajectoryup = float.Parse(data_array["trajectoryshift"] as string, CultureInfo.InvariantCulture);
            }
            WeaponRangeData.objectList[data.id] = data;
        }

        WeaponZoomData.objectList = new Dictionary<string, WeaponZoomData>();
        JsonArray ZoomArray = PlayFab.SimpleJson.DeserializeObject <JsonArray>(dict["WeaponZoom"]);
        for(int cont = 0 ; cont < ZoomArray.Count ; cont ++)
        {
            WeaponZoomData data = new WeaponZoomData();
            JsonObject data_array = ZoomArray[cont] as JsonObject;
            data.id =data_array["id"] as string;
            data.percentage = data_array["percentage"] as string;
            // Zoom values may use a comma as the decimal separator. It is swapped for a dot before
            // the invariant parse, so "2,5" and "2.5" both give 2.5.
            data.value = float.Parse((data_array["realvalue"]as string).Replace(',','.'), CultureInfo.InvariantCulture);
            WeaponZoomData.objectList[data.id] = data;
        }

        WeaponReliabilityData.objectList = new Dictionary<string, WeaponReliabilityData>();
        JsonArray ReliabilityArray = PlayFab.SimpleJson.DeserializeObject <JsonArray>(dict["WeaponReliability"]);
        for(int cont = 0 ; cont < ReliabilityArray.Count ; cont ++)
        {
            WeaponReliabilityData data = new WeaponReliabilityData();
            JsonObject data_array = ReliabilityArray[cont] as JsonObject;
            data.id =data_array["id"] as string;
            data.percentage = float.Parse(data_array["percentage"] as string, CultureInfo.InvariantCulture);
            data.value = int.Parse(data_array["realvalue"]as string);
            WeaponReliabilityData.objectList[data.id] = data;
        }

        MaintenanceLevelsData.objectList = new Dictionary<string, MaintenanceLevelsData>();
        JsonArray maintenanceArray = PlayFab.SimpleJson.DeserializeObject<JsonArray>(dict["MaintenanceLevels"]);
        for (int cont = 0; cont < maintenanceArray.Count; cont++)
        {
            MaintenanceLevelsData data = new MaintenanceLevelsData();
            JsonObject data_array = maintenanceArray[cont] as JsonObject;
            data.id = data_array["id"] as string;
            data.value = int.Parse(data_array["value"]as string);
            data.color = data_array["color"]as string;
            MaintenanceLevelsData.objectList[data.id] = data;
        }
        RarityData.objectList = new Dictionary<string, RarityData>();
        JsonArray RarityArray = PlayFab.SimpleJson.DeserializeObject <JsonArray>(dict["Rarity"]);
        for (int cont =0 ; cont < RarityArray.Count;cont ++)
        {
            RarityData data = new RarityData();
            JsonObject data_array = RarityArray[cont] as JsonObject;
            data.id =data_array["id"] as string;
            data.name = data_array["name"] as string;
            data.color = data_array["color"] as string;
            RarityData.objectList[data.id] = data;
        }
        // Each trajectory row becomes a float array stored under the row's id; weapons refer to
        // these arrays by that id.
        TrajectorySpeedData.objectList = new Dictionary<string, float[]>();
        JsonArray TrajectorySpeedArray = PlayFab.SimpleJson.DeserializeObject <JsonArray>(dict["WeaponTrajectory"]);

        for(int cont= 0 ; cont< TrajectorySpeedArray.Count;cont++)
        {
            JsonObject data_array = TrajectorySpeedArray[cont] as JsonObject;
          string key = (TrajectorySpeedArray[cont] as JsonObject)["id"] as string;


            // The first pass sizes the array by counting values that are neither empty nor "#",
            // the id value included. Every value must be a string, or the foreach cast throws.
            int valueCont = 0;

            foreach (string s in data_array.Values) {
                if (s != string.Empty && s != "#") {
                    valueCont++;
                } 
            }
            float[] floatArray = new float[valueCont];
			int value2cont = 0;
			// The second pass walks the values in enumeration order and stops at the first empty
			// one. The value seen at counter 0 is skipped, and each later value goes to the slot
			// one below its position, so the second value lands at index 0. Text that TryParse
			// can't read is stored as 0, the value TryParse yields on failure.
			foreach (string s in data_array.Values) {
                if (s == string.Empty) {
                    break;
                } else {
					if(value2cont>=1)
					{
					float value = -1000;
					float.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
						floatArray [value2cont - 1] = value;
					}
					value2cont++;
                }
            }
            TrajectorySpeedData.objectList [key] = floatArray;

        }


        // Rebuilds WeaponData.wapons; each weapon is also added to WeaponDataList with Add.
        WeaponData.wapons = new Dictionary<string,WeaponData>();
        JsonArray WeaponsArray = PlayFab.SimpleJson.DeserializeObject <JsonArray>(dict["Weapons"]);
        for(int cont=0 ;cont < WeaponsArray.Count;cont++)
        {
            WeaponData data = new WeaponData();
            JsonObject data_array = WeaponsArray[cont] as JsonObject;
            data.id = data_array["id"] as string;
            data.name = data_array["name"] as string;
            data.level = int.Parse (data_array ["level"] as string);
            data.rarity = data_array["rarity"] as string;
            string category = data_array["category"] as string;

            // Weapon categories match only in this capitalisation; any other text leaves category
            // at its default.
            switch(category)
            {
            case  "Iron":
                data.category = CategoryMode.iron;
                break;
            case "Acog":
                data.category = CategoryMode.acog;
                break;
            case "Tele":
                data.category = CategoryMode.tele;
                break;
            }
            data.precisionmin = data_array["precisionmin"] as string;
            data.precisionmax= data_array["precisionmax"] as string;
            data.precisionchance = float.Parse(data_array["precisionchance"] as string, CultureInfo.InvariantCulture);
            data.precisionstep = int.Parse (data_array["precisionstep"] as string );
            data.precisiontotstep = int.Parse (data_array["precisiontotstep"] as string);
            data.timemin = float.Parse (data_array["timemin"] as string, CultureInfo.InvariantCulture);
            data.timemax = float.Parse (data_array["timemax"] as string, CultureInfo.InvariantCulture);
            data.timechance = float.Parse (data_array["timechance"] as string, CultureInfo.InvariantCulture);
            data.timestep=float.Parse (data_array["timestep"] as string, CultureInfo.InvariantCulture);
            data.timetotstep = float.Parse (data_array["timetotstep"] as string, CultureInfo.InvariantCulture);
            data.rangemin  = data_array["rangemin"]as string ;
            data.rangemax = data_array["rangemax"]as string ;
            data.rangechance = float.Parse (data_array["rangechance"] as string, CultureInfo.InvariantCulture);
            data.rangestep = int.Parse (data_array["rangestep"] as string);
            data.rangetotstep = int.Parse (data_array["rangetotstep"] as string);
            data.zoommin = data_array["zoommin"]as string;
            data.zoommax = data_array["zoommax"]as string;
            data.zoomchance = int.Parse (data_array["zoomchance"] as string);
            data.zoomstep = int.Parse (data_array["zoomstep"] as string);
            data.zoomtotstep = int.Parse (data_array["zoomtotstep"] as string);
            data.reliabilitymin = data_array["reliabilitymin"]as string;
            data.reliabilitymax = data_array["reliabilitymax"]as string;
            data.reliabilitychance = float.Parse (data_array["reliabilitychance"] as string, CultureInfo.InvariantCulture);
            data.reliabilitystep = int.Parse (data_array["reliabilitystep"] as string);
            data.reliabilitytotstep = int.Parse (data_array["reliabilitytotstep"] as string);
            data.maintenance  = int.Parse (data_array["maintenance"] as string);
            data.menuicon = data_array ["menuicon"] as string;
            data.sighticon = data_array["sightid"] as string;
            data.sfx = data_array ["sfx"] as string;
            data.coinsfullrecharge = int.Parse ( data_array["coinsfullrecharge"] as string);
            data.bucksfullrecharge = int.Parse( data_array["bucksfullrecharge"]as string);
            data.basicweapon = int.Parse (data_array["basicweapon"] as string);
            // A weapon flagged basicweapon 1 becomes PlayerWeaponData.BaseWeaponId, and with
            // several flagged, the last row wins. parsePlayerWeaponData relies on this id to give
            // every player the base weapon.
            if(data.basicweapon == 1)
            {
                PlayerWeaponData.BaseWeaponId = data.id;
            }
            if(data_array["try"] != null)
            {
                data.tryable = int.Parse( data_array["try"]as string);
            }
            if(data_array.ContainsKey("isingamemenu"))
            {
                data.isInGameMenu = int.Parse(data_array["isingamemenu"] as string);
            }
            // trajectory and speed are optional ids into TrajectorySpeedData, which is why that
            // table is built first. An id not found there leaves the matching array unset.
            if(data_array["trajectory"] != null)
            {
                data.trajectoryId =  data_array["trajectory"] as string;
            }
            if(data_array["speed"] != null)
            {
                data.speedDataId =  data_array["speed"] as string;
            }
            if(TrajectorySpeedData.objectList.ContainsKey(data.trajectoryId))
            {
                data.trajectoryData = TrajectorySpeedData.objectList[data.trajectoryId];
            }
            if(TrajectorySpeedData.objectList.ContainsKey(data.speedDataId))
            {
                data.bulletSpeedData = TrajectorySpeedData.objectList[data.speedDataId];
            }
            data.bulletOffset = 0;

            
            data.breath = (int)data.precision;

            WeaponData.wapons[data.id] = data;
            WeaponDataList.Add(data.id,data);

        }

        // Global limits for each stat are chosen by id. Unknown ids are ignored, and stats missing
        // from the array keep their previous static values.
        JsonArray MinMaxArray = PlayFab.SimpleJson.DeserializeObject <JsonArray>(dict["MinMaxValue"]);
        for(int cont = 0 ; cont < MinMaxArray.Count ; cont ++)
        {
            JsonObject data_array = MinMaxArray[cont] as JsonObject;
            string name = data_array["id"] as string;
            switch(name)
            {
            case "Precision":
                MaxWeaponValue.PrecisionMax = int.Parse(data_array["max"] as string);
                MaxWeaponValue.PrecisionMin = int.Parse(data_array ["min"] as string);
                break;
            case "Range":
                MaxWeaponValue.RangeMax = int.Parse(data_array["max"] as string);
                MaxWeaponValue.RangeMin = int.Parse(data_array["min"] as string);
                break;
            case "Reliability":
                MaxWeaponValue.ReliabilityMax = int.Parse(data_array["max"] as string);
                MaxWeaponValue.ReliabilityMin = int.Parse(data_array["min"] as string);
                break;
            case "Zoom":
                MaxWeaponValue.ZoomMax = int.Parse(data_array["max"] as string);
                MaxWeaponValue.ZoomMin = int.Parse(data_array["min"] as string);
                break;
            case "Time":
                MaxWeaponValue.TimeMax = int.Parse(data_array["max"] as string);
                MaxWeaponValue.TimeMin = int.Parse(data_array["min"] as string);
                break;
            case "Recoil":
                    MaxWeaponValue.recoilMax = int.Parse(data_array["max"] as string);
                    MaxWeaponValue.recoilMin = int.Parse(data_array["min"] as string);
                break;
            case "SpeedRecoil":
                    MaxWeaponValue.speedRecoilMax = int.Parse(data_array["max"] as string);
                    MaxWeaponValue.speedRecoilMin = int.Parse(data_array["min"] as string);
                break;
            }
        }


    }

    /// <summary>
    /// Reads only the first row of TournamentData, into static fields. Reward zones go into a new
    /// list in array order. players is turned into text before parsing, so a numeric JSON value is
    /// accepted as well as a string.
    /// </summary>
    public void parseTournamentData(Dictionary<string,string> dict)
    {
        JsonArray dataArray = PlayFab.SimpleJson.DeserializeObject<JsonArray>(dict["TournamentData"]);
        JsonObject array = dataArray[0] as JsonObject;
        TournamentData.daumultiplier = float.Parse(array["daumultiplier"] as string, CultureInfo.InvariantCulture);
        TournamentData.durata = int.Parse(array["durata"] as string);
        TournamentData.startingdate = array["startingdate"] as string;
        TournamentData.maxusedstats = int.Parse(array["maxusedstats"] as string);

        TournamentRewardZone.objectList = new List<TournamentRewardZone>();
        JsonArray rewardArray = PlayFab.SimpleJson.DeserializeObject<JsonArray>(dict["TournamentReward"]);
        for (int i = 0; i < rewardArray.Count; i++)
        {
            JsonObject rewardAobj = rewardArray[i] as JsonObject;
            TournamentRewardZone zone = new TournamentRewardZone();
            zone.id = rewardAobj["id"] as string;
            zone.players = float.Parse(rewardAobj["players"].ToString());
            zone.awardedcoin = rewardAobj["awardedcoin"] as string;
            zone.awardedbucks = rewardAobj["awardedbucks"] as string;
            TournamentRewardZone.objectList.Add(zone);
        }
    }

    /// <summary>
    /// Only sends the request. loadData then waits on isAchivementLoaded before moving on.
    /// </summary>
    public void getPlayerData()
    {
        PlayfabManager.Instance.loadPlayerData();
    }

    /// <summary>
    /// Sets up a new player. It picks the base weapon and makes it the current and only owned
    /// weapon. It then saves the weapon list, achievement states, achievement stats and profile
    /// image URL as a fresh player record, followed by the stats.
    /// </summary>
    public void crateInitialData()
    {
        // Fallback used when no weapon is flagged basicweapon 1; otherwise the last flagged weapon
        // in enumeration order is chosen.
        string weaponId = "Weap01_Iron";
        //finc starting weapon
        foreach(WeaponData data in WeaponData.wapons.Values)
        {
            if(data.basicweapon == 1)
            {
                weaponId = data.id;
            }
        }

        PlayerWeaponData data1 = new PlayerWeaponData(weaponId);
		PlayerData.Instance.currentWeaponId = data1.weaponData.id; 
        // Uses Add, so running this when the weapon is already in the list throws.
        PlayerWaponDataList.Add(data1.weaponId,data1);
        Dictionary<string,string>dict = new Dictionary<string, string>();
        dict.Add("playerweapon",getWeapondataString());
        dict.Add("achievement",getAchievementDataString());
        dict.Add ("AchievementStats", AchivementChecker.instance.getAchievementStatsString ());
        dict.Add("profileImageUrl",PlayerData.Instance.ProfileImageUrl);
        PlayerPrefs.SetString("UltimiAchivements", string.Empty);
        PlayfabManager.Instance.saveNewPlayerData(dict);
        PlayfabManager.Instance.savePlayerStats();
        // Setting this flag lets loadData pass its achievement wait, as parseAchievementData does
        // for stored player data.
        isAchivementLoaded = true;
    }

    /// <summary>
    /// Reads the "playerweapon" array written by getWeapondataString. Every value is expected as
    /// text, which is why the writer turns each field into a string. Weapons are added with Add, so
    /// an id already in PlayerWaponDataList throws. The id and timeLevel fields are written but not
    /// read back here.
    /// </summary>
    public void parsePlayerWeaponData(string weapondata)
    {
        JsonObject dict  = PlayFab.SimpleJson.DeserializeObject <JsonObject>(weapondata);
        for (int cont = 0; cont < (dict["playerweapon"] as JsonArray).Count; cont++)
        {
            JsonArray dataList = dict["playerweapon"] as JsonArray;
            PlayerWeaponData data = new PlayerWeaponData();
            JsonObject data_array = dataList[cont] as JsonObject;
            data.weaponId = data_array["weaponId"] as string;
            data.maintenance = int.Parse(data_array["maintenance"] as string);
            data.precisionId = data_array["precisionId"] as string;
            data.rangeId = data_array["rangeId"] as string;
            data.zoomId = data_array["zoomId"] as string;
            data.reliabilityId = data_array["reliabilityId"] as string;
            // The five step values are read as a group, and only when precisionStep is present.
            if (data_array["precisionStep"] != null)
            {
                data.precisionStep = int.Parse(data_array["precisionStep"] as string);
                data.rangeStep = int.Parse(data_array["rangeStep"] as string);
                data.zoomStep = int.Parse(data_array["zoomStep"] as string);
                data.reliabilityStep = int.Parse(data_array["reliabilityStep"] as string);
                data.timeStep = int.Parse(data_array["timeStep"] as string);
            }
            // state is stored as the enum's integer; when it is absent the weapon counts as
            // ownednew.
            if(data_array.ContainsKey("state"))
            {
                data.state = (Weapon_shop_Table.State)int.Parse (data_array ["state"] as string);
            }else{
                data.state = Weapon_shop_Table.State.ownednew;
            }

            PlayerWaponDataList.Add(data.weaponId, data);
        }

        // Every player ends up owning the base weapon. When it is missing, it is created and the
        // whole list is saved at once. BaseWeaponId must already have been set by
        // parseWeaponConfig.
        if (!PlayerWaponDataList.ContainsKey(PlayerWeaponData.BaseWeaponId))
        {
            PlayerWeaponData data = new PlayerWeaponData(PlayerWeaponData.BaseWeaponId);
            PlayerWaponDataList.Add(data.weaponId, data);
            savePlayerWeaponData();
        }

        isPlayerWeaponLoaded = true;
    }


    /// <summary>
    /// Serializes the full weapon list, not only changed entries, and hands it to PlayfabManager.
    /// </summary>
    public void savePlayerWeaponData()
    {
        string Playerweapon = getWeapondataString();

        PlayfabManager.Instance.savePlayerWeaponData(Playerweapon);
    }

    /// <summary>
    /// Produces {"playerweapon":[...]} with one object per owned weapon and every value as text:
    /// maintenance 3 is written as "3", and state as its integer.
    /// </summary>
    public string getWeapondataString()
    {
        Dictionary<string, object> playerweaponDict = new Dictionary<string, object>();                            
        List<object> listaArray2 = new List<object>();
       
        foreach (PlayerWeaponData data in Instance.PlayerWaponDataList.Values)
        {                                                                                             
            Dictionary<string, object> playerweaponData = new Dictionary<string, object>();                      
            playerweaponData.Add("id",string.Empty+data.weaponId);
            playerweaponData.Add("weaponId", string.Empty+ data.weaponId); 
            playerweaponData.Add("maintenance", string.Empty + data.maintenance); 
            playerweaponData.Add("precisionId", string.Empty + data.precisionId); 
            playerweaponData.Add("rangeId", string.Empty + data.rangeId); 
            playerweaponData.Add("zoomId", string.Empty + data.zoomId); 
            playerweaponData.Add("reliabilityId", string.Empty + data.reliabilityId); 
            playerweaponData.Add("timeLevel", string.Empty + data.timeLevel);
            playerweaponData.Add("state", string.Empty + (int)data.state);
            playerweaponData.Add("precisionStep", string.Empty + data.precisionStep); 
            playerweaponData.Add("rangeStep", string.Empty + data.rangeStep); 
            playerweaponData.Add("zoomStep", string.Empty + data.zoomStep); 
            playerweaponData.Add("reliabilityStep", string.Empty + data.reliabilityStep); 
            playerweaponData.Add("timeStep", string.Empty + data.timeStep);

            listaArray2.Add(playerweaponData);
            }
        playerweaponDict.Add("playerweapon",listaArray2);
        string result = PlayFab.SimpleJson.SerializeObject(playerweaponDict);
        Debug.Log("SAVE WEAPON - "+result);
        return result;
    }

    /// <summary>
    /// Applies saved states to the achievements registered by parseAcheivementData; ids not in that
    /// table are ignored. Ach029 must exist in the config or its lookup throws. When its state is
    /// anything but LOCKED, the tutorial is marked complete.
    /// </summary>
    public void parseAchievementData(string achievementdata)
    {
        JsonArray dataArray = PlayFab.SimpleJson.DeserializeObject<JsonArray>(achievementdata);
        for (int cont = 0; cont < dataArray.Count; cont++)
        {
            string key = (dataArray[cont] as JsonObject)["id"] as string;
            if (AchievementData.objectList.ContainsKey(key))
            { 
                AchievementData.objectList[key].state = (AchievementState)int.Parse((dataArray[cont] as JsonObject)["state"] as string);
                AchievementState stato = AchievementData.objectList[key].state;
                Debug.Log("PARSE ACHIEVEMENT" + stato);
            }
        }
        if(AchievementData.objectList["Ach029"].state != AchievementState.LOCKED)
        {
            TutorialManager.completeTutorial();
        }
        isAchivementLoaded = true;
    }

    /// <summary>
    /// Sends the full list of achievement states, not only the ones that changed.
    /// </summary>
    public void saveAchivementData()
    {
        Debug.Log("SAVE ACHIEVEMENT");
        string result = getAchievementDataString();
        PlayfabManager.Instance.saveAchievemntData(result);
    }

    /// <summary>
    /// Writes a bare JSON array of {id, state} with state as its integer in text, the shape
    /// parseAchievementData reads. Unlike the weapon string, it isn't wrapped in an object.
    /// </summary>
    public string getAchievementDataString()
    {

      
        Dictionary<string, object> playerAchievementDict = new Dictionary<string, object>();                          
        List<object> listaArray2 = new List<object>();
        Debug.Log(AchievementData.objectList.Values.Count);
        foreach (AchievementData data in AchievementData.objectList.Values)
        {                                                                                     
            Dictionary<string, object> PlAchievementData = new Dictionary<string, object>();    
            PlAchievementData.Add("id",string.Empty + data.id);
            PlAchievementData.Add("state", string.Empty + (int)data.state);
            listaArray2.Add(PlAchievementData);
        }
        Debug.Log(listaArray2.Count);
        string result = PlayFab.SimpleJson.SerializeObject(listaArray2);
        Debug.Log(result);
        return result;
    }



    /// <summary>
    /// Clears the flag before the request, so it doesn't still show an earlier selection while the
    /// new one is pending.
    /// </summary>
    public void selectOpponent()
    {
        isOpponentSelected = false;
        PlayfabManager.Instance.getOpponentAroundUser();
    }


    /// <summary>
    /// Requests only the Localization entry, with parseLocalization named as the callback by
    /// string.
    /// </summary>
    private void getLocalization()
    {
        List<string> dataList = new List<string>();
        dataList.Add("Localization");
        PlayfabManager.Instance.loadTitleDatas(dataList,"parseLocalization");
    }

    /// <summary>
    /// Each row has a tag and one column per language, and the column named by the current language
    /// code is used. Rows without text for that language, or with an empty tag, are skipped.
    /// </summary>
    public void parseLocalization(Dictionary<string,string> dict)
    {
        string lang = LocalizedString.getLanguage();

		// The language code is also sent as the PlayerLanguage push tag each time this runs.
		OneSignalPushManager.sendTag ("PlayerLanguage", string.Empty+lang);
        string Tag;
        string Text;

        Hashtable Languages = LocalizedString.getTextTable();

        JsonArray localizedArray = PlayFab.SimpleJson.DeserializeObject <JsonArray>(dict["Localization"]);
        for(int i=0; i<localizedArray.Count;i++)
        {
            Tag = (localizedArray[i] as JsonObject)["tag"] as string;
            Text = (localizedArray[i] as JsonObject)[lang] as string;
            if (Text != null) {
                // The &apos; and &dot; placeholders are turned back into an apostrophe and a dot.
                Text = Text.Replace("&apos;","'");
                Text = Text.Replace("&dot;",".");
            }
            
			if (Tag != null && Text != null && Tag != string.Empty) {
			// Tags already in the table are left as they are, so the first row for a tag wins and
			// parsing again doesn't replace existing texts.
			if (!Languages.ContainsKey (Tag)) {
				Languages.Add (Tag, Text);
				
				}
			}
            
        }
        // The merged table is handed back to LocalizedString.
        LocalizedString.setTextTable(Languages);

    }
}
