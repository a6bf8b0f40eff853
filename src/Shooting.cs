/*
 * Handles a shot from the trigger to the score. Update turns a help arrow from the camera's aim
 * toward the current target, but only with acog and tele weapons in play. Shoot checks the shoot
 * flags, switches to the shooting state and calls calcolaTempoSparo. That method adds up the
 * bullet's flight time from per-step speed data and schedules colpisce. colpisce rebuilds the
 * bullet's position at the aimed distance from trajectory drop and wind and casts a ray onto the
 * target. It scores the hit from the emission-map pixel there, adds a hole and passes the result
 * to GameManager.endTurn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Shooting:MonoBehaviour
{
	/// <summary>
	/// Set in Start; other code reaches this component through it.
	/// </summary>
	public static Shooting Instance;
	public Camera camera;
	[HideInInspector]
	public GameObject weaponCenter;
	public GameObject hitPointObject;
	public GameObject centroBersaglio;

	/// <summary>
	/// Hole objects created by aggiungiBuco; resetBuchi destroys them and starts a new list when
	/// the target changes.
	/// </summary>
	public List<GameObject> BuchiProiettili;
	public GameObject BucoPrefab;

	[Header("help")]
	public GameObject helpContainer;

	public bool DEBUGPhisics;

	/// <summary>
	/// Extra distance added to each trajectory step. Set per turn in calcolaTempoSparo, and set to
	/// zero in colpisce when the aim falls in the first step.
	/// </summary>
	public float trajectoryPowerUp;

	/// <summary>
	/// Added to each step's bullet speed when calcolaTempoSparo adds up flight time.
	/// </summary>
	public float speedPowerUp;

	GameObject currentObject;
	GameObject currenHit;

	/// <summary>
	/// Hidden sphere created once and reused each shot; it stands at the computed bullet position
	/// and casts the final ray.
	/// </summary>
	GameObject tjObject;
	/// <summary>
	/// Hidden marker reused each shot and moved to where the trajectory ray met a target.
	/// </summary>
	GameObject currenTjHit;

	/// <summary>
	/// Index i of trajectoryData and bulletSpeedData stands for the distance i times this value
	/// along the view direction.
	/// </summary>
	float distanceStep = 10;//distanza tra uno step di traiettoria e laltro

	/// <summary>
	/// The player's last hit, in texture pixels and in world space; on the opponent's turn colpisce
	/// places the hit marker and hole from these stored values.
	/// </summary>
	public static Vector2 hitpoint2;
	public static Vector3 hitpoint3;

	void Start ()
	{
		Instance = this;
		BuchiProiettili = new List<GameObject>();
	}
	void Update ()
	{

		if (GameManager.gamestate == GameState.play) {
			if (DataManager.Instance.CurrentScenarioData.weaponCat == CategoryMode.acog
				|| DataManager.Instance.CurrentScenarioData.weaponCat == CategoryMode.tele) {
			
				if (LevelManager.Instance.currentTarget != null) {
					RaycastHit hit;
					Vector3 hitPoint = new Vector3 (0, 0, 0);
					// If the ray misses, hitPoint and hit.point both stay at the zero vector, and
					// the tests below then measure from the world origin.
					if (Physics.Raycast (camera.transform.position, camera.transform.forward, out hit, 3000f)) {
						hitPoint = hit.point;
					} 
					helpContainer.SetActive (true);
					// The arrow stays visible only while the aim is more than twice the target's x
					// scale from the target centre; with scale 1.5 it hides within 3 units.
					if (Vector3.Distance (hit.point, LevelManager.Instance.currentTarget.transform.position) 
					 > (LevelManager.Instance.currentTarget.transform.localScale.x * 2)) {
					
						Vector3 diff = (LevelManager.Instance.currentTarget.transform.position - hitPoint).normalized;

						// Uses the view axis as forward and diff as up, so the arrow turns in the
						// screen plane until its up side points at the target.
						helpContainer.transform.rotation = Quaternion.LookRotation (Vector3.forward, diff);
					
					} else {
						helpContainer.SetActive (false);
					}
				
				} else {
					helpContainer.SetActive (false);
				} 
			} else {
				helpContainer.SetActive (false);
			}
		} else {
			helpContainer.SetActive (false);
		}
	}
	public void Shoot ()
	{
		// Both GameManager and WeaponManager must allow the shot; otherwise nothing changes.
		if (!GameManager.Instance.canShoot)
			return;
		if (!WeaponManager.Instance.canShoot)
			return;

		// Replay tick, shot animation and recoil run only on the player's turn. Recoil reads
		// bulletSpeedData[0], so at least one entry is needed here.
		if (GameManager.Instance.playerTurn) {
			ReplayManager.instance.setShotTick (0);
			ShootEffect.playShootAnimation ();
			RinculoAnimation.instance.StartLerping (WeaponManager.Instance.weapon.bulletSpeedData [0]);
		}

		GameManager.gamestate = GameState.shoting;
		GameUiManager.instance.disableUi ();
		// In the first tutorial step the UI is turned back on right after being turned off.
		if (TutorialManager.state == tutorialState.tut1) {
			AnaliticsManager.SendDesignEvent ("TUTORIAL:Step4_Fire");
			GameUiManager.instance.enableUi ();
		}
		// Scoring is deferred: gamestate stays shoting until the scheduled colpisce runs.
		calcolaTempoSparo ();
	}
	/// <summary>
	/// Runs through Invoke from calcolaTempoSparo. It works out whether the shot hit and its score,
	/// then ends the turn with GameManager.endTurn. Weapons with no trajectory data skip the ray
	/// work and end the turn as a miss with zero points.
	/// </summary>
	public void colpisce ()
	{
		bool haveIgnition = false;
		float punteggio = 0;
		GameObject cTarget = LevelManager.Instance.currentTarget;
		TargetObj tt = cTarget.GetComponent<TargetObj>();

		// Targets wider than unit x scale multiply the vertical drop by that scale; smaller ones
		// use 1.
		float esponente = 1;
		if (cTarget.transform.localScale.x > 1)
			esponente = cTarget.transform.localScale.x;

		if (WeaponManager.Instance.weapon.trajectoryData.Length > 0) {

			RaycastHit hit;
			Vector3 hitPoint = new Vector3 (0, 0, 0);
			if (Physics.Raycast (camera.transform.position, camera.transform.forward, out hit, 3000f)) {
				hitPoint = hit.point;
			}

			// Finds the first step j, from 1, whose distance j*distanceStep + trajectoryPowerUp is
			// past the aimed z, then uses the step before it. With step 10, power-up 0 and z 35, j
			// stops at 4 and k is 3. If no step is past z, k becomes the last index.
			int k = 0;
			int j = 0;
			j = 1;
			for (; j<WeaponManager.Instance.weapon.trajectoryData.Length;j++) {
				if( (j*distanceStep + trajectoryPowerUp )  > (int)(hitPoint.z)){
					break;
				}
			}
			k = j - 1;

			if (k >= WeaponManager.Instance.weapon.trajectoryData.Length)
				k = WeaponManager.Instance.weapon.trajectoryData.Length - 1;

			// Aim inside the first step drops the distance power-up from the position computed
			// below.
			if (k == 0)
				trajectoryPowerUp = 0;
			
			float CorWind = 0;

			// A negative trajectory value adds sideways drift of windPower × (-value/100)/9.8. For
			// example, value -50 with wind 2 gives 2 × 0.5/9.8 ≈ 0.102.
			if (WeaponManager.Instance.weapon.trajectoryData [k] < 0) {
				CorWind = LevelManager.Instance.windPower * ((-WeaponManager.Instance.weapon.trajectoryData [k] / 100) / 9.8f);
			}

			if (!tjObject) {
				tjObject = GameObject.CreatePrimitive (PrimitiveType.Sphere);
				tjObject.GetComponent<SphereCollider> ().enabled = false;
				tjObject.GetComponent<MeshRenderer> ().enabled = false;
				tjObject.name = "TJ OBLECT";
			}
			// Position is the camera's forward direction scaled to step k's distance minus 0.3,
			// measured from the world origin. It is then offset in world x by the wind drift and
			// in world y by value/100 × esponente.
			tjObject.transform.position = camera.transform.forward * (k * distanceStep + trajectoryPowerUp - 0.3f) +
			new Vector3 (CorWind, WeaponManager.Instance.weapon.trajectoryData [k] / 100 * esponente, 0);
			tjObject.transform.localScale = new Vector3 (1, 1, 1);
			tjObject.transform.localEulerAngles = new Vector3 (0, 0, 0);

			// When a next step exists, the sphere faces that step's point, so the ray follows the
			// trajectory's slope. On the last step it faces straight up.
			if (k < WeaponManager.Instance.weapon.trajectoryData.Length - 1) {
				float CorWind2 = 0;

				if (WeaponManager.Instance.weapon.trajectoryData [k + 1] < 0) {
					CorWind2 = LevelManager.Instance.windPower * ((-WeaponManager.Instance.weapon.trajectoryData [k + 1] / 100) / 9.8f);
				}
				tjObject.transform.LookAt (camera.transform.forward * ((k + 1) * distanceStep + trajectoryPowerUp)+
					new Vector3 (CorWind2, WeaponManager.Instance.weapon.trajectoryData [k + 1] / 100 * esponente, 0));
			} else {
				
				float CorWind2 = 0;
				if (WeaponManager.Instance.weapon.trajectoryData [k] < 0) {
					CorWind2 = LevelManager.Instance.windPower * ((-WeaponManager.Instance.weapon.trajectoryData [k] / 100) / 9.8f);
				}

				tjObject.transform.LookAt (tjObject.transform.position + Vector3.up);
			}
			// Casts up to 100 units along the sphere's facing; only an object tagged target is
			// scored.
			if (Physics.Raycast (tjObject.transform.position, tjObject.transform.forward, out hit, 100)) {
				Debug.DrawLine (tjObject.transform.position, hit.point, Color.yellow);
				if (hit.transform.gameObject.tag == "target") {


					if (!currenTjHit) {
						currenTjHit = GameObject.CreatePrimitive (PrimitiveType.Sphere);
						currenTjHit.name = "CURRENT HIT";
						currenTjHit.GetComponent<SphereCollider> ().enabled = false;
						currenTjHit.GetComponent<MeshRenderer> ().enabled = false;
					}
				
					currenTjHit.transform.position = hit.point;
					currenTjHit.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
					currenTjHit.transform.localEulerAngles = new Vector3 (0, 0, 0);



					haveIgnition = true;




					// Reads the target's emission map at the hit's UV scaled to pixels.
					// textureCoord is filled only for mesh colliders, and GetPixel needs a
					// readable texture.
					Texture2D texture = hit.transform.GetComponent<Renderer> ().material.GetTexture ("_EmissionMap") as Texture2D;

					Vector2 pixelUV = hit.textureCoord;


					pixelUV.x *= texture.width;
					pixelUV.y *= texture.height;


					Color getColor = texture.GetPixel ((int)pixelUV.x, (int)pixelUV.y);

					// Transparent black counts as a miss and black with some alpha as a hit worth
					// zero. Any other colour is scored by ColoreToPoint2 from its red and green.
					if (getColor.a == 0 && getColor.b == 0 && getColor.g == 0 && getColor.r == 0) {
						haveIgnition = false;
						punteggio = 0;
					} else if ( getColor.b == 0 && getColor.g == 0 && getColor.r == 0 ) {
						haveIgnition = true;
						punteggio = 0;
					} else {


						punteggio = ColoreToPoint2 (getColor, tt.targetData.baseData);
						// With decimals, ColoreToPointDecimal adds a fraction from blue, cut as
						// text to the allowed digits. For example, "0.4567" with 2 decimals is
						// longer than 4 characters and becomes "0.45".
						if (tt.targetData.baseData.decimalpoints > 0) {
							float moltiplicatore = Mathf.Pow (10, (float)tt.targetData.baseData.decimalpoints);
							float decimalbase = ColoreToPointDecimal (getColor);
							string stringdecimbase = "" + decimalbase;
							if (stringdecimbase.Length > tt.targetData.baseData.decimalpoints + 2) {
								stringdecimbase = stringdecimbase.Remove(tt.targetData.baseData.decimalpoints + 2);
							}
							float newdecim = float.Parse (stringdecimbase);
							float newpunteggio = punteggio + newdecim;
							punteggio = newpunteggio;
							if (punteggio < 0) {
								punteggio = 0;
							}
							if (GameManager.Instance.playerTurn) {
								// With decimals, a score up to 0.9 below zone1point still counts
								// as a perfect centre.
								if (punteggio >= (TargetBaseData.objectList [tt.targetId].zone1point - 0.9f)) {
									AnaliticsManager.SendDesignEvent ("SH_SINGLE:MatchDetails:PerfectCenter");
									PlayerData.Instance.perfectHit += 1;
								}
							}
						} else {
							if (punteggio < 0) {
								punteggio = 0;
							}
							if (GameManager.Instance.playerTurn) {
								if (punteggio >= (TargetBaseData.objectList [tt.targetId].zone1point)) {
									AnaliticsManager.SendDesignEvent ("SH_SINGLE:MatchDetails:PerfectCenter");
									PlayerData.Instance.perfectHit += 1;
								}
							}
						}
					}
					// Holes appear only where the pixel alpha is nonzero, and targhetHit counts
					// only player hits that scored above zero.
					if (GameManager.Instance.playerTurn) {
					
						HitPointManager.Instance.setHitPosition (new Vector3 (pixelUV.x, pixelUV.y, 0), texture.width);
						HitPointManager.Instance.setHitPosition (new Vector3 (pixelUV.x, pixelUV.y, 0), texture.width);


						hitpoint2 = new Vector2 (pixelUV.x, pixelUV.y);
						hitpoint3 = hit.point;
						if (getColor.a != 0) {
							aggiungiBuco (hit.point);
							if (GameManager.Instance.playerTurn) {
								if(punteggio > 0){
									PlayerData.Instance.targhetHit ++;
								
								}
							}
						}
					} else {
					
						HitPointManager.Instance.setHitPosition (new Vector3 (hitpoint2.x, hitpoint2.y, 0), texture.width);

						if (getColor.a != 0) {
							aggiungiBuco (new Vector3 (hitpoint3.x, hitpoint3.y, hitpoint3.z));
						}
					}
				}

			}
		}
		// Fires on any turn without a target hit, player or opponent.
		if (!haveIgnition) {
			AnaliticsManager.SendDesignEvent ("SH_SINGLE:MatchDetails:Miss");
		}

		GameManager.Instance.endTurn (haveIgnition, punteggio, false);

	}

	/// <summary>
	/// Loads this turn's range power-ups for whoever is shooting. It then adds up flight time to
	/// the aimed distance and schedules colpisce after that time, but never sooner than 0.5
	/// seconds.
	/// </summary>
	public void calcolaTempoSparo ()
	{

		if (GameManager.Instance.playerTurn) {
			trajectoryPowerUp = WeaponManager.Instance.playerWeapon.weaponRangeData.trajectoryup;
			speedPowerUp = WeaponManager.Instance.playerWeapon.weaponRangeData.speedup;
		} else {
			trajectoryPowerUp = WeaponManager.Instance.opponentWeaponData.weaponRangeData.trajectoryup;
			speedPowerUp = WeaponManager.Instance.opponentWeaponData.weaponRangeData.speedup;
		}



		float tempo = 0;
		if (WeaponManager.Instance.weapon.bulletSpeedData.Length > 0) {
			RaycastHit hit;
			Vector3 hitPoint = new Vector3 (0, 0, 0);

			// This ray points from the camera toward the gun sprite's position, not along the
			// camera's forward.
			if (Physics.Raycast (camera.transform.position,
			        WeaponManager.Instance.gunSprite.gameObject.transform.position - camera.transform.position,
			        out hit, 3000f)) {
				hitPoint = hit.point;
			}
			// Each full step j below the aimed step adds distanceStep/(speed[j] + speedPowerUp).
			// For example, z 25 gives i = 2, and speeds 800 and 790 give 10/800 + 10/790 ≈ 0.025
			// s, so the 0.5 s floor applies.
			int i = (int)(hitPoint.z / distanceStep);
			if (i >= WeaponManager.Instance.weapon.bulletSpeedData.Length)
				i = WeaponManager.Instance.weapon.bulletSpeedData.Length - 1;
			for (int j=0; j<i; j++) {
				tempo = tempo + (distanceStep / (WeaponManager.Instance.weapon.bulletSpeedData [j] + speedPowerUp));
			}
		}
		if (tempo < 0.5f) {
			Invoke ("colpisce", 0.5f);
		} else {
			Invoke ("colpisce", tempo);	
		}

	}

	/// <summary>
	/// Red/20 plus blue/100; red 100 and blue 50 give 5.5.
	/// </summary>
	float calcolaPunteggio (float red, float blue)
	{
		float t_punti = 0;
		t_punti = red / 20 + blue / 100;
		return t_punti;
	}

	/// <summary>
	/// First looks for an exact, case-insensitive hex match among zoneColor. It then falls back to
	/// the first entry within 40/255 on each of R, G and B, and returns 0 if neither matches.
	/// zonePoint must line up index by index with zoneColor.
	/// </summary>
	float ColoreToPoint (Color c, TargetBaseData targetBaseData)
	{
		float t_punti = 0;

		bool trovato = false;
		int i = 0;
		foreach (string t_color in targetBaseData.zoneColor) {
			if (t_color.ToLower () == ToRGBHex (c).ToLower ()) {
				t_punti = targetBaseData.zonePoint [i];
				trovato = true;
				break;
			}
			i++;
		}

		if (trovato) {
			return t_punti;
		}


		i = 0;
		foreach (string t_color in targetBaseData.zoneColor) {
			string actualstring = t_color.Replace("#", string.Empty);

			Color newcolor = HexToColor (actualstring);

			if (comparecolor (c, newcolor)) {
				t_punti = targetBaseData.zonePoint [i];
				break;
			}
			i++;
		}


		return t_punti;
	}

	/// <summary>
	/// Same lookup as ColoreToPoint but on red and green only, with blue written as 00. This leaves
	/// blue free for the decimal part.
	/// </summary>
	float ColoreToPoint2 (Color c, TargetBaseData targetBaseData)
	{
		float t_punti = 0;

		bool trovato = false;
		int i = 0;
		foreach (string t_color in targetBaseData.zoneColor) {
			if (t_color.ToLower () == ToRGBHex2 (c).ToLower ()) {
				t_punti = targetBaseData.zonePoint [i];
				trovato = true;
				break;
			}
			i++;
		}

		if (trovato) {
			return t_punti;
		}


		i = 0;
		foreach (string t_color in targetBaseData.zoneColor) {
			string actualstring = t_color.Replace("#", string.Empty);

			Color newcolor = HexToColor (actualstring);

			if (comparecolor2 (c, newcolor)) {
				t_punti = targetBaseData.zonePoint [i];
				break;
			}
			i++;
		}


		return t_punti;
	}

	/// <summary>
	/// Maps blue linearly: (b - 0.9019608)/0.09803921 × 0.99. b at that lower constant gives 0, b =
	/// 1 gives about 0.99, and lower blue gives a negative value.
	/// </summary>
	float ColoreToPointDecimal (Color c)
	{
		float t_punti = 0;

		float colorcode = c.b;

		t_punti = (colorcode - 0.9019608f) / 0.09803921f;

		float newpoint = t_punti * 99;


		Debug.Log ("" + c.b + " " + colorcode + " " + t_punti + " " + newpoint);


		return newpoint / 100;
	}

	/// <summary>
	/// True when R, G and B are each within 40/255 of the base colour, bounds included; alpha is
	/// ignored.
	/// </summary>
	public static bool comparecolor (Color checkColor, Color basecolor)
	{
		float rangebase = 40f / 255;

		bool Rrgb = checkColor.r >= (basecolor.r - rangebase) && checkColor.r <= (basecolor.r + rangebase);
		bool Grgb = checkColor.g >= (basecolor.g - rangebase) && checkColor.g <= (basecolor.g + rangebase);
		bool Brgb = checkColor.b >= (basecolor.b - rangebase) && checkColor.b <= (basecolor.b + rangebase);

		return Rrgb && Grgb && Brgb;
	}
	/// <summary>
	/// Same range test on red and green only.
	/// </summary>
	public static bool comparecolor2 (Color checkColor, Color basecolor)
	{
		float rangebase = 40f / 255;

		bool Rrgb = checkColor.r >= (basecolor.r - rangebase) && checkColor.r <= (basecolor.r + rangebase);
		bool Grgb = checkColor.g >= (basecolor.g - rangebase) && checkColor.g <= (basecolor.g + rangebase);


		return Rrgb && Grgb;
	}
	/// <summary>
	/// Upper-case #RRGGBB; callers lower-case both sides before comparing.
	/// </summary>
	public static string ToRGBHex (Color c)
	{
		return string.Format ("#{0:X2}{1:X2}{2:X2}", ToByte (c.r), ToByte (c.g), ToByte (c.b));
	}

	public static string ToRGBHex2 (Color c)
	{
		return string.Format ("#{0:X2}{1:X2}00", ToByte (c.r), ToByte (c.g));
	}

	/// <summary>
	/// Clamps to 0..1, then truncates, so 0.999 becomes 254, not 255.
	/// </summary>
	private static byte ToByte (float f)
	{
		f = Mathf.Clamp01 (f);
		return (byte)(f * 255);
	}


	/// <summary>
	/// Expects at least six hex digits with no # and returns an opaque colour. A shorter or non-hex
	/// string throws.
	/// </summary>
	private Color HexToColor (string hex)
	{
		byte r = byte.Parse (hex.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse (hex.Substring (2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse (hex.Substring (4, 2), System.Globalization.NumberStyles.HexNumber);
		return new Color32 (r, g, b, 255);
	}

	/// <summary>
	/// Spawns an active, unrotated copy of BucoPrefab at the given world position.
	/// </summary>
	public void aggiungiBuco (Vector3 pos)
	{
		GameObject tempbuco = Instantiate (BucoPrefab, pos, Quaternion.identity);
		tempbuco.name = "bucox";
		tempbuco.SetActive (true);
		BuchiProiettili.Add (tempbuco);
	}

	/// <summary>
	/// Acts only from the second turn on, with targetsList indexed by turnNumber. Holes are cleared
	/// when the new target has moved, or when it stands in the same place with a different
	/// targetId.
	/// </summary>
	public void resetBuchi ()
	{
		int i = GameManager.Instance.turnNumber;
		if (i > 0) {
			if (LevelManager.Instance.targetsList [i].transform.position == LevelManager.Instance.targetsList [i - 1].transform.position) {
				if (LevelManager.Instance.targetsList [i].GetComponent<TargetObj> ().targetId != LevelManager.Instance.targetsList [i - 1].GetComponent<TargetObj> ().targetId) {
					
					foreach (GameObject g in BuchiProiettili) {
						Destroy (g);
					}
					BuchiProiettili = new List<GameObject> ();
				}

			} else {

				foreach (GameObject g in BuchiProiettili) {
					Destroy (g);
				}
				BuchiProiettili = new List<GameObject> ();
			}
		}
	}


}
