/*
 * Records a session as a list of tickObject samples holding the camera's Euler angles and
 * GameManager's timeLeft, turns finished recordings into zipped, Base64-encoded JSON with a SHA-1
 * fingerprint, and rebuilds loaded replays from the same format. StartRecording sets isRecording,
 * writes a weapon tick and starts registerTick, which reschedules itself every tickDimension
 * seconds. Shot, weapon, end and timeout ticks are added between these periodic ticks, and all of
 * them share the currentTick counter. setEndTick and setTimeouTick close a recording through
 * stopRecording, which files ticklist under the next index of currentReplayDictionary.
 * parseTickList serializes every stored recording and hands the JSON to savefile, which fills the
 * static PARAM_ fields. loadReplay asks cloud code for a file, onfileloaded branches on the
 * reply's code, and parseLoadedReplay fills LoadedReplayDictionary and the status flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// One recorded sample, where type tells which method made it (0 periodic, 1 shot, 2 weapon change,
/// 3 timeout, 4 end); value is filled only by weapon and end ticks, wind only by weapon ticks, and
/// score only by shot, end and timeout ticks.
/// </summary>
public class tickObject
{

    /// <summary>
    /// Joins labels and values with no separators and leaves out time, so id 3 and type 1 begin as
    /// "id 3type1x...".
    /// </summary>
    public string toString()
    {
        return "id " + id + "type" + type + "x" + x + "y" + y + "z" + z + "value" + value+ "wind" + wind + "score" + score;
    }
    public int id;
    public float time;
    public int type;
    public float x;
    public float y;
    public float z;

    /// <summary>
    /// value starts empty rather than null, so parseTickList writes a string for every tick.
    /// </summary>
    public string value = string.Empty;

    public float wind = 0;
    public float score = 0;
}


public class ReplayManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last ReplayManager to wake is the one that static callers reach.
    /// </summary>
    public static ReplayManager instance;
    /// <summary>
    /// parseLoadedReplay sets this to true on success and on failure alike, so it marks that a load
    /// finished, not that it worked; GameManager.useReplay tells which.
    /// </summary>
    public static bool isReplayLoaded = false;
    public static bool isReplayUploaded = false;
    public static bool isPlayng = false;
    /// <summary>
    /// Seconds between periodic ticks; at 0.1, a 30-second recording holds about 300 type-0 ticks
    /// plus any event ticks.
    /// </summary>
    public static float tickDimension = .1f;
    public bool isRecording = false;

    //DATA SET TO REGUSTER ON SERVER
    public List<tickObject> ticklist = new List<tickObject>();
    /// <summary>
    /// Keys run 0, 1, 2... from numberOfReplayRecorded, and each value is one finished recording.
    /// </summary>
    public Dictionary<int, List<tickObject>> currentReplayDictionary = new Dictionary<int, List<tickObject>>();

    //DATA SET TO READ ON PLAYER

    public static Dictionary<int, List<tickObject>> LoadedReplayDictionary = new Dictionary<int, List<tickObject>>();


    /// <summary>
    /// Id for the next tick of any kind, so ids follow recording order; StartRecording and
    /// stopRecording reset it to 0.
    /// </summary>
    protected int currentTick = 0;
    /// <summary>
    /// Count of finished recordings, used as the next key of currentReplayDictionary; nothing here
    /// resets it.
    /// </summary>
    protected int numberOfReplayRecorded = 0;

    private float _timeStartedLerping;
    private float timeTakenDuringLerp = tickDimension;


    //TICK
    public Transform cameraPalyer;

    /// <summary>
    /// The four PARAM_ fields are filled together by savefile: scenario id, three-digit level,
    /// Base64 file text, and the SHA-1 hex of that text.
    /// </summary>
    public static string PARAM_scenary = string.Empty;
    public static string PARAM_level = string.Empty;
    public static string PARAM_fileString = string.Empty;

    public static string PARAM_sha1 = string.Empty;

    // Use this for initialization
    void Awake()
    {
        instance = this;
     
    }

    void Start()
    {
        // When no transform is assigned, angles are taken from the first Parkinson component found
        // in the scene.
        if(cameraPalyer==null)
        {
            cameraPalyer = FindObjectOfType<Parkinson> ().transform;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }




    public void StartRecording()
    {
        // The guard stops a second call from resetting currentTick mid-recording or starting a
        // second registerTick chain.
        if (!isRecording)
        {
            isRecording = true;
            currentTick = 0;
            // The weapon tick is written first, so it gets id 0 and the first periodic tick gets
            // id 1.
            setChangeWeaponTick(WeaponManager.Instance.weapon.id);
            // CancelInvoke drops every pending Invoke on this component, so a registerTick left
            // over from an earlier recording cannot run beside the new chain.
            CancelInvoke();
            registerTick();
        }
    }
    /// <summary>
    /// Stores the current list and gives ticklist a new one, so later ticks cannot change the
    /// stored recording. The pending registerTick still fires once, but with isRecording false it
    /// adds nothing and does not reschedule.
    /// </summary>
    public void stopRecording()
    {
        // Keys never repeat because numberOfReplayRecorded is raised right after each Add.
        currentReplayDictionary.Add(numberOfReplayRecorded, ticklist);
        numberOfReplayRecorded++;
        currentTick = 0;
        ticklist = new List<tickObject>();
        isRecording = false;

    }

    /// <summary>
    /// Adds one periodic tick and schedules itself again, so the chain runs every tickDimension
    /// seconds until isRecording turns false.
    /// </summary>
    public void registerTick()
    {
        if (isRecording)
        {
            tickObject _tick = new tickObject();
            _tick.id = currentTick;
            _tick.type = 0;
            _tick.x = cameraPalyer.eulerAngles.x;
            _tick.y = cameraPalyer.eulerAngles.y;
            _tick.z = cameraPalyer.eulerAngles.z;
            _tick.time = GameManager.Instance.timeLeft;

            ticklist.Add(_tick);
            // Invoke finds the method by its name string, so renaming registerTick would stop the
            // schedule.
            Invoke("registerTick", tickDimension);
            currentTick++;

        }




    }



    // 1 SHOOT
    public void setShotTick(float score)
    {
        // Shot ticks come only from outside calls, never from the timer, and take the next id, so
        // they sit between periodic ticks in time order.
        if (isRecording)
        {
            tickObject _tick = new tickObject();
            _tick.id = currentTick;
            _tick.type = 1;
            _tick.x = cameraPalyer.eulerAngles.x;
            _tick.y = cameraPalyer.eulerAngles.y;
            _tick.z = cameraPalyer.eulerAngles.z;
            _tick.time = GameManager.Instance.timeLeft;

            _tick.score = score;
            ticklist.Add(_tick);
            currentTick++;
        }
    }

    //4 END
    public void setEndTick(float score)
    {
        if (isRecording)
        {
            tickObject _tick = new tickObject();
            _tick.id = currentTick;
            _tick.type = 4;
            _tick.x = cameraPalyer.eulerAngles.x;
            _tick.y = cameraPalyer.eulerAngles.y;
            _tick.z = cameraPalyer.eulerAngles.z;
            _tick.time = GameManager.Instance.timeLeft;

            _tick.score = score;

         


            // Packs hitpoint2's x and y and hitpoint3's x, y and z into one colon-separated string
            // in invariant culture, so a point (1.5, 2) begins "1.5:2:" with dots on any locale.
            _tick.value = string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}:{3}:{4}", Shooting.hitpoint2.x, Shooting.hitpoint2.y, Shooting.hitpoint3.x, Shooting.hitpoint3.y, Shooting.hitpoint3.z);

            ticklist.Add(_tick);

            currentTick++;

            //Stop RECORDING
            stopRecording();

        }
    }

    //2 WEAPON CHANGE
    public void setChangeWeaponTick(string weaponId)
    {
        Debug.Log("setChangeWeaponTick");
        // StartRecording sets isRecording before calling here, so the weapon held at the start is
        // always captured.
        if (isRecording)
        {

            tickObject _tick = new tickObject();
            _tick.id = currentTick;
            _tick.type = 2;
            _tick.x = cameraPalyer.eulerAngles.x;
            _tick.y = cameraPalyer.eulerAngles.y;
            _tick.z = cameraPalyer.eulerAngles.z;
            _tick.time = GameManager.Instance.timeLeft;

            // The weapon's data is read from DataManager by weaponId and flattened into strings
            // below.
            PlayerWeaponData playerWeapon = DataManager.Instance.PlayerWaponDataList[weaponId];


            Dictionary<string,object> temp_dic = new Dictionary<string,object>();
            // id and weaponId both take playerWeapon.weaponId; each value becomes a string by
            // concatenation with "", and state is written as its integer value.
            temp_dic.Add("id", "" + playerWeapon.weaponId);
            temp_dic.Add("weaponId", "" + playerWeapon.weaponId);
            temp_dic.Add("maintenance", "" + playerWeapon.maintenance);
            temp_dic.Add("precisionId", "" + playerWeapon.precisionId);
            temp_dic.Add("rangeId", "" + playerWeapon.rangeId);
            temp_dic.Add("zoomId", "" + playerWeapon.zoomId);
            temp_dic.Add("reliabilityId", "" + playerWeapon.reliabilityId);
            temp_dic.Add("timeLevel", "" + playerWeapon.timeLevel);
            temp_dic.Add("state", "" + (int)playerWeapon.state);
            temp_dic.Add("precisionStep", "" + playerWeapon.precisionStep);
            temp_dic.Add("rangeStep", "" + playerWeapon.rangeStep);
            temp_dic.Add("zoomStep", "" + playerWeapon.zoomStep);
            temp_dic.Add("reliabilityStep", "" + playerWeapon.reliabilityStep);
            temp_dic.Add("timeStep", "" + playerWeapon.timeStep);

            // The resulting JSON text is stored in value, so it ends up nested as a string inside
            // the replay's own JSON.
            var json = PlayFab.SimpleJson.SerializeObject(temp_dic);


            _tick.value = json;
            // Wind is captured only on weapon ticks.
            _tick.wind = LevelManager.Instance.windPower;
        
            ticklist.Add(_tick);

            currentTick++;

        }
    }

    //3 TIMEOUT END
    public void setTimeouTick()
    {
        // Works like setEndTick, but score is forced to 0, no hit points are stored, and it also
        // closes the recording.
        if (isRecording)
        {
            tickObject _tick = new tickObject();
            _tick.id = currentTick;
            _tick.type = 3;
            _tick.x = cameraPalyer.eulerAngles.x;
            _tick.y = cameraPalyer.eulerAngles.y;
            _tick.z = cameraPalyer.eulerAngles.z;
            _tick.time = GameManager.Instance.timeLeft;

            _tick.score = 0;
            ticklist.Add(_tick);

            currentTick++;
            //Stop RECORDING
            stopRecording();

        }
    }

    /// <summary>
    /// Builds {"ticks": [[tick, ...], ...]} with one inner array per stored recording, in the order
    /// the dictionary yields them, and passes the JSON text to savefile. id and type go out as
    /// strings, angles and wind as fixed-decimal strings, and score and time as numbers.
    /// </summary>
    public void parseTickList()
    {



        Dictionary<string,object> dictionary = new Dictionary<string, object>();
        List<object> ticklistdictionary = new List<object>();
        foreach (List<tickObject> lista in currentReplayDictionary.Values)
        {
            List<object> ticklistTemp = new List<object>();
            foreach(tickObject tick in lista)
            {
                Dictionary<string,object> tickTemp = new Dictionary<string, object>();
                tickTemp.Add("id", "" + tick.id);
                tickTemp.Add("type", "" + tick.type);
                // Angles are written with two decimals and a dot, so 12.3456 is stored as "12.35".
                // Playback therefore gets rounded aim, not the exact recording.
                tickTemp.Add("x", tick.x.ToString("F2", CultureInfo.InvariantCulture));
                tickTemp.Add("y", tick.y.ToString("F2", CultureInfo.InvariantCulture));
                tickTemp.Add("z", tick.z.ToString("F2", CultureInfo.InvariantCulture));
                tickTemp.Add("value",tick.value);

                // Three decimals, so a wind of 0.12345 is stored as "0.123".
                tickTemp.Add("wind", tick.wind.ToString("F3", CultureInfo.InvariantCulture));

                tickTemp.Add("score", tick.score);

                tickTemp.Add("time", tick.time);


                ticklistTemp.Add(tickTemp);
            }
            ticklistdictionary.Add(ticklistTemp);
        }


       
        // parseLoadedReplay reads the same "ticks" key.
        dictionary.Add("ticks",ticklistdictionary);


    

        string json = PlayFab.Json.JsonConvert.SerializeObject(dictionary);


       



        savefile(json);

    }

    /// <summary>
    /// Zips the JSON as one entry named "replay", Base64-encodes the archive, then decodes that
    /// text again and logs each entry's content. The SHA-1 is taken over the Base64 string, not the
    /// JSON, and the results go to the PARAM_ fields before isReplayUploaded is set.
    /// </summary>
    public void savefile(string jsonString)
    {
        var compressedStream = new System.IO.MemoryStream();
        // The using block must end before ToArray so that the archive is complete in
        // compressedStream.
        using (var zipStream = new Ionic.Zip.ZipOutputStream(compressedStream))
        {
            zipStream.PutNextEntry("replay");
            var buffer = System.Text.Encoding.UTF8.GetBytes(jsonString);
            zipStream.Write(buffer, 0, buffer.Length);
        }

        var compressedFile = compressedStream.ToArray();
        var base64String = System.Convert.ToBase64String(compressedFile);
        Debug.Log("REPLAY STRING ");
        Debug.Log(base64String);

       

        compressedStream.Close();

        // From here on, jsonString holds the Base64 text, and that is what gets hashed and stored.
        jsonString = base64String;

        var data = System.Convert.FromBase64String(base64String);
        MemoryStream memStreamout = new MemoryStream(data);


        using (var unzip = Ionic.Zip.ZipFile.Read(memStreamout))
        {
            foreach (var e in unzip)
            {
                using (var msFile = new MemoryStream())
                {
                    e.Extract(msFile);
                    msFile.Position = 0;
                    StreamReader reader = new StreamReader(msFile);
                    string str = reader.ReadToEnd();
                    Debug.Log("REPLAY STRING ");
                    Debug.Log(str);
                }
            }
        }




        UTF8Encoding utf_8 = new UTF8Encoding();
        Byte[] original_bytes = utf_8.GetBytes(jsonString);



        System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();

        Byte[] encoded_bytes = sha1.ComputeHash(original_bytes);
        string sha1fingerprint = string.Empty;
        // Each hash byte becomes two hex digits, so 10 becomes "0a" and the 20 SHA-1 bytes give 40
        // characters.
        for (int i = 0; i < encoded_bytes.Length; i++)
        {
            sha1fingerprint += System.Convert.ToString(encoded_bytes[i], 16).PadLeft(2, '0');
        }





        PARAM_scenary = DataManager.Instance.CurrentScenarioData.id;
        // D3 pads the level to three digits, so 7 becomes "007", the same format loadReplay uses.
        PARAM_level = PlayerData.Instance.level.ToString("D3");
        PARAM_fileString = jsonString;

        PARAM_sha1 = sha1fingerprint;


        isReplayUploaded = true;


    }

    /// <summary>
    /// Only logs and sets isReplayUploaded; the string argument is not read.
    /// </summary>
    public void onloadfile(string s)
    {
        Debug.Log("REPLAY FILE LOADED");
        isReplayUploaded = true;

    }


/// <summary>
/// Level offset for "300" replies: loadReplay sets it to 1, and each "300" raises it after use, so
/// the retries ask for level-1, then level-2, and so on.
/// </summary>
public static int numerodivoltechiamato = 0;
    /// <summary>
    /// Requests a replay from the "ReadReplay" cloud code with onfileloaded as the callback. In
    /// tutorial state tut2, scenario and level are fixed to "Tutorial" and "001"; otherwise they
    /// come from the current scenario and the player level.
    /// </summary>
    public static void loadReplay()
    {
        string platform = "editor";
        // The second assignment decides the value, so requests send "android".
        platform = "android";
        if (TutorialManager.state == tutorialState.tut2)
        {
            string scenariodata = DataManager.Instance.CurrentScenarioData.id;
            Debug.Log("Carica TUTORIAL  replay "+scenariodata);
            PlayfabManager.Instance.cloudcodeforreplay("ReadReplay", new { scenary = "Tutorial", level = "001", platform = platform }, onfileloaded);
        }
        else
        {
            numerodivoltechiamato = 1;
            PlayfabManager.Instance.cloudcodeforreplay("ReadReplay", new { scenary = DataManager.Instance.CurrentScenarioData.id, level = PlayerData.Instance.level.ToString("D3"), platform = platform }, onfileloaded);

            // With stressStesDebug on, ten more identical requests are sent, all with onfileloaded
            // as their callback.
            if (DEBUGmanager.stressStesDebug)
            {
                for(int x=0;x<10;x++)
                {
                    Debug.Log("stress call read replay "+x);
                    PlayfabManager.Instance.cloudcodeforreplay("ReadReplay", new { scenary = DataManager.Instance.CurrentScenarioData.id, level = PlayerData.Instance.level.ToString("D3"), platform = platform }, onfileloaded);

                }
            }
        }




    }


    /// <summary>
    /// Parses the reply as JSON and branches on "code". "ok" passes "filestring" to
    /// parseLoadedReplay and keeps "filename" if present; "300" asks again one level lower through
    /// runCloudCode, without a platform field; "401" reports a missing replay; a reply with no
    /// "code" is treated as a connection error. Any other code does nothing.
    /// </summary>
    public static void onfileloaded(string file)
    {
        Debug.Log("onfileloaded "+file);
        PlayFab.Json.JsonObject responce = PlayFab.SimpleJson.DeserializeObject<PlayFab.Json.JsonObject>(file);
        if (responce.ContainsKey("code"))
        {

            if(responce["code"].ToString()== "ok")
            {
                string replayStringFile = responce["filestring"].ToString();

                  if (responce.ContainsKey("filename"))
                {
                    REPLAYFILENAME = responce["filename"].ToString();

                }

                parseLoadedReplay(true, replayStringFile);
            }
            else if(responce["code"].ToString() == "300")
            {
                int newlevt = PlayerData.Instance.level - numerodivoltechiamato;
                // Uses the offset before it is raised, so the first "300" reply asks for level-1.
                PlayfabManager.Instance.runCloudCode("ReadReplay", new { scenary = DataManager.Instance.CurrentScenarioData.id, level = newlevt.ToString("D3") }, onfileloaded);

                numerodivoltechiamato++;
            }
            else if (responce["code"].ToString() == "401")
            {
                // parseLoadedReplay tests this marker string to pick which error it logs.
                parseLoadedReplay(false, "errorreplay");
            }

        }
        else
        {
            parseLoadedReplay(false, string.Empty);
          
        }
    }


 
    /// <summary>
    /// Stays "none" until an "ok" reply brings a filename, and goes back to "none" on any failure.
    /// </summary>
    public static string REPLAYFILENAME = "none";
    /// <summary>
    /// On success it decodes the Base64 text, unzips it, parses the "ticks" array of arrays into
    /// LoadedReplayDictionary and sets isReplayLoaded. On failure it still sets isReplayLoaded, but
    /// it turns off GameManager.useReplay and sets GameUiManager's error flag and message.
    /// </summary>
    public static void parseLoadedReplay(bool isSuccess, string file)
    {
        Debug.Log("parseLoadedReplay "+file);

        if (isSuccess)
        {


            GameUiManager.isErrorReplay = false;
            GameManager.useReplay = true;

            // A new dictionary replaces the old one, so each successful load drops earlier
            // replays.
            LoadedReplayDictionary = new Dictionary<int, List<tickObject>>();

            string resultString = string.Empty;

            // da unstring a file
            var data = System.Convert.FromBase64String(file);
            MemoryStream memStreamout = new MemoryStream(data);

            
            using (var unzip = Ionic.Zip.ZipFile.Read(memStreamout))
            {
                foreach (var e in unzip)
                {
                    using (var msFile = new MemoryStream())
                    {
                        e.Extract(msFile);
                        msFile.Position = 0;
                        StreamReader reader = new StreamReader(msFile);
                        string str = reader.ReadToEnd();
                        // resultString is overwritten for each entry, so with several entries the
                        // last one wins; savefile writes only one.
                        resultString = str;
                        Debug.Log("REPLAY STRING ");
                        Debug.Log(str);
                    }
                }
            }


  



            PlayFab.Json.JsonObject testResponce = PlayFab.SimpleJson.DeserializeObject<PlayFab.Json.JsonObject>(resultString);

            PlayFab.Json.JsonArray dictarray = testResponce["ticks"] as PlayFab.Json.JsonArray;

            // Keys are array positions 0..n-1, matching the order in which parseTickList wrote the
            // recordings.
            for (int replayid = 0; replayid < dictarray.Count; replayid++)
            {
                List<tickObject> lista = new List<tickObject>();
                PlayFab.Json.JsonArray dictarray2 = dictarray[replayid] as PlayFab.Json.JsonArray;

               
                for (int tickId = 0; tickId < dictarray2.Count; tickId++)
                {
                    tickObject _tick = new tickObject();


                    PlayFab.Json.JsonObject lvlo = dictarray2[tickId] as PlayFab.Json.JsonObject;



         

                    // parseTickList writes id and type as strings, so they go through ToString and
                    // int.Parse.
                    _tick.id =int.Parse(lvlo["id"].ToString());
                    _tick.type = int.Parse(lvlo["type"].ToString());
                    // Numbers are read with a dot, as parseTickList writes them on any device.
                    _tick.x = Convert.ToSingle(lvlo["x"], CultureInfo.InvariantCulture);
                    _tick.y = Convert.ToSingle(lvlo["y"], CultureInfo.InvariantCulture);
                    _tick.z = Convert.ToSingle(lvlo["z"], CultureInfo.InvariantCulture);


                    // A null value, wind, score or time leaves the tickObject default: empty value
                    // and 0 for the numbers.
                    if (lvlo["value"] != null)
                    {
                        _tick.value = lvlo["value"].ToString();
                    }
                    if (lvlo["wind"] != null)
                    {
                        _tick.wind = Convert.ToSingle(lvlo["wind"], CultureInfo.InvariantCulture);
                    }

                    if (lvlo["score"] != null)
                    {
                        // score and time were written as JSON numbers, while wind came as text
                        // such as "0.123"; Convert.ToSingle reads both.
                        _tick.score = Convert.ToSingle(lvlo["score"], CultureInfo.InvariantCulture);
                    }

                    if (lvlo["time"] != null)
                    {
                        _tick.time = Convert.ToSingle(lvlo["time"], CultureInfo.InvariantCulture);
                    }





                    lista.Add(_tick);
                }


                LoadedReplayDictionary.Add(replayid,lista);
            }

        

       



            isReplayLoaded = true;
        }
        else
        {
            REPLAYFILENAME = "none";
            // Both branches set the same flags and message; only the logged text differs.
            if(file == "errorreplay")
            {
                isReplayLoaded = true;
                GameManager.useReplay = false;

                GameUiManager.isErrorReplay = true;
                GameUiManager.ErrorReplayString = "No online replay found, register first replay";
                Debug.LogError("No online replay found");
            }
            else
            {
                isReplayLoaded = true;
                GameManager.useReplay = false;

                GameUiManager.isErrorReplay = true;
                GameUiManager.ErrorReplayString = "No online replay found, register first replay";
                Debug.LogError("Error Connecting Player");
            }

        }
    }
}
