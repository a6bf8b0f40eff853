/*
 * Runs a turn-based shooting match. It picks who opens, alternates player and opponent turns,
 * counts down the player's shot timer, adds combo bonuses to scores, and at the end stores rounded
 * scores and moves to the End scene. During the opponent's turn it replays recorded ticks from
 * ReplayManager.LoadedReplayDictionary for the current turnNumber: nextTick takes the head tick,
 * FixedUpdate eases the camera toward that tick's rotation and then calls nextTick again, and
 * replayed shots go to Shooting with replayscore set for endTurn. The call chain is AwakeGame,
 * startGame, startTurnAnimation (which waits until gamestate leaves animation), startTurn, then
 * endTurn and EndPointAnimation for each shot, and nextTurn to start another turn or call
 * gameOver. Most shared state is static (gamestate, gameMode, isPlayng, useReplay), alongside
 * playerTurn, whostart and turnNumber.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static handle to the active manager, assigned in Start; the most recently started instance
    /// wins.
    /// </summary>
    public static GameManager Instance;
    [Header("Game")]
    public Transform cameraPalyer;
    public LevelManager levelManager;
    public WeaponManager weaponManager;
    /// <summary>
    /// These statics survive scene loads, so a value set in one match or menu carries into the next
    /// until it is reassigned.
    /// </summary>
    public static GameMode gameMode;
    public static GameState gamestate;
    public static CategoryMode categoryMode;
    public static bool isPause;
    public bool canShoot;
    public int TotalTurn;
    /// <summary>
    /// The per-turn arrays are indexed by turnNumber, so a match can hold at most ten turns per
    /// side; the hit arrays store 2 for a hit, 1 for a miss and 0 for a turn not yet played.
    /// </summary>
    [HideInInspector] public float[] ScorePlayerArray = new float[10];
    [HideInInspector] public float[] ScoreOpponentArray = new float[10];
    [HideInInspector] public int[] hitPlayerArray = new int[10];
    [HideInInspector] public int[] hitOpponentArray = new int[10];
    [HideInInspector] public float timeLeft;
    /// <summary>
    /// Counts consecutive player shots scoring at least the target's zone1point; it selects the
    /// combo bonus in endTurn.
    /// </summary>
    private int comboCounter = 0;
    private float scorePlayer;
    private float scoreOpponent;


    // turno di chi ? bool ( player o avversario )
    public bool playerTurn = true;
    /// <summary>
    /// The side that opened the match; turnNumber only advances when this side begins a turn, so
    /// each turn number covers one shot per side.
    /// </summary>
    public bool whostart = true;
    /// <summary>
    /// Starts at -1 so the first increment gives turn 0.
    /// </summary>
    public int turnNumber = -1;

    [Header("UI")]
    public GameObject loadingPanel;
    public UILabel scorePlayerLbl;
    public UILabel scoreOpponentLbl;
    public GameObject PnlLoadingReplay;
    public static bool isdebugEnd;



    #region FIXED UPDATE

    /// <summary>
    /// Interpolation state for replaying the opponent's camera movement between two recorded
    /// rotations.
    /// </summary>
    private bool _isLerping;
    private Vector3 _startPosition;
    private Vector3 _endPosition;
    private float _timeStartedLerping;
    /// <summary>
    /// Each replayed tick's camera motion lasts ReplayManager.tickDimension seconds.
    /// </summary>
    private float timeTakenDuringLerp = ReplayManager.tickDimension; // Desired duration of movement
    private Vector3 nextRotation;

    public static bool isPlayng;
    /// <summary>
    /// Timer bar fractions from 0 to 1 (remaining time divided by weapon time), interpolated during
    /// replay.
    /// </summary>
    public float currentOppTimeLeft;
    public float nextOppTimeLeft;
    /// <summary>
    /// Score of the latest replayed shot; endTurn treats a negative value as a miss.
    /// </summary>
    public float replayscore;

    /// <summary>
    /// When false, opponent turns are skipped and the player always shoots, both in AwakeGame and
    /// in nextTurn.
    /// </summary>
    public static bool useReplay = true;

    #endregion FIXED UPDATE

    /// <summary>
    /// Resets ScoreDecimalNumber to 0 so endTurn can raise it to the highest decimalpoints of any
    /// target played this match.
    /// </summary>
    void Start()
    {
        isdebugEnd = false;
        Instance = this;
        GlobalVar.ScoreDecimalNumber = 0;
        gamestate = GameState.animation;
        GameUiManager.instance.disableUi();
    }

    /// <summary>
    /// The countdown runs only in traditional mode during the player's turn in the play state. The
    /// fill is timeLeft / weapon time, e.g. 7.5 s left of 10 s gives 0.75.
    /// </summary>
    private void Update()
    {
        if (gameMode == GameMode.traditional)
        {
            if (playerTurn && gamestate == GameState.play)
            {
                timeLeft -= Time.deltaTime;
                TimeSpan time = TimeSpan.FromSeconds(timeLeft);
                GameUiManager.instance.timerBarFill.fillAmount = timeLeft / weaponManager.time;
                string lstring = LocalizedString.GetText("lbl_time_sec");
                GameUiManager.instance.lblTime.text = timeLeft.ToString("F2") + " " + lstring;
                // On expiry a timeout tick is recorded and the turn ends as a miss; outside
                // tutorial 1, endTurn switches gamestate to animation, so this branch runs once.
                if (timeLeft < 0)
                {
                    lstring = LocalizedString.GetText("lbl_time_sec");
                    GameUiManager.instance.lblTime.text = 0 + " " + lstring;
                    ReplayManager.instance.setTimeouTick();
                    GameUiManager.instance.removePausePanel();
                    GameUiManager.instance.disableUi();
                    AnaliticsManager.SendDesignEvent("SH_SINGLE:MatchDetails:TimeOut");
                    endTurn(false, 0, true);
                }
            }
            else if (!playerTurn && gamestate == GameState.play)//scelta da ricevere dalla replay
            {
            }
        }
    }

    public static void setSatate(GameState state)
    {
        gamestate = state;
    }

    /// <summary>
    /// A random starter is used only for traditional replay matches outside tutorial steps 1 and 2;
    /// Random.value above 0.5 gives the opponent the first turn, roughly half the time.
    /// </summary>
    public void AwakeGame()
    {
        if (useReplay && gameMode == GameMode.traditional && TutorialManager.state != tutorialState.tut1 && TutorialManager.state != tutorialState.tut2)
        {
            if (UnityEngine.Random.value > 0.5)
            {
                playerTurn = false;
            }
            else
            {
                playerTurn = true;
            }
        }
        else
        {
            playerTurn = true;
        }
        whostart = playerTurn;
        setSatate(GameState.stop);

        // LoadScene does not stop this method, so the rest still runs in this frame.
        if (DataManager.Instance == null) SceneManager.LoadScene("StartMenu");

        removeLoading();

        // Tutorial 1 skips the begin-turn animation and advances turnNumber itself before starting
        // the turn.
        if (TutorialManager.state == tutorialState.tut1)
        {
            AnaliticsManager.SendDesignEvent("TUTORIAL:Step3_StartTurn");
            if (whostart == playerTurn) turnNumber++;
            GameUiManager.instance.lblScoreP1.text = string.Empty + Mathf.Round(scorePlayer);
            startTurn();
        }
        else startGame();
    }

    public void startGame()
    {
        gamestate = GameState.animation;
        GameUiManager.instance.lblScoreP1.text = string.Empty + Mathf.Round(scorePlayer);
        GameUiManager.instance.lblScoreP2.text = string.Empty + Mathf.Round(scoreOpponent);
        StartCoroutine(startTurnAnimation());
    }

    /// <summary>
    /// Example with whostart false: the opponent's first turn raises turnNumber to 0, the player's
    /// reply stays at 0, and the opponent's next turn makes it 1.
    /// </summary>
    IEnumerator startTurnAnimation()
    {
        if (whostart == playerTurn) turnNumber++;

        GameUiManager.instance.showBeginTurn(playerTurn);
        setSatate(GameState.animation);
        // Waits until something else, such as the begin-turn panel, moves gamestate out of
        // animation; startTurn is not reached before that.
        while (GameManager.gamestate == GameState.animation)
        {
            yield return null;
        }
        startTurn();
    }

    /// <summary>
    /// Tutorial variant: shooting stays off during the banner, then the coroutine itself sets play
    /// and re-enables shooting instead of calling startTurn.
    /// </summary>
    public IEnumerator startTurnAnimationTutorial()
    {
        if (whostart == playerTurn) turnNumber++;
        canShoot = false;
        GameUiManager.instance.showBeginTurn(playerTurn);
        setSatate(GameState.animation);
        while (GameManager.gamestate == GameState.animation)
        {
            yield return null;
        }
        gamestate = GameState.play;
        canShoot = true;
    }

    /// <summary>
    /// Sets up one shot for whichever side is up; the timer bar is shown only in traditional mode.
    /// </summary>
    public void startTurn()
    {
        if (gameMode == GameMode.traditional) GameUiManager.instance.timerBar.SetActive(true);
        else GameUiManager.instance.timerBar.SetActive(false);
        canShoot = true;
        GameUiManager.instance.setTurn(playerTurn);
        levelManager.setLevelTurn(turnNumber);

        // Bullet holes are cleared only when the starting side begins, so both shots of a turn
        // number stay visible together.
        if (whostart == playerTurn)
        {
            HitPointManager.Instance.resetHole();
            Shooting.Instance.resetBuchi();
        }

        if (playerTurn)
        {
            levelManager.currentTarget.GetComponent<TargetObj>().isPaused = false;
            // Wind is drawn fresh each player turn between the current target's windmin and
            // windmax.
            float wind = UnityEngine.Random.Range(levelManager.currentTarget.GetComponent<TargetObj>().targetData.baseData.windmin, levelManager.currentTarget.GetComponent<TargetObj>().targetData.baseData.windmax);
            levelManager.setWindPower(wind);
            isPlayng = false;
            FindObjectOfType<LookAtMouse>().resetPosition();


            if (gameMode == GameMode.traditional)
            {
                if (turnNumber > 0)
                {
                    print("PLAYER TURN CHANGE WEAPON");
                    weaponManager.createWapon();

                    string lstring = LocalizedString.GetText("lbl_time_sec");
                    GameUiManager.instance.lblTime.text = weaponManager.time.ToString("F2") + " " + lstring;

                    GameUiManager.instance.enableUi();
                    GameUiManager.instance.setZeroRAngeText();
                }
                else
                {
                    weaponManager.createWapon();

                    string lstring = LocalizedString.GetText("lbl_time_sec");
                    GameUiManager.instance.lblTime.text = weaponManager.time.ToString("F2") + " " + lstring;

                    GameUiManager.instance.enableUi();
                    GameUiManager.instance.setZeroRAngeText();
                }
                // timeLeft is reset to the new weapon's time after createWapon; Update then counts
                // it down.
                timeLeft = weaponManager.time;
            }
            else
            {
                if (turnNumber > 0)
                {
                    weaponManager.createWapon();
                }
                else
                {
                    weaponManager.createWapon();
                }
                GameUiManager.instance.enableUi();
                GameUiManager.instance.setZeroRAngeText();
            }
        }
        else //AVVERSERIO
        {
            print("START OPPONENT TURN " + turnNumber);
            FindObjectOfType<LookAtMouse>().resetPosition();

            // Without replay there is no opponent driver here; AwakeGame and nextTurn keep
            // playerTurn true in that case.
            if (useReplay)
            {
                playReplay();
            }
            levelManager.currentTarget.GetComponent<TargetObj>().isPaused = false;
        }
        GameUiManager.instance.setStart(playerTurn, turnNumber);
    }

    /// <summary>
    /// Scores a finished shot for whichever side is up and starts the result animation. In tutorial
    /// 1 a miss plays the miss effect and re-enables shooting after 2 s, and the label uses
    /// turnNumber - 1.
    /// </summary>
    public void endTurn(bool targetHitted, float punteggio, bool timeout = false)
    {
        if (TutorialManager.state == tutorialState.tut1)
        {
            if (targetHitted && punteggio > 0) EndPointAnimation(targetHitted, punteggio, timeout);
            else
            {
                PnlAnimation.instance.runMissAnimation();
                AudioManager.playEffect("target_text_effect_MISS");
                Invoke("nexTurnTutorial", 2);
            }
            GameUiManager.instance.lblScoreP1.text = string.Empty + scorePlayer.ToString("F2");
            GameUiManager.instance.setPoints(playerTurn, turnNumber - 1, targetHitted, punteggio, timeout);
        }
        else
        {
            gamestate = GameState.animation;
            Debug.Log("COLPITO" + targetHitted + " Punti " + punteggio);
            canShoot = false;
            if (playerTurn)
            {
                GameObject currentTarget = LevelManager.Instance.currentTarget;
                TargetObj to = currentTarget.GetComponent<TargetObj>();

                float bonus = 0;

                // Combo example with zone1point 10 and combo {2, 4}: shots 12, 11, 15, 10 become
                // 12, 13, 19 and 14. The counter goes 1, 2, 3, then is clamped to 2 so the last
                // bonus repeats, and a shot of 8 resets it to 0 with no bonus.
                if (punteggio < TargetBaseData.objectList[to.targetId].zone1point)
                {
                    comboCounter = 0;
                    bonus = 0;
                }

                // Because a low shot resets the counter first, a bonus is only added to shots that
                // reach zone1point on their own.
                if (comboCounter > 0)
                {
                    if (comboCounter > TargetBaseData.objectList[to.targetId].combo.Length)
                    {
                        comboCounter = TargetBaseData.objectList[to.targetId].combo.Length;
                    }
                    bonus = TargetBaseData.objectList[to.targetId].combo[comboCounter - 1];
                }

                punteggio += bonus;

                if (punteggio >= TargetBaseData.objectList[to.targetId].zone1point)
                {
                    comboCounter = comboCounter + 1;
                }

                if (targetHitted)
                {
                    scorePlayer += punteggio;
                    ScorePlayerArray[(turnNumber)] = punteggio;
                    hitPlayerArray[turnNumber] = 2;
                    ReplayManager.instance.setEndTick(punteggio);
                }
                else
                {
                    scorePlayer = scorePlayer;
                    ScorePlayerArray[(turnNumber)] = 0;
                    hitPlayerArray[turnNumber] = 1;
                    ReplayManager.instance.setEndTick(-1f);
                }
            
                // The total keeps default formatting unless the target has decimal points; with
                // decimalpoints 2, 12.345 shows as "12.35".
                string tempScore = string.Empty + scorePlayer;
                if (LevelManager.Instance.currentTarget.GetComponent<TargetObj>().targetbasedata.decimalpoints >= 1) tempScore = scorePlayer.ToString("F" + LevelManager.Instance.currentTarget.GetComponent<TargetObj>().targetbasedata.decimalpoints);
                GameUiManager.instance.lblScoreP1.text = tempScore;


            }
            else
            {
                // The opponent's score comes from the replayed tick, not from the argument.
                punteggio = replayscore;
                // A negative replay score marks a miss, which matches the -1 that setEndTick
                // receives for a player miss; a timeout is a miss too, as on the player's side.
                if (punteggio < 0 || timeout) targetHitted = false;
                else targetHitted = true;
                if (targetHitted)
                {
                    scoreOpponent += punteggio;
                    ScoreOpponentArray[(turnNumber)] = punteggio;
                    hitOpponentArray[turnNumber] = 2;
                }
                else
                {
                    scoreOpponent = scoreOpponent;
                    ScoreOpponentArray[(turnNumber)] = 0;
                    hitOpponentArray[turnNumber] = 1;
                }

                string temoScore = string.Empty + scoreOpponent;

                if (LevelManager.Instance.currentTarget.GetComponent<TargetObj>().targetbasedata.decimalpoints >= 1) temoScore = scoreOpponent.ToString("F" + LevelManager.Instance.currentTarget.GetComponent<TargetObj>().targetbasedata.decimalpoints);
                GameUiManager.instance.lblScoreP2.text = temoScore;
            }
            int decimalPoints = LevelManager.Instance.currentTarget.GetComponent<TargetObj>().targetbasedata.decimalpoints;
            // Keeps the largest decimal count seen this match; gameOver uses it for rounding.
            if (GlobalVar.ScoreDecimalNumber <= decimalPoints) GlobalVar.ScoreDecimalNumber = decimalPoints;
            // The target is straightened and paused until the next startTurn unpauses it.
            levelManager.currentTarget.transform.localEulerAngles = new Vector3(0, 0, 0);
            levelManager.currentTarget.GetComponent<TargetObj>().isPaused = true;
            GameUiManager.instance.setPoints(playerTurn, turnNumber, targetHitted, punteggio, timeout);
            EndPointAnimation(targetHitted, punteggio, timeout);
        }
    }

    /// <summary>
    /// In traditional mode a player shot that did not time out wears the weapon before the hit
    /// animation plays.
    /// </summary>
    public void EndPointAnimation(bool targetHitted, float punteggio, bool timeout = false)
    {
        if (gameMode == GameMode.traditional)
        {
            if (playerTurn )
            {
                if(!timeout)
                {
                    Debug.Log("danneggia arma " + weaponManager.playerWeapon.weaponData.name);
                    weaponManager.playerWeapon.damageWeapon();
                }
            }
        }
        HitPointManager.Instance.showHitAnimation(playerTurn, targetHitted, punteggio, timeout);
    }

    /// <summary>
    /// Called by name through Invoke in endTurn, so renaming it breaks that call silently.
    /// </summary>
    public void nexTurnTutorial()
    {
        PnlAnimation.instance.missAnimation.SetActive(false);
        gamestate = GameState.play;
        canShoot = true;
    }

    /// <summary>
    /// Tutorial 1 ends on the first call by showing its end panel.
    /// </summary>
    public void nextTurn()
    {
        if (TutorialManager.state == tutorialState.tut1)
        {
            setSatate(GameState.animation);
            GameUiManager.instance.pnlEndTut1.SetActive(true);
            AudioManager.stopEffectLoop("scenario_playerLoop");
        }
        else
        {
            GameUiManager.instance.timerBarFill.fillAmount = 1;
            if (gameMode == GameMode.traditional && useReplay)
            {
                if (playerTurn) playerTurn = false;
                else playerTurn = true;

                // The match ends when the last turn number is done and play would return to the
                // starter; e.g. TotalTurn 5 with the player starting ends after the opponent's
                // turn 4.
                if (turnNumber >= TotalTurn - 1 && playerTurn == whostart) gameOver();
                else StartCoroutine(startTurnAnimation());


            }
            else if (gameMode == GameMode.training || !useReplay)
            {
                // Training or no-replay matches keep the player shooting every turn and end after
                // turn TotalTurn - 1.
                playerTurn = true;
                if (turnNumber >= TotalTurn - 1 && playerTurn) gameOver();
                else StartCoroutine(startTurnAnimation());
            }

        }
    }

    /// <summary>
    /// Copies totals to GlobalVar and rounds them to ScoreDecimalNumber places; with zero places
    /// the int cast truncates, so 12.9 becomes 12.
    /// </summary>
    public void gameOver()
    {
        AudioManager.stopEffectLoop("scenario_playerLoop");
        Debug.Log("GAME OVER");
        gamestate = GameState.ended;
        GlobalVar.PLAYERSCORE = scorePlayer;
        GlobalVar.OPPONENTSCORE = scoreOpponent;
        if(GlobalVar.ScoreDecimalNumber>0)
        {
            GlobalVar.PLAYERSCORE = (float)Math.Round(GlobalVar.PLAYERSCORE, GlobalVar.ScoreDecimalNumber);
            GlobalVar.OPPONENTSCORE = (float)Math.Round(GlobalVar.OPPONENTSCORE, GlobalVar.ScoreDecimalNumber);
        }
        else
        {
            GlobalVar.PLAYERSCORE = (int)GlobalVar.PLAYERSCORE;
            GlobalVar.OPPONENTSCORE = (int)GlobalVar.OPPONENTSCORE;
        }

        
        GameUiManager.instance.showEndMatch();


        if (gameMode == GameMode.traditional)
        {
            // Debug endings skip parseTickList, and goToEndScreen likewise skips waiting for the
            // upload.
            if (!isdebugEnd)
            {
                ReplayManager.instance.parseTickList();
            }
        }
        
        else if (gameMode == GameMode.training)
        {
            PlayerData.Instance.resetTrainingData();
        }
    }

    public void goToEndScreen()
    {
        AudioManager.instance.unPausaAudio();
        AudioManager.stopEffectLoop("scenario_playerLoop");
        if (AudioManager.sfxOn)
        {
        }

        // Debug and tutorial matches load the End scene at once; other matches wait behind the
        // replay loading panel.
        if (isdebugEnd || TutorialManager.isTutorial1 || TutorialManager.isTutorial2) SceneManager.LoadScene("End");
        else
        {
            PnlLoadingReplay.SetActive(true);
            StartCoroutine(gotoend());
        }
    }

    /// <summary>
    /// In traditional mode it waits for ReplayManager.isReplayUploaded. The flag is then cleared so
    /// the next match waits for its own upload.
    /// </summary>
    IEnumerator gotoend()
    {
        if (gameMode == GameMode.traditional)
        {
            while (ReplayManager.isReplayUploaded == false)
            {
                yield return null;
            }
        }
        ReplayManager.isReplayUploaded = false;
        PnlLoadingReplay.SetActive(false);
        SceneManager.LoadScene("End");
    }

    public void addLoading()
    {
        loadingPanel.SetActive(true);
    }

    public void removeLoading()
    {
        loadingPanel.SetActive(false);
    }

    /// <summary>
    /// Forces a win with fixed scores and marks a debug ending.
    /// </summary>
    public void onDebugEndMatchClick()
    {
        isdebugEnd = true;
        scorePlayer = 50.0f;
        scoreOpponent = 11.0f;
        gameOver();
        Debug.Log("Debug GAME OVER");
    }

    /// <summary>
    /// Forces a loss with fixed scores and marks a debug ending.
    /// </summary>
    public void onDebugEndMatchLoseClick()
    {
        isdebugEnd = true;
        scorePlayer = 10.0f;
        scoreOpponent = 50.0f;
        gameOver();
        Debug.Log("Debug GAME OVER");
    }

    /// <summary>
    /// Because useReplay is static, this stays off for later matches in the session until something
    /// sets it back.
    /// </summary>
    public void onDebugUseREplay()
    {
        useReplay = false;
    }

    #region FIXED UPDATE
    void StartLerping()
    {
        _timeStartedLerping = Time.time;
        _isLerping = true;
    }

    /// <summary>
    /// Progress is elapsed time divided by tick duration; Mathf.LerpAngle clamps it and takes the
    /// short way around, so 350 to 10 degrees passes through 0.
    /// </summary>
    void FixedUpdate()
    {
        if (_isLerping)
        {
            float timeSinceStarted = Time.time - _timeStartedLerping;
            float percentageComplete = timeSinceStarted / timeTakenDuringLerp;

            float newX = Mathf.LerpAngle(_startPosition.x, _endPosition.x, percentageComplete);
            float newY = Mathf.LerpAngle(_startPosition.y, _endPosition.y, percentageComplete);
            float newZ = Mathf.LerpAngle(_startPosition.z, _endPosition.z, percentageComplete);

            cameraPalyer.transform.eulerAngles = new Vector3(newX, newY, newZ);

            GameUiManager.instance.timerBarFill.fillAmount = Mathf.Lerp(currentOppTimeLeft, nextOppTimeLeft, percentageComplete);
            string lstring = LocalizedString.GetText("lbl_time_sec");
            // The label shows the tick's target time, not the interpolated value, so it jumps at
            // the start of each tick.
            GameUiManager.instance.lblTime.text = (nextOppTimeLeft * weaponManager.time).ToString("F2") + " " + lstring;


            // When a tick's motion finishes, the next tick is read; this chains camera ticks until
            // a tick that starts no lerp.
            if (percentageComplete >= 1.0f)
            {
                currentOppTimeLeft = nextOppTimeLeft;
                percentageComplete = 0.0f;
                _isLerping = false;

                nextTick();

                // chiamare la prossima parte del ticklist
            }
        }

    }
    #endregion FIXED UPDATE

    /// <summary>
    /// The bar starts full (fraction 1) before the first tick is read.
    /// </summary>
    public void playReplay()
    {
        isPlayng = true;
        currentOppTimeLeft = 1;
        nextTick();
    }

    /// <summary>
    /// Handles the head tick of this turn's recording and removes it, doing nothing while a lerp is
    /// running. Type 0 moves the camera, 1 fires, 2 changes weapon, 3 times out, and 4 is a bare
    /// hit record.
    /// </summary>
    public void nextTick()
    {
        if (ReplayManager.LoadedReplayDictionary[turnNumber].Count > 0)
        {

            if (_isLerping == false)
            {
                tickObject to = ReplayManager.LoadedReplayDictionary[turnNumber][0];
                timeLeft = to.time;
                nextOppTimeLeft = timeLeft / weaponManager.time;

                if (to.type == 0)
                {
                    nextRotation = new Vector3(to.x, to.y, to.z);
                    _startPosition = cameraPalyer.eulerAngles;
                    cameraPalyer.GetChild(0).transform.localEulerAngles = Vector3.zero;
                    _endPosition = nextRotation;
                    StartLerping();
                }
                else if (to.type == 1)//shooting
                {
                    nextRotation = new Vector3(to.x, to.y, to.z);
                    _startPosition = cameraPalyer.eulerAngles;
                    cameraPalyer.GetChild(0).transform.localEulerAngles = Vector3.zero;
                    _endPosition = nextRotation;
                    ShootEffect.playShootAnimation();
                    RinculoAnimation.instance.StartLerping(WeaponManager.Instance.weapon.bulletSpeedData[0]);
                    ReplayManager.LoadedReplayDictionary[turnNumber].RemoveAt(0);
                    tickObject shootTick = ReplayManager.LoadedReplayDictionary[turnNumber][0];
                    while (shootTick.type != 4)
                    {
                        ReplayManager.LoadedReplayDictionary[turnNumber].RemoveAt(0);
                        shootTick = ReplayManager.LoadedReplayDictionary[turnNumber][0];
                    }
                    Shooting.hitpoint2 = new Vector2(float.Parse(shootTick.value.Split(':')[0], CultureInfo.InvariantCulture), float.Parse(shootTick.value.Split(':')[1], CultureInfo.InvariantCulture));
                    Shooting.hitpoint3 = new Vector3(float.Parse(shootTick.value.Split(':')[2], CultureInfo.InvariantCulture), float.Parse(shootTick.value.Split(':')[3], CultureInfo.InvariantCulture), float.Parse(shootTick.value.Split(':')[4], CultureInfo.InvariantCulture));
                    replayscore = shootTick.score;
                    Shooting.Instance.Shoot();
                }
                else if (to.type == 2)// change weapon
                {
                    replayscore = 0;
                    levelManager.setWindPower(to.wind);
                    print("REPLAY TURN CHANGE WEAPON");

                    PlayerWeaponData pwd = new PlayerWeaponData();
                    PlayFab.Json.JsonObject json = PlayFab.SimpleJson.DeserializeObject<PlayFab.Json.JsonObject>(to.value);

                    pwd.weaponId = json["weaponId"] as string;
                    pwd.maintenance = int.Parse(json["maintenance"] as string);
                    pwd.precisionId = json["precisionId"] as string;
                    pwd.rangeId = json["rangeId"] as string;
                    pwd.zoomId = json["zoomId"] as string;
                    pwd.reliabilityId = json["reliabilityId"] as string;

                    if (json.ContainsKey("precisionStep"))
                    {
                        pwd.precisionStep = int.Parse(json["precisionStep"] as string);
                        pwd.rangeStep = int.Parse(json["rangeStep"] as string);
                        pwd.zoomStep = int.Parse(json["zoomStep"] as string);
                        pwd.reliabilityStep = int.Parse(json["reliabilityStep"] as string);
                        pwd.timeStep = int.Parse(json["timeStep"] as string);
                    }

                    if (json.ContainsKey("state"))
                    {
                        pwd.state = (Weapon_shop_Table.State)int.Parse(json["state"] as string);
                    }
                    else
                    {
                        pwd.state = Weapon_shop_Table.State.ownednew;
                    }

                    if (DataManager.Instance.WeaponDataList.ContainsKey(pwd.weaponId))
                    {
                        print("REPLAY TURN CHANGE WEAPON");
                        weaponManager.opponentWeaponData = pwd;
                    }
                    else
                    {
                        print("REPLAY TURN CHANGE WEAPON");
                        weaponManager.opponentWeaponData = DataManager.Instance.PlayerWaponDataList[PlayerWeaponData.BaseWeaponId];
                    }

                    weaponManager.setOpponentWeapon(weaponManager.opponentWeaponData);
                    timeLeft = weaponManager.opponentWeaponData.timeLevel;

                    string lstring = LocalizedString.GetText("lbl_time_sec");
                    GameUiManager.instance.lblTime.text = weaponManager.time.ToString("F2") + " " + lstring;
                }
                else if (to.type == 3)// TIMEOUT
                {
                    GameUiManager.instance.timerBarFill.fillAmount = 0;
                    string lstring = LocalizedString.GetText("lbl_time_sec");
                    GameUiManager.instance.lblTime.text = 0.ToString("F2") + " " + lstring;
                    replayscore = 0;
                    endTurn(false, 0.0f, true);
                }
                else if (to.type == 4)
                {
                    Shooting.hitpoint2 = new Vector2(int.Parse(to.value.Split(':')[0]), int.Parse(to.value.Split(':')[1]));
                    Shooting.hitpoint3 = new Vector3(int.Parse(to.value.Split(':')[2]), int.Parse(to.value.Split(':')[3]), int.Parse(to.value.Split(':')[4]));
                    replayscore = to.score;
                    Shooting.Instance.Shoot();
                }

                // Removes the handled tick; for a shot this is the type 4 tick found by the loop.
                ReplayManager.LoadedReplayDictionary[turnNumber].RemoveAt(0);
            }
            else
            {
            }
        }
        else
        {
            // An exhausted recording ends the opponent's turn as a timeout with no score.
            isPlayng = false;
            replayscore = 0;
            endTurn(false, 0.0f, true);
        }
    }

    /// <summary>
    /// Switches to training, which stops the timer and keeps every later turn with the player.
    /// </summary>
    public void onPauseDebug()
    {
        gameMode = GameMode.training;
    }

    public void onShowAllDebug()
    {
        levelManager.showAllTargetandStop();
    }

    /// <summary>
    /// Reloads the scene for the level named in the label. Scenario01 loads directly, while other
    /// scenarios load from their asset bundle, with the bundle id passed for both bundle arguments.
    /// </summary>
    public void onLoadLevelClick()
    {
        GlobalVar.isDebugLevel = true;
        DataManager.Instance.SelectedLevelId = LevelManager.Instance.labelLevelName.text;

        if (DataManager.Instance.CurrentScenarioData.scena == "Scenario01")
        {
            SceneManager.LoadScene(DataManager.Instance.CurrentScenarioData.scena);
        }
        else
        {
            StartCoroutine(LoadAssetBundles.insance.LoadSceneAsync(DataManager.Instance.CurrentScenarioData.Bundle_ID, DataManager.Instance.CurrentScenarioData.Bundle_ID, DataManager.Instance.CurrentScenarioData.scena, null));
        }
    }

    public void onSaveLevelClick()
    {
        LevelManager.Instance.saveLevelData();
    }
}
