/*
 * Builds, saves and sequences the shooting targets of a level, and holds the level's wind value.
 * loadLevelData looks up the selected LevelData and runs createLevel. createLevel replaces the
 * children of targets with configured target instances and sets GameManager's turn count to the
 * number of targets. A target's child index doubles as its turn: setLevelTurn shows only the child
 * for the given turn and points currentTarget at it. saveLevelData walks the same children the
 * other way, writing their transforms and type settings to JSON, to a local text file and to
 * DataManager. Wind comes from CalculateWindPower through setWindPower, which also pushes the
 * value to GameUiManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PlayFab.Json;
using System.IO;

public class LevelManager : MonoBehaviour
{
		/// <summary>
		/// Assigned in Start, so a call through it from another object's Start can find it
		/// unassigned, depending on Unity's execution order.
		/// </summary>
		public static LevelManager Instance;

		/// <summary>
		/// Signed wind strength. CalculateWindPower keeps it within -1..1, but setWindPower stores
		/// whatever it is given, including the debug override.
		/// </summary>
		[Range (-1, 1)]
		public float windPower;
		/// <summary>
		/// Parent of the live target objects. A child's index is its turn in setLevelTurn and
		/// getCurrentTargetObj, and its "name" in saved data.
		/// </summary>
		public GameObject targets;
		public List<GameObject> targetsList;
		public UILabel labelLevelName;
		public GameObject currentTarget;
		/// <summary>
		/// False while a level is being loaded; createLevel sets it true once every target has been
		/// configured.
		/// </summary>
		public bool isLevelLoaded;

		// Use this for initialization
		void Start ()
		{

				Instance = this;
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}



		/// <summary>
		/// Re-enables every target under targets and resets each one to a stopped state, regardless
		/// of which turn is current.
		/// </summary>
		public void showAllTargetandStop ()
		{
				for (int i = 0; i < targets.transform.childCount; i++) {
						GameObject go = targets.transform.GetChild (i).gameObject;
						TargetObj target = go.GetComponent<TargetObj> ();
						go.gameObject.SetActive (true);
						target.resetAndStop ();
				}
		}


		/// <summary>
		/// Serializes every target child under "levelId" and "targets", storing the child index as
		/// "name" and every number as a string. Positions keep three decimals and scales two, so x
		/// = 1.23456 becomes "1.235" and scaleX = 0.5 becomes "0.50". Type is stored as the integer
		/// value of its enum.
		/// </summary>
		public void saveLevelData ()
		{
				Dictionary<string,object> levelListDic = new Dictionary<string, object> ();
				levelListDic.Add ("levelId", labelLevelName.text);
				List<object> ltargets = new List<object> ();
				for (int i = 0; i < targets.transform.childCount; i++) {
						GameObject go = targets.transform.GetChild (i).gameObject;
						TargetObj target = go.GetComponent<TargetObj> ();
						Dictionary<string,object> targetDic = new Dictionary<string, object> ();
						targetDic.Add ("name", string.Empty + i);
						targetDic.Add ("targetid", string.Empty + target.targetId);
						targetDic.Add ("x", string.Empty + go.transform.position.x.ToString ("F3"));
						targetDic.Add ("y", string.Empty + go.transform.position.y.ToString ("F3"));
						targetDic.Add ("z", string.Empty + go.transform.position.z.ToString ("F3"));
						targetDic.Add ("scaleX", string.Empty + go.transform.localScale.x.ToString ("F2"));
						targetDic.Add ("scaleY", string.Empty + go.transform.localScale.y.ToString ("F2"));
						targetDic.Add ("scaleZ", string.Empty + go.transform.localScale.z.ToString ("F2"));
						targetDic.Add ("type", string.Empty + (int)target.type);
			// Only movimento targets save a destination and movement timing, and only scomparsa
			// targets save timeUp and timeDown. createLevel reads back the same keys per type.
			if(target.type==targetType.movimento){
						targetDic.Add ("tox", string.Empty + target.moveToObj.transform.position.x.ToString ("F3"));
						targetDic.Add ("toy", string.Empty + target.moveToObj.transform.position.y.ToString ("F3"));
						targetDic.Add ("toz", string.Empty + target.moveToObj.transform.position.z.ToString ("F3"));
						targetDic.Add ("speed", string.Empty + target.speed.ToString ("F3"));
						targetDic.Add ("waitTime", string.Empty + target.waitTime.ToString ("F3"));
			}
						if (target.type == targetType.scomparsa) {
								targetDic.Add ("timeUp", string.Empty + target.timeUp.ToString ("F3"));
								targetDic.Add ("timeDown", string.Empty + target.timeDown.ToString ("F3"));
						}
						ltargets.Add (targetDic);
				}
				levelListDic.Add ("targets", ltargets);
				string lvlString = JsonConvert.SerializeObject (levelListDic);
				Debug.Log ("Level");
				Debug.Log (lvlString);
				DebugUiManager.log("SAVE LEVEL");
				DebugUiManager.log(lvlString);
				// The file and the title-data key are named "targetset" plus the level label, so two
				// levels with the same label overwrite each other.
				saveLocalFile ("targetset" + labelLevelName.text, lvlString);
				DataManager.Instance.serializeLevelData ("targetset" + labelLevelName.text, lvlString);
		}

		/// <summary>
		/// Creates or replaces persistentDataPath/fileName.txt. The text is cut at every comma, and
		/// each non-empty piece is written on its own line followed by a comma, so the file has one
		/// line per comma-separated piece.
		/// </summary>
		public void saveLocalFile (string fileName, string content)
		{
		
				Debug.Log (Application.persistentDataPath + "/" + fileName+".txt");
				DebugUiManager.log(Application.persistentDataPath + "/" + fileName+".txt");
				StreamWriter sr = File.CreateText (Application.persistentDataPath + "/" + fileName + ".txt");
				
				string[] lines = content.Split (',');
				
				for (int i = 0; i < lines.Length; i++) {
						if (lines [i] != string.Empty) {
								sr.WriteLine (lines [i] + ",");
								
						}
						
				}
				sr.Close ();
		}
		
		/// <summary>
		/// Does nothing without a DataManager. The coroutine is started through the static
		/// Instance, and isLevelLoaded stays false until it finishes.
		/// </summary>
		public void loadLevelData ()
		{
				isLevelLoaded = false;
				if (DataManager.Instance) {
						Debug.Log ("levelManager : load selected level - " + DataManager.Instance.SelectedLevelId);
						StartCoroutine (Instance.createLevel (LevelData.objectList [DataManager.Instance.SelectedLevelId]));
				}

		}



		/// <summary>
		/// Builds the whole level within one frame and yields only at the end. Every TargetData
		/// becomes an instance of the same "target" prefab; its prefab name only chooses the object
		/// name and the textures loaded from the "targets" asset bundle.
		/// </summary>
		public IEnumerator createLevel (LevelData levelData)
		{
				// Unity's Destroy takes effect at the end of the frame, so this loop over
				// childCount still reaches every old target. The old children remain under targets
				// while the new ones are added in this same frame.
				for (int i = 0; i < targets.transform.childCount; i++) {
						GameObject targetGO = targets.transform.GetChild (i).gameObject;
						Destroy (targetGO);
				}

				
				
				// One turn per target, so a turn number maps directly to a child index.
				GameManager.Instance.TotalTurn = levelData.targetList.Count;
				for (int i = 0; i < levelData.targetList.Count; i++) {

						TargetData targetData = levelData.targetList [i];

						// An empty prefab name falls back to "targetTest" and is written into the
						// shared TargetData, so later reads of that data also see the fallback.
						if (targetData.baseData.prefab == string.Empty) {
								targetData.baseData.prefab = "targetTest";
						}
						GameObject targetGO = Instantiate (Resources.Load<GameObject> ("Prefab/Targets/target"));

						if (i == 0) {
								targetGO.SetActive (true);
								currentTarget = targetGO;
						} else {
								targetGO.SetActive (false);
						}


						MeshRenderer rend = targetGO.transform.FindChild ("hitPoint").GetComponent<MeshRenderer> ();
						// Textures load asynchronously: prefab "abc" reads "abc_dif" into _MainTex
						// and "abc_mask" into _EmissionMap, so they can arrive after this
						// coroutine ends.
						StartCoroutine( LoadAssetBundles.insance.setTexture ("targets", targetData.baseData.prefab + "_dif", rend, "_MainTex"));
						StartCoroutine( LoadAssetBundles.insance.setTexture ("targets", targetData.baseData.prefab + "_mask", rend, "_EmissionMap"));
						
						targetGO.name = targetData.baseData.prefab + string.Empty + i;
						targetGO.transform.SetParent (targets.transform);
		
						targetGO.transform.position = new Vector3 (targetData.x, targetData.y, targetData.z);

						targetGO.transform.localScale = new Vector3 (targetData.scaleX, targetData.scaleY, targetData.scaleZ);

						targetsList.Add (targetGO);
						TargetObj targetObj = targetGO.GetComponent<TargetObj> ();


						// The target is reset here with the prefab's defaults and again after the
						// data below is applied, so the final reset uses the loaded type and
						// timings.
						targetObj.resetTarget ();
						targetObj.targetData = targetData;
						targetObj.targetbasedata = targetData.baseData;
						targetObj.targetId =targetObj.targetbasedata.id;
						// Type codes 0, 1 and 2 map to fisso, movimento and scomparsa. Any other
						// code falls back to fisso.
						switch (targetData.type) {
						case 0:
							
								targetObj.type = targetType.fisso;

								break;
						case 1:
								
								targetObj.type = targetType.movimento;

								break;
						case 2:
								
								targetObj.type = targetType.scomparsa;

								break;
						default:

								targetObj.type = targetType.fisso;
								break;
						}
						if (targetObj.type == targetType.movimento) {
						
								targetObj.speed = targetData.speed;
								targetObj.waitTime = targetData.waitTime;

						}

						if (targetObj.type == targetType.movimento) {
								targetObj.moveToObj.transform.position = new Vector3 (targetData.tox, targetData.toy, targetData.toz);
						}

						if (targetObj.type == targetType.scomparsa) {
				
				
								targetObj.timeUp = targetData.timeUp;
								targetObj.timeDown = targetData.timeDown;
						}
						targetObj.resetTarget ();

				}

				isLevelLoaded = true;
				yield return null;
		}

		public void CalculateWindPower (float difficulty = 0)
		{
				// The integer Random.Range excludes its upper bound, so direction ends up as -1 or
				// 1. The magnitude is uniform in 0..1 and the sign is then inverted: direction -1
				// with 0.4 gives -0.4, which is stored as 0.4.
				int direction = Random.Range (0, 2);
				if (direction == 0) {
						direction = -1;
				}
				float random = Random.Range (0f, 1f) * direction;//random value
				setWindPower (-random);
		}

		public void setWindPower (float _windPower)
		{
				// When the "isdebugWind" PlayerPrefs flag is 1, the stored "debugwind" value
				// replaces the argument. Either way, the UI receives the value that is actually
				// kept.
				if (PlayerPrefs.GetInt ("isdebugWind") == 1) {
						windPower = PlayerPrefs.GetFloat ("debugwind");
						GameUiManager.instance.setWindPower (windPower);
				} else {
						windPower = _windPower;
						GameUiManager.instance.setWindPower (windPower);
				}
		}

		public void OnChangeWindPower ()
		{
				
				
		}

		/// <summary>
		/// Hides every target and shows only the child whose index equals turn; with turn 2 and
		/// five children, only the third is visible. A turn outside the child range leaves all
		/// targets hidden and currentTarget unchanged.
		/// </summary>
		public void setLevelTurn (int turn)
		{
				for (int i = 0; i < targets.transform.childCount; i++) {
						GameObject targetGO = targets.transform.GetChild (i).gameObject;
						targetGO.SetActive (false);
				
						if (i == turn) {
								targetGO.gameObject.SetActive (true);
					currentTarget=targetGO;
					// The hit sound is fetched only when the target's base data names one; it is
					// loaded into AudioManager's target_sfx.
					if(currentTarget.GetComponent<TargetObj>().targetbasedata.hitSfx!=string.Empty){
						StartCoroutine(LoadAssetBundles.insance.setAudioEffect("targets",currentTarget.GetComponent<TargetObj>().targetbasedata.hitSfx,AudioManager.instance.target_sfx));
					}					
					MeshRenderer rend = targetGO.transform.FindChild ("hitPoint").GetComponent<MeshRenderer> ();
					
					// The HitPointManager sprite is cut from the whole _MainTex of the hit point,
					// with its pivot at the center. This requires that texture to be loaded
					// already by the bundle coroutine started in createLevel.
					Texture2D tex= rend.material.GetTexture("_MainTex") as Texture2D;
					Sprite sprite=Sprite.Create (tex, new Rect (0.0f, 0.0f, tex.width, tex.height), new Vector2 (0.5f, 0.5f));					
					HitPointManager.Instance.setTargetSprite( sprite);



								// This debug override keeps the target's local x and y but
								// replaces its world z with the "debugZ" value.
								if (PlayerPrefs.GetInt ("isdebugZ") == 1) {
										float Debugz = PlayerPrefs.GetFloat ("debugZ");
										targetGO.transform.position = new Vector3 (Instance.currentTarget.transform.localPosition.x, Instance.currentTarget.transform.localPosition.y, Debugz);
								}

								if (PlayerPrefs.GetInt ("isdebugScale") == 1) {
										float scale = PlayerPrefs.GetFloat ("debugscale");
										targetGO.transform.localScale = new Vector3 (scale, scale, 1);			
								}

				
						}
				}

		}

		/// <summary>
		/// Reads directly from the children of targets, so turn must be a valid child index.
		/// </summary>
		public TargetObj getCurrentTargetObj (int turn)
		{
				if (targets.transform.GetChild (turn)) {
						return targets.transform.GetChild (turn).gameObject.GetComponent<TargetObj> ();
				} else {
						return targets.transform.GetChild (turn).gameObject.GetComponent<TargetObj> ();
				}
		}
	
}
