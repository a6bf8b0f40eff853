/*
 * Drives the in-match HUD as a singleton that other scripts reach through the static instance, for
 * example HitPointManager hiding timerBar. It shows turn banners, the pause, settings, debug and
 * error panels, the wind and zero-range readouts, and a row of score markers per side. Start runs
 * checkLevel, which waits until the level has loaded; SetTargetScore then fills the names, levels
 * and XP bars and builds one marker per target. After that, setStart and setPoints take a turn
 * index into those marker lists to highlight the current target and record its result.
 * IsOverButton is shared state, raised while a panel is open or a button reports hover.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUiManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, and assigned again in Start when DataManager.Instance exists.
    /// </summary>
    public static GameUiManager instance;
    public static bool isErrorReplay;

    [Header("panel")]
    public GameObject PnlMainUi;
    public GameObject pnlPause, pnlError;
    public GameObject pnlEndTut1;
    [Header("animation")]
    public GameObject pnlAnimation;

    [Header("uiGamoObject")]
    public GameObject PlayerUi;
    public GameObject timerBar;
    public UI2DSprite timerBarFill;
    public UILabel lblTime;

    [Header("DEBUG")]
    public GameObject pnldebug;	
	public GameObject pnlSettings;

    [Header("topBar")]
    public GameObject btnPause;
    public GameObject Posta;
    public UILabel lblPosta, lblWind;
    public GameObject windIcon;


    [Header("player1")]
    public UILabel lblScoreP1;
    public UI2DSprite sprUserImageP1;
    public GameObject btnShoot;
    public UI2DSprite BarFiller01; // > xp
    public UILabel lblPlayerLevel;
    public UILabel lblPlayerXP;
    public UILabel lblPlayerName;

    [Header("player2")]
    public UILabel lblScoreP2;
    public UI2DSprite sprUserImageP2;
    public UI2DSprite BarFiller02; // > xp
    public UILabel lblOpponentLevel;
    public UILabel lblOpponentXP;
    public UILabel lblOpponentName;

	/// <summary>
	/// Player markers, one per entry of LevelManager.Instance.targetsList and in the same order, so
	/// setStart and setPoints can index them by turn number.
	/// </summary>
	List<GameObject> prefabList01=new List<GameObject>();
	[Header("ScoreHolderPlayer01")]	
	public GameObject pointPrefab01;
	public GameObject totalHolder01;
	public UIGrid _GridHolder01;
    public TweenAlpha PlayerHolder;

	/// <summary>
	/// Opponent counterpart of prefabList01. It is filled only in VS mode and stays empty
	/// otherwise.
	/// </summary>
	List<GameObject> prefabList02=new List<GameObject>();
	[Header("ScoreHolderPlayer02")]	
	public GameObject pointPrefab02;
    public GameObject totalHolder02;
	public UIGrid _GridHolder02;
    public TweenAlpha OpponentHolder;

    [Header("zero range")]
    public GameObject zeroRange;
    public UILabel lblZzeroRange;

    [HideInInspector]
    public bool IsOverButton;

    bool PlayerTurns=false;
    /// <summary>
    /// Becomes true only at the end of SetTargetScore, once every marker row has been built.
    /// </summary>
    bool GameIsReady=false;
    public static string ErrorReplayString=String.Empty;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
		if(DataManager.Instance!=null)
        {
            instance = this;
        }

        // The first tutorial step strips the HUD down to the player's own marker row, hiding the
        // Posta display, the pause button, the opponent row, the timer bar and the parent of the
        // wind icon.
        if(TutorialManager.state==tutorialState.tut1)
        {
            AnaliticsManager.SendDesignEvent("TUTORIAL:Step2_InGame");
            Posta.SetActive(false);
            btnPause.SetActive(false);
            PlayerHolder.gameObject.SetActive(true);
            OpponentHolder.gameObject.SetActive(false);
            timerBar.SetActive(false);
            windIcon.transform.parent.gameObject.SetActive(false);
       
            // Both branches start checkLevel, so the labels and markers are filled only after the
            // level has loaded.
            StartCoroutine(checkLevel());

            

        }
        else
        {
            btnPause.SetActive(true);

            if (TutorialManager.state == tutorialState.tut2)
            {
                AnaliticsManager.SendDesignEvent("TUTORIAL:Step7_Match");
            }

            StartCoroutine(checkLevel());
            // Resets the static pause flag so the match begins unpaused.
            GameManager.isPause = false;

            // Each profile image is applied only when it exists; otherwise the sprite already on
            // the widget is kept.
            if (PlayerData.Instance.profileImage != null)
            {
               sprUserImageP1.sprite2D = PlayerData.Instance.profileImage;
            }
            if (DataManager.Instance.CurrentOpponentData.profileImage != null)
            {
               sprUserImageP2.sprite2D = DataManager.Instance.CurrentOpponentData.profileImage;
            }
        }
	}
	
    // Update is called once per frame
    void Update ()
    {

    }

    public void togglePausePanel()
    {
        // The panel's current visibility decides the direction, and GameManager.isPause and
        // IsOverButton follow it. The audio is paused separately by onPauseClick before it calls
        // here.
        if(pnlPause.activeInHierarchy)
        {
            GameManager.isPause = false;
			IsOverButton=false;
            pnlPause.SetActive(false);
        }
        else
        {
            GameManager.isPause = true;
			IsOverButton=true;
            pnlPause.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the pause panel whatever its state and resumes audio. When sound effects are on, it
    /// restarts the player loop only on the player's turn, replays the scenario music if there is
    /// any, and stops the menu loop.
    /// </summary>
    public void removePausePanel()
    {
        GameManager.isPause = false;
        IsOverButton = false;
        pnlPause.SetActive(false);

        AudioManager.instance.unPausaAudio();
        if (AudioManager.sfxOn)
        {
            if (GameManager.Instance.playerTurn)
            {
                AudioManager.playEffectLoop("scenario_playerLoop");
            }

            if (AudioManager.instance.scenario_music != null)
            {
                AudioManager.instance.scenario_music.gameObject.SetActive(true);
                AudioManager.instance.scenario_music.Play();
            }

            AudioManager.stopEffectLoop("Menu_Loop");
        }



    }

    public void toggleDebugPanel()
    {
		// The debug and settings panels exclude each other, so opening either one first hides the
		// other.
		pnlSettings.SetActive(false);
		if(pnldebug.activeInHierarchy)
        {
            pnldebug.SetActive(false);
        }
        else
        {
            pnldebug.SetActive(true);
        }
    }

	/// <summary>
	/// Unlike the debug toggle, this also drives IsOverButton. When the panel opens, it calls
	/// abilita on the first PnlSettingsHandler found in the scene.
	/// </summary>
	public void toggleSettingsPanel()
	{	
		pnldebug.SetActive(false);
		if(pnlSettings.activeInHierarchy)
		{			
            IsOverButton = false;

			pnlSettings.SetActive(false);
		}
		else
		{           
            IsOverButton = true;

			pnlSettings.SetActive(true);
			FindObjectOfType<PnlSettingsHandler>().abilita();
		}

	}

    public void showBeginTurn(bool playerturn)
    {        
        // Both sides hide the timer bar before their banner animation; only the animation that
        // runs differs.
        if (playerturn)
        {                    
			 timerBar.SetActive(false);
            PnlAnimation.instance.runBeginPlayerTurnAnimation();
        }
        else
        {
			timerBar.SetActive(false);
            PnlAnimation.instance.runBeginOpponentTurnAnimation();
        }      
    }


    public void showEndMatch()
    {
		timerBar.SetActive(false);
        PnlAnimation.instance.runEndMatchAnimation();
    }


    public void onPauseClick()
    {
        AudioManager.playEffect("Click_generic");
        AudioManager.stopEffectLoop("scenario_playerLoop");

        GameObject gameObj = GameObject.Find("scenario_ambient_music");
        if (gameObj != null)
        {
            gameObj.GetComponent<AudioSource>().Pause();
        }

        AudioManager.instance.pausaAudio();


        togglePausePanel();
    }



    public void onScopeClick()
    {
        // A field of view at or below 1 is set back to 6 first, so the toggle never starts from
        // that narrow a zoom.
        if(WeaponManager.Instance.scopeCamera.fieldOfView<=1)
        {
            WeaponManager.Instance.scopeCamera.fieldOfView = 6f;
        }
        WeaponManager.Instance.toggleScope();
    }


    public void onShootClick()
    {
        // A shot is fired only in GameState.play, and only on the player's turn or when replays
        // are not used. Each accepted shot also adds one to PlayerData.Instance.totalShoot.
        if ((GameManager.Instance.playerTurn || !GameManager.useReplay))
        {

            if(GameManager.gamestate==GameState.play)
            {
                PlayerData.Instance.totalShoot++;
                Shooting.Instance.Shoot();
            }

        }

    }

	public void  setWindPower(float windPower)
	{
		string text= LocalizedString.GetText("lbl_wind");		
		// The value is shown with one decimal and then the localized label, so -2.345 is shown as
		// "-2.3" followed by that label.
		lblWind.text=string.Empty+windPower.ToString("F1")+" "+text;

        // A negative wind turns the icon to 90 degrees on Z, while zero or a positive wind turns
        // it to -90.
        if (windPower < 0)
        {
            windIcon.transform.eulerAngles = new Vector3(0, 0, 90);
        }
        else
        {
            windIcon.transform.eulerAngles = new Vector3(0, 0, -90);
        }
	}

    public void setTurn(bool playerTurn)
    {
        // On the player's turn, enableUi starts the player loop, clears IsOverButton and shows the
        // controls. On the opponent's turn, disableUi hides them and stops the loop.
        if (playerTurn)
        {
            enableUi();
        }
        else
        {
            disableUi();
        }
    }

    public void setStartValue()
    {

    }

    public void onOverButton()
    {
        IsOverButton = true;
    }

    public void onExitOverButton()
    {
        IsOverButton = false;
    }


    public void disableUi()
    {
        hidePlayerUI();
        AudioManager.stopEffectLoop("scenario_playerLoop");
    }

    public void enableUi()
    {
        AudioManager.playEffectLoop("scenario_playerLoop");
        IsOverButton = false;
        showPlayerUi();
    }

    public void showPlayerUi()
    {       
        PlayerUi.SetActive(true);
    }
    public void hidePlayerUI()
    {
        PlayerUi.SetActive(false);
        // The zero-range warning is hidden here as well, because setZeroRAngeText only ever shows
        // it.
        zeroRange.SetActive(false);
    }

    public void setZeroRAngeText()
    {       
        // The warning appears only when the target's Z lies beyond the weapon's rangeValue.
        // Nothing here hides it when that condition no longer holds.
        if (LevelManager.Instance.currentTarget.transform.position.z > WeaponManager.Instance.playerWeapon.rangeValue)
        {
            zeroRange.SetActive(true);
            string text = LocalizedString.GetText("lbl_wea_info_03");
            string distance = LocalizedString.GetText("lbl_wea_txt_03");

            if (PlayerPrefs.GetInt("Metri") != 0)
            {
                distance = LocalizedString.GetText("lbl_wea_txt_03_y");
            }
            // Both values are truncated to int before subtracting, so rangeValue 300.7 and Z 450.2
            // give 300 - 450 = -150.
            int rangeToZero = (int)WeaponManager.Instance.playerWeapon.rangeValue- (int)LevelManager.Instance.currentTarget.transform.position.z;
            // When the Metri preference is non-zero, the unit key switches to the yard text, and
            // the number is multiplied by yardConversione and truncated again.
            if (PlayerPrefs.GetInt("Metri") != 0) rangeToZero = (int)(rangeToZero * DataManager.Instance.yardConversione);
            lblZzeroRange.text = text + ": " + rangeToZero + " " + distance;
        }
    }

    public void showErrorMessage(string error, int type)
    {
        //0 RETRY E ABANDON
        //1 CONTINUE E RETRY
        if (type == 0)
        {
            // Type 0 shows only the retry button, and any other value shows only the continue
            // button.
            pnlError.GetComponent<PnlErrorGame>().btnRetry.SetActive(true);
            pnlError.GetComponent<PnlErrorGame>().btnContinue.SetActive(false);
        }
        else
        {
            pnlError.GetComponent<PnlErrorGame>().btnRetry.SetActive(false);
            pnlError.GetComponent<PnlErrorGame>().btnContinue.SetActive(true);
        }


        // The message is set before the panel is activated.
        pnlError.GetComponent<PnlErrorGame>().errorMessage.text = error;
        pnlError.SetActive(true);       

    }

    IEnumerator checkLevel()
    {
        // Yields one frame at a time, because SetTargetScore needs a loaded targetsList to know
        // how many markers to build.
        while (LevelManager.Instance.isLevelLoaded == false)
        {
            yield return null;
        }

        SetTargetScore();
    }

    void SetTargetScore()
    {
        lblPosta.text = string.Empty + DataManager.Instance.CurrentScenarioData.prize;

        lblPlayerName.text = DataManager.Instance.playerData.name;
        lblPlayerLevel.text = string.Empty + DataManager.Instance.playerData.level;
        lblPlayerXP.text = DataManager.Instance.playerData.xpPoint + "/" + PlayerData.XpForLEvelUp(DataManager.Instance.playerData.level + 1);
        // The fill is current XP divided by the XP needed for the next level, so 150 out of 600
        // gives 0.25.
        float per = (float)DataManager.Instance.playerData.xpPoint / (float)PlayerData.XpForLEvelUp(DataManager.Instance.playerData.level+1);
        BarFiller01.fillAmount = per;

		for(int i=0;i<LevelManager.Instance.targetsList.Count;i++)
		{
			// Each marker starts at half alpha in the empty state and is named Tar plus its index.
			// Reposition runs once after the loop, so the grid lays out all the markers together.
			GameObject prefab=Instantiate(pointPrefab01,new Vector3(0,0,0), Quaternion.identity);
			prefab.transform.parent=_GridHolder01.transform;
            prefab.GetComponent<UI2DSprite>().color = new Color(1f,1f,1f,0.5f);
			prefab.transform.localScale=new Vector3(1,1,1);	
			prefab.GetComponent<TarghetPointHandler>().setState("empty");
			prefab.name="Tar"+i;			
			prefabList01.Add(prefab);            
		}
		_GridHolder01.Reposition();


        if (GameManager.gameMode == GameMode.VS)
        {
            lblOpponentName.text = DataManager.Instance.CurrentOpponentData.name;
            lblOpponentLevel.text = string.Empty + DataManager.Instance.CurrentOpponentData.level;
            lblOpponentXP.text = DataManager.Instance.CurrentOpponentData.xpPoint + "/" + PlayerData.XpForLEvelUp(DataManager.Instance.CurrentOpponentData.level + 1);
            float per2 = (float)DataManager.Instance.CurrentOpponentData.xpPoint / (float)PlayerData.XpForLEvelUp(DataManager.Instance.CurrentOpponentData.level + 1);
            BarFiller02.fillAmount = per2;

            for (int i = 0; i < LevelManager.Instance.targetsList.Count; i++)
            {
                GameObject prefab = Instantiate(pointPrefab02, new Vector3(0, 0, 0), Quaternion.identity);
                prefab.transform.parent = _GridHolder02.transform;
                prefab.GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 0.5f);
                prefab.transform.localScale = new Vector3(1, 1, 1);
                prefab.GetComponent<TarghetPointHandler>().setState("empty");
                prefab.name = "Tar" + i;
                prefabList02.Add(prefab);
            }
            _GridHolder02.Reposition();
        }
        else
        {
            // Outside VS mode, the opponent row and Posta are hidden, and prefabList02 stays
            // empty.
            OpponentHolder.gameObject.SetActive(false);
            Posta.SetActive(false);
        }
        GameIsReady = true;

    }

	public void setPoints(bool playerturn,int turnNuumber,bool targetHitted,float punteggio,bool timeout)
	{
		// The side whose turn it was picks the list, and turnNuumber must be a valid index in it.
		// A timeout or a miss stores 0 points in the miss state, while a hit stores punteggio in
		// the hit state.
		if(playerturn)
		{
            if (timeout)
            {
                prefabList01[turnNuumber].GetComponent<TarghetPointHandler>().POINTS = 0;
                prefabList01[turnNuumber].GetComponent<TarghetPointHandler>().setState("miss");
            }
            else 
            {
                if (targetHitted)
                {
                    prefabList01[turnNuumber].GetComponent<TarghetPointHandler>().POINTS = punteggio;
                    prefabList01[turnNuumber].GetComponent<TarghetPointHandler>().setState("hit");
                }
                else
                {
                    prefabList01[turnNuumber].GetComponent<TarghetPointHandler>().POINTS = 0;
                    prefabList01[turnNuumber].GetComponent<TarghetPointHandler>().setState("miss");
                }
            }
		}
		else
		{
            if (timeout)
            {
                prefabList02[turnNuumber].GetComponent<TarghetPointHandler>().POINTS = 0;
                prefabList02[turnNuumber].GetComponent<TarghetPointHandler>().setState("miss");
            }
            else
            {
                if (targetHitted)
                {
                    prefabList02[turnNuumber].GetComponent<TarghetPointHandler>().POINTS = punteggio;
                    prefabList02[turnNuumber].GetComponent<TarghetPointHandler>().setState("hit");
                }
                else
                {
                    prefabList02[turnNuumber].GetComponent<TarghetPointHandler>().POINTS = 0;
                    prefabList02[turnNuumber].GetComponent<TarghetPointHandler>().setState("miss");
                }
                
            }
		}
	}

	public void setStart(bool playerturn,int turnNuumber)
	{
        // The two holders' tweens run in opposite directions. The previous marker is set back to
        // half alpha, and the marker at turnNuumber is put in the current state; index 0 has no
        // previous marker.
        if(playerturn)
        {
            PlayerHolder.PlayReverse();
            OpponentHolder.PlayForward();

            if (turnNuumber>0)
            {
                prefabList01[turnNuumber-1].GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 0.5f);
            }

            GameObject prefab=prefabList01[turnNuumber];
            prefab.GetComponent<TarghetPointHandler>().setState("current");
        }
        else
        {
            PlayerHolder.PlayForward();
            OpponentHolder.PlayReverse();

            if (turnNuumber > 0)
            {
                prefabList02[turnNuumber - 1].GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 0.5f);
            }

            GameObject prefab=prefabList02[turnNuumber];
            prefab.GetComponent<TarghetPointHandler>().setState("current");
        }
       
	}
   
}
