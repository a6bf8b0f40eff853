/*
 * Moves one target according to its type. fisso stays still, movimento travels between its start
 * and moveToObj with pauses, and scomparsa turns edge-on and back on a timer. resetTarget records
 * the origin and starts the Invoke chain. FixedUpdate advances the current leg, then schedules
 * nextTick to choose the next one, while rotateTarget schedules itself again. resetAndStop cancels
 * everything and puts the target back at its origin.
 */
using UnityEngine;

public class TargetObj : MonoBehaviour {
	public GameObject center;
	[Tooltip("indica la posizione verso qui fa lo spostamento")]
	public GameObject moveToObj;

	public GameObject targetObj;

	[Header("modificabili")]
	[Tooltip("id dei dati dei target nel file database")]
	public string targetId = "Target01";

	[Header("spostamento")]
	[Tooltip("velocita di spostamento")]
	public float speed = 1; // velocita spostamento;

	[Tooltip("tempo di attesa tra uno spostamento e laltro spostamento")]
	public float waitTime = 1;// time in secons when the movement starts;

	[Header("rotazione")]
	[Tooltip("tempo in cui resta visibile")]
	public float timeUp = 1;

	[Tooltip("velocita in cui resta girato")]
	public float timeDown = 1;


	public TargetData targetData;

	public TargetBaseData targetbasedata;

	[HideInInspector]
	public int number;
	public targetType type;

	//variabili per movimento
	bool _isLerping = false;
	/// <summary>
	/// Ends and start time of the current leg, set by nextTick and StartLerping.
	/// </summary>
	Vector3 _startPosition;
	Vector3 _endPosition;
	float _timeStartedLerping;

	//bool per lo scodinzolamento e il movimento
	bool _isToEnd;

	/// <summary>
	/// Recorded by resetTarget; return legs and resetAndStop move the target back here.
	/// </summary>
	Vector3 originPosition;

	bool isTurnedOff = false;

	[HideInInspector]
	public bool isPaused=false;

	void Start ()
	{
		resetTarget ();
		if (DEBUGmanager.instance && DEBUGmanager.instance.IsDebug) {
			moveToObj.SetActive (true);
			center.SetActive (true);
		}
	}
	void Update ()
	{
		
	}

	/// <summary>
	/// Cancels pending nextTick and rotateTarget calls first, so repeated resets do not stack
	/// timers. It restores rotation but not position.
	/// </summary>
	public void resetTarget ()
	{
	    targetObj.transform.localEulerAngles = new Vector3(0,0,0);
		CancelInvoke ("nextTick");
		CancelInvoke ("rotateTarget");
		_isLerping = false;
		if (type == targetType.fisso) {
			originPosition = targetObj.transform.position;
		} else if (type == targetType.movimento) {
			originPosition = targetObj.transform.position;
			Invoke ("nextTick", waitTime);
		} else if (type == targetType.scomparsa) {
			originPosition = targetObj.transform.position;
			Invoke ("rotateTarget", timeUp);
		
		}
	}
		
	void StartLerping ()
	{
		_isLerping = true;
		_timeStartedLerping = Time.time;
	}

	void FixedUpdate ()
	{
		if (!isPaused) {
			if (_isLerping && (GameManager.gamestate !=GameState.pause)) {
				float timeSinceStarted = Time.time - _timeStartedLerping;
				// speed is the length of one leg in seconds; speed 2 takes two seconds.
				// Vector3.Lerp clamps, so the target stops at the end point.
				float percentageComplete = timeSinceStarted / speed;

				targetObj.transform.position = Vector3.Lerp (_startPosition, _endPosition, percentageComplete);

				if (percentageComplete >= 1.0f) {
					// Reverses direction and waits waitTime before the next leg.
					if (_isToEnd) {
						_isToEnd = false;
					} else {
						_isToEnd = true;
					}
					_isLerping = false;
					Invoke ("nextTick", waitTime);
				}
			}
		}
	}	
	public void nextTick ()
	{
		Debug.Log ("fixupdatae");
		// _isToEnd starts false, so the first leg goes to moveToObj and the next one returns to
		// originPosition.
		if (_isToEnd) {
			_startPosition = targetObj.transform.position;
			_endPosition = originPosition;
		} else {
			_startPosition = targetObj.transform.position;
			_endPosition = moveToObj.transform.position;
		}

		StartLerping ();
	}

	/// <summary>
	/// While paused, the target is kept facing front and checked again every 0.1 s. Otherwise it
	/// shows its face for timeUp, then turns 90 degrees on y for timeDown.
	/// </summary>
	public void rotateTarget ()
	{
		if (!isPaused) {
			if (type == targetType.scomparsa) { 


				if (isTurnedOff) {
					isTurnedOff = false;
					targetObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
					Invoke ("rotateTarget", timeUp);
				} else {
					targetObj.transform.localEulerAngles = new Vector3 (0, 90, 0);
					isTurnedOff = true;
					Invoke ("rotateTarget", timeDown);
				}

			}
		} else {
			isTurnedOff = false;
			targetObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
			Invoke ("rotateTarget", 0.1f);
		}
	}

	public void resetAndStop ()
	{
		_isLerping = false;
		// Stops both the movement chain and the turning chain on this component.
		CancelInvoke ();

		targetObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
		targetObj.transform.position = originPosition;
	}
}
