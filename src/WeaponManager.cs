/*
 * Sets up the gun and scope shown under the main camera and copies the chosen weapon's stats into
 * public fields for other gameplay code. createWapon does this for the local player; in training
 * mode it uses the trial weapon when one is set, and it falls back to fixed stats when there is no
 * equipped weapon. setOpponentWeapon does the same for the opponent's weapon. Like changeWeapon,
 * it switches the game into animation state with shooting and UI disabled, and
 * endChangeWeaponAnimation returns to play. loadWeaponSprite, called by createWapon and
 * setOpponentWeapon, fetches sight, muzzle and sound assets and sets sightData, which the scope
 * material depends on.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{

	/// <summary>
	/// Assigned in Start, so it is null until this component's Start has run.
	/// </summary>
	public static WeaponManager Instance;
	public float precision;
	public float time;
	public float power;
	public int zoom;
	public int consume;
	public int respiro;
	public int bulletOffset;
	public GameObject mainCamera;
	public GameObject Gun;
	[HideInInspector]
	public  GameObject scopeObject;
	[HideInInspector]
	public  Camera scopeCamera;
	[HideInInspector]
	public  Camera scopeCameraBack;
	[HideInInspector]
	public  SpriteRenderer gunSprite;

	public GameObject[] GunArray;
	
	public WeaponData weapon;
	public PlayerWeaponData playerWeapon ;
	
	public SightData sightData;
	
	public bool isWeaponCreate;
	
	/// <summary>
	/// Cleared while a weapon change animation runs and set again by endChangeWeaponAnimation.
	/// </summary>
	public bool canShoot = true;

	public Material[] scopeMaterial;
	public PlayerWeaponData opponentWeaponData;


	void Start ()
	{
		Instance = this;
		isWeaponCreate = false;
	
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		// Without a DataManager, the scope camera is turned every frame to face the sight sprite.
		if (!DataManager.Instance) {
			if (scopeCamera != null) {
				scopeCamera.transform.LookAt (gunSprite.transform.position);
			}
		}
	}
	
	
	public void createWapon ()
	{

	
		if (PlayerData.ecquippedWeaponData != null) {
		
		
			// In training mode, a non-empty tryWeaponId takes priority over the equipped weapon.
			// The trial weapon gets a new PlayerWeaponData built from its id and becomes
			// currentWeaponId.
			if (GameManager.gameMode == GameMode.training) {
				if (PlayerData.Instance.tryWeaponId != string.Empty) {
					PlayerData.Instance.currentWeaponId = PlayerData.Instance.tryWeaponId;
					playerWeapon =new PlayerWeaponData( PlayerData.Instance.tryWeaponId);
					weapon = DataManager.Instance.WeaponDataList [PlayerData.Instance.currentWeaponId];
				} else {
					PlayerData.Instance.currentWeaponId = PlayerData.Instance.ecquippedWeaponId;
					playerWeapon = PlayerData.ecquippedWeaponData;
					weapon = DataManager.Instance.WeaponDataList [PlayerData.Instance.currentWeaponId];
				}
			
			 
				
			} else {
				PlayerData.Instance.currentWeaponId = PlayerData.Instance.ecquippedWeaponId;
				playerWeapon = PlayerData.ecquippedWeaponData;
				weapon = DataManager.Instance.WeaponDataList [PlayerData.Instance.currentWeaponId];
			}
			

					
			// The gun is re-parented to the main camera and its local transform zeroed, so it
			// follows the view exactly.
			Gun.SetActive (true);
			Gun.transform.parent = mainCamera.transform;
			Gun.transform.localScale = new Vector3 (1, 1, 1);
			Gun.transform.localPosition = new Vector3 (0, 0, 0);
			Gun.transform.localEulerAngles = new Vector3 (0, 0, 0);

			scopeObject = Gun.transform.Find ("scope").gameObject;
			scopeCamera = Gun.transform.Find ("zoomedCamera").GetComponent<Camera> ();
			gunSprite = Gun.transform.Find ("scopeSprite").GetComponent<SpriteRenderer> ();
			// This has to run before the zoom branch below, because it sets sightData, whose
			// zoomMaskSize selects the scope material.
			loadWeaponSprite (weapon, gunSprite);

			Gun.GetComponent<Gun> ().startEnterAnimation ();

			precision = playerWeapon.precisionValue;
			LookAtMouse.instance.setSpeedPeso( WeaponPrecisionData.objectList[playerWeapon.precisionId]);
			time = playerWeapon.timeLevel;
			
			power = playerWeapon.rangeValue;
			// Power is floored at 1, so any zero or negative range value becomes 1.
			if (power <= 0) {
				power=1;
			}

			if (playerWeapon.zoomValue != 0) {
				scopeObject.GetComponent<MeshRenderer>().material=scopeMaterial[sightData.zoomMaskSize];
				scopeObject.SetActive (true);

				scopeCamera.gameObject.SetActive (true);
				scopeCameraBack = scopeCamera.transform.Find ("zoomedCameraback").GetComponent<Camera> ();
				// Field of view shrinks as zoom grows: zoomValue 3 gives 15 degrees on both scope
				// cameras. A zoomValue of 0 takes the other branch, which keeps 45 degrees and
				// hides the scope.
				scopeCamera.fieldOfView = 45 / (playerWeapon.zoomValue);
				scopeCameraBack.fieldOfView = 45 / (playerWeapon.zoomValue);
				
			} else {
				scopeCamera.fieldOfView = 45;
				if (scopeCameraBack) {
					scopeCameraBack.fieldOfView = 45;
				}
				
				scopeObject.SetActive (false);
				scopeCamera.gameObject.SetActive (false);
			}
			consume = playerWeapon.reliabilityValue;

			bulletOffset = weapon.bulletOffset;
			respiro = 0;

			// Debug PlayerPrefs flags override zoom and breath after the weapon's own values are
			// applied. The breath value is used as precision and, truncated, as respiro.
			if (PlayerPrefs.GetInt ("isdebugZoom") == 1) {
				float debugzoom = PlayerPrefs.GetFloat ("debugzoom");
				Debug.Log ("SET ZOOM DEBUG " + debugzoom);
				scopeCamera.fieldOfView = 45 / (debugzoom);
				if (scopeCameraBack) {
					scopeCameraBack.fieldOfView = 45 / (debugzoom);
				}
				
			}


			if (PlayerPrefs.GetInt ("isdebugBreath") == 1) {
				float debugbreath = PlayerPrefs.GetFloat ("debugbreath");
				Debug.Log ("SET BREATH DEBUG " + debugbreath);
				precision = debugbreath;
				respiro = (int)debugbreath;
				
			}
		} else {
			
			// In this branch the gun is placed under the camera but not activated, and fixed stats
			// are used: precision 0, time 30, power 100, consume 1 and no zoom.
			Debug.Log ("ERRORE ECQUIPPED WEAPON CARICATA ARMA DEFAULT  ");
			Gun.transform.parent = mainCamera.transform;
			Gun.transform.localScale = new Vector3 (1, 1, 1);
			Gun.transform.localPosition = new Vector3 (0, 0, 0);
			Gun.transform.localEulerAngles = new Vector3 (0, 0, 0);

			scopeObject = Gun.transform.Find ("scope").gameObject;
			scopeCamera = Gun.transform.Find ("zoomedCamera").GetComponent<Camera> ();
			// scopeCameraBack is looked up only while the scope camera is active; otherwise any
			// earlier reference is kept.
			if (scopeCamera.isActiveAndEnabled) {
				scopeCameraBack = scopeCamera.transform.Find ("zoomedCameraback").GetComponent<Camera> ();
			}
			gunSprite = Gun.transform.Find ("scopeSprite").GetComponent<SpriteRenderer> ();
			// With no weapon set before there is no sight to load; the default stats below still apply.
			if (weapon != null) {
				loadWeaponSprite (weapon, gunSprite);
			}
			
			
			
			precision = 0f;
			time = 30f;
			
			power = 100;
			if (power <= 0) {
				power=1;
			}
			zoom = 0;
			consume =1;
			
			bulletOffset = 0;
			respiro = 0;
		}
		isWeaponCreate = true;
	
	}
	
	/// <summary>
	/// Toggles the scope mesh and its camera together, based on whether the mesh is currently
	/// active.
	/// </summary>
	public void toggleScope ()
	{
		if (scopeObject.activeInHierarchy) {
			scopeObject.SetActive (false);
			scopeCamera.gameObject.SetActive (false);
		} else {
			scopeObject.SetActive (true);
			scopeCamera.gameObject.SetActive (true);
		}
	}
	
	/// <summary>
	/// Only the time stat changes here; the rest of the weapon setup stays as it was.
	/// </summary>
	public void changeWeapon (WeaponData wData)
	{
		time = wData.time;
		startChangeWeaponAnimation ();
	
	}

	public void startChangeWeaponAnimation (){
		GameManager.gamestate = GameState.animation;
		GameUiManager.instance.disableUi ();
		canShoot = false;
	}

	/// <summary>
	/// The opponent's gun sits one unit lower under the camera, and Shooting's weaponCenter points
	/// at the sight sprite. Whether the scope is shown depends on weapon.zoom from WeaponData,
	/// while the field of view uses zoomValue from PlayerWeaponData.
	/// </summary>
	public void setOpponentWeapon (PlayerWeaponData wData)
	{
		time = wData.timeLevel;
		GameManager.gamestate = GameState.animation;
		GameUiManager.instance.disableUi ();
		canShoot = false;

		Gun.transform.parent = mainCamera.transform;
		Gun.transform.localScale = new Vector3 (1, 1, 1);
		Gun.transform.localPosition = new Vector3 (0, -1, 0);
		Gun.transform.localEulerAngles = new Vector3 (0, 0, 0);

	


	scopeObject = Gun.transform.Find ("scope").gameObject;
		scopeCamera = Gun.transform.Find ("zoomedCamera").GetComponent<Camera> ();
		gunSprite = Gun.transform.Find ("scopeSprite").GetComponent<SpriteRenderer> ();
		
		Shooting.Instance.weaponCenter=gunSprite.gameObject;
			

		Gun.GetComponent<Gun> ().startEnterAnimation ();
	

	
		weapon = DataManager.Instance.WeaponDataList [wData.weaponId];
		playerWeapon = wData;
		power = playerWeapon.rangeValue;
		if (power <= 0) {
			power=1;
		}
		precision = playerWeapon.precisionValue;


		loadWeaponSprite (weapon, gunSprite);
		
		if (weapon.zoom != 0) {
			scopeObject.GetComponent<MeshRenderer>().material=scopeMaterial[sightData.zoomMaskSize];
			scopeObject.SetActive (true);
			
			scopeCamera.gameObject.SetActive (true);
			scopeCamera.fieldOfView = 45 / (playerWeapon.zoomValue);
			scopeCameraBack = scopeCamera.transform.Find ("zoomedCameraback").GetComponent<Camera> ();
			if (scopeCameraBack) {
			scopeCameraBack.fieldOfView = 45 / (playerWeapon.zoomValue);
			}
		} else {
			scopeCamera.fieldOfView = 45;
			if (scopeCameraBack) {
				scopeCameraBack.fieldOfView = 45;
			}
			
			scopeObject.SetActive (false);
			scopeCamera.gameObject.SetActive (false);
		}

		respiro = 0;
		bulletOffset = weapon.bulletOffset;


		
	}
	
	/// <summary>
	/// On the player's turn, this re-enables the UI and, outside training, starts replay recording.
	/// On the opponent's turn, it lets shooting resume and advances GameManager with nextTick.
	/// </summary>
	public void endChangeWeaponAnimation ()
	{
		GameManager.gamestate = GameState.play;
		if (GameManager.Instance.playerTurn) {
			if(GameManager.gameMode!=GameMode.training){
				ReplayManager.instance.StartRecording();
			}
			GameUiManager.instance.enableUi ();
			canShoot = true;
		} else {
			
			this.canShoot = true;
			GameManager.Instance.nextTick ();
			
		}
		
	}
	
	/// <summary>
	/// The weapon category picks the asset bundle: iron, tele and acog read from "ironweapons",
	/// "teleweapons" and "acogweapons". Any other category loads nothing but still positions the
	/// sprite and the muzzle. The muzzle is the first MyMuzzleEffect found in the scene.
	/// </summary>
	public void loadWeaponSprite (WeaponData weaponData, SpriteRenderer sprite)
	{
		sightData = SightData.objectList [weaponData.sighticon];
		MyMuzzleEffect muzzle = Object.FindObjectOfType<MyMuzzleEffect> ();
		switch (weaponData.category) {
			case CategoryMode.iron:{
				StartCoroutine (LoadAssetBundles.insance.setSprite ("ironweapons", sightData.icon, sprite));
				if (sightData.muzleicon != string.Empty) {
					StartCoroutine (LoadAssetBundles.insance.setSprite ("ironweapons", sightData.muzleicon, muzzle.sprite));
				}
				if (weapon.sfx != string.Empty) {
					StartCoroutine (LoadAssetBundles.insance.setAudioEffect ("ironweapons", weapon.sfx, AudioManager.instance.shoot_sfx));

				}
				break;
			}
			case CategoryMode.tele:{
				StartCoroutine (LoadAssetBundles.insance.setSprite ("teleweapons", sightData.icon, sprite));
				if (sightData.muzleicon != string.Empty) {
					StartCoroutine (LoadAssetBundles.insance.setSprite ("teleweapons", sightData.muzleicon, muzzle.sprite));
				}
				if (weapon.sfx != string.Empty) {
					StartCoroutine (LoadAssetBundles.insance.setAudioEffect ("teleweapons", weapon.sfx, AudioManager.instance.shoot_sfx));
					
				}
				break;
			}
			case CategoryMode.acog:{
				
				StartCoroutine (LoadAssetBundles.insance.setSprite ("acogweapons", sightData.icon, sprite));
				if (sightData.muzleicon != string.Empty) {
					StartCoroutine (LoadAssetBundles.insance.setSprite ("acogweapons", sightData.muzleicon, muzzle.sprite));
				}
				if (weapon.sfx != string.Empty) {
					StartCoroutine (LoadAssetBundles.insance.setAudioEffect ("acogweapons", weapon.sfx, AudioManager.instance.shoot_sfx));
					
				}
				break;
			}
		}
				

		// Positions this.gunSprite, not the sprite argument, from the sight's center point, scaled
		// and divided by 100. center_x 200 at scale 1 gives x 0.56; center_y 300 at scale 2 gives
		// y 0.88; a center of 256,256 gives 0 for both.
		float xposition = (256 - sightData.center_x) * this.gunSprite.transform.localScale.x / 100;
		float yposition = ((sightData.center_y - 256) * this.gunSprite.transform.localScale.y / 100);
		this.gunSprite.transform.localPosition = new Vector3 (xposition, yposition, 0.35f);
		
		muzzle.setMuzle (sightData.muzleicon, new Vector2 (sightData.muzleposx, sightData.muzleposy), sightData.muzletime);

	}


	int scopeSizeIndex=0;
	/// <summary>
	/// Cycles the scope material through indices 0..2. The label shows the index before it is
	/// incremented, so the label scopeSize0 goes with material 1.
	/// </summary>
	public void changescopesize(){
		
		UIButton.current.GetComponentInChildren<UILabel>().text="scopeSize"+scopeSizeIndex;
		scopeSizeIndex++;
			if(scopeSizeIndex>=3){
			scopeSizeIndex =0;
			}
		scopeObject.GetComponent<MeshRenderer>().material=scopeMaterial[scopeSizeIndex];

	}

	int debugWeaponIndex=0;
	/// <summary>
	/// Moves to the next weapon in the dictionary's enumeration order, wrapping to the first after
	/// the last, and passes it to changeWeapon, which only updates time and starts the change
	/// animation.
	/// </summary>
	public void DEBUGchangeweapon(){
		
		debugWeaponIndex++;
		if(debugWeaponIndex>=DataManager.Instance.WeaponDataList.Values.Count){
			debugWeaponIndex=0;
		}
		int index = 0;
		WeaponData wData= weapon;
		foreach (WeaponData w in DataManager.Instance.WeaponDataList.Values) {
			wData=w;
			if(index==debugWeaponIndex){
				break;
			}
			index++;
			}
		
		
		changeWeapon( wData);

	}
}
