/*
 * Keeps named countdown timers alive across scenes, ticks them every frame and moves them forward
 * by the real time that passed while the app was paused. Once the data layer is loaded, it fetches
 * a server duration for the free-coin timer and schedules a matching Android local notification.
 * An endless coroutine polls connectivity and halts gameplay with an error popup after repeated
 * failures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SA.Common.Models;
using SA.Common.Pattern;

public class TimerManager : MonoBehaviour {

  public  static TimerManager  instance;

  public long serverTime;
  public Dictionary <string, Timer>  timersDictionary;
  public List <Timer>  timersList;
	public long pausedTimeTick;
	public float googleConnectionInterval = 1f;
	public int googleCheckAttempts = 3;
	public float googleCheckAttemptsInterval = 5f;

  // Use this for initialization
  void Awake () {
  	// The restart date is written as local-time text and read back by OnApplicationPause to
  	// measure how long the app was away.
  	PlayerPrefs.SetString("restartDate",DateTime.Now.ToString());
		DontDestroyOnLoad(this.gameObject);
		instance=this;
  }

	void Start () {

		Application.runInBackground = true;
		PlayerPrefs.SetString("restartDate",DateTime.Now.ToString());

		timersDictionary = new Dictionary<string, Timer>();
		timersList = new List<Timer>();
		
		StartCoroutine(checkServerTime());
		StartCoroutine(checkInternetConnection());


	}
	
	public void checkserverTime()
	{
		StartCoroutine(checkServerTime());
	}
	
	// Update is called once per frame
	void Update () {
		Tick();
	}
	
	private void Tick() {
		for(int index = 0; index < timersList.Count; index++) {
			timersList[index].Tick();
		}
		
	}

	/// <summary>
	/// Checks the server time.
	/// </summary>
	/// <returns>The server time.</returns>
	IEnumerator checkServerTime()
	{
		// Waits frame by frame until the data manager exists and reports its database as loaded
		// before asking for the server time.
		while(!DataManager.Instance) {
			yield return null;
		}
		while(!DataManager.Instance.isDatabaseLoaded) {
			yield return null;
		}
		PlayfabManager.Instance.checkServerTimeServer(recievedSercerTime);
	}

	public void recievedSercerTime(int _servertime){
		setTimerFreeCoin(_servertime);
	}

	public void checkserverTimeBtton()
	{	
		PlayfabManager.Instance.checkServerTime(recievedSercerTimeButton);
	}
	public void recievedSercerTimeButton(int _servertime){
		
		MainMenuManager.removeLoading();
		
		// A server value of 0 is handled by granting the reward at once and restarting the timer
		// with the full free-coin time.
		if(_servertime == 0){
			GameObject.FindObjectOfType<FreeCoinHandler>().FreeCoinReward();
			setTimerFreeCoin(FreeCoins.freeCoin.time);
		}
		else{
			setTimerFreeCoin(_servertime);
		}
	}
	public void setTimerFreeCoin(int duration)
	{
		AddTimer("freeCoinTimer", duration);
		// A zero or negative duration still registers the timer but schedules no notification.
		if(duration > 0)
		{
			Debug.Log("ADD FREECOIN LOCAL NOTIFICATION IN DATE "+DateTime.Now.AddSeconds(duration));

			// A stored id of 0 counts as no earlier notification; any other id is cancelled, so
			// the previous reminder is replaced.
			if(PlayerPrefs.GetInt("notification_freecoin_id") != 0)
			{
				AndroidNotificationManager.Instance.CancelLocalNotification(PlayerPrefs.GetInt("notification_freecoin_id"),true);
			}
			
			int localN_id = AndroidNotificationManager.Instance.ScheduleLocalNotification (LocalizedString.GetText("title_notification_freecoin"), LocalizedString.GetText("message_notification_freecoin"), duration);

			PlayerPrefs.SetInt("notification_freecoin_id",localN_id);
		}
	}
	
	private void OnNotificationScheduleResult(Result res)
	{
	}


	public void ResetTimerFreeCoin()
	{
		long currentTime = DateTime.Now.ToUniversalTime().Ticks;
		PlayerPrefs.SetString("freeCoinDate2",string.Empty+currentTime);

		AddTimer("freeCoinTimer", FreeCoins.freeCoin.time*60);
	}
  
	public void AddTimer(string name, int duration) 
	{
    	Timer timer = new Timer(name, duration);

    	timersDictionary[name] = timer;
    	timersList.Add(timer);
  	}
  
  	public void RemoveTimer(string name) {
    	// The name must already be registered, or the dictionary lookup throws
    	// KeyNotFoundException.
    	timersList.Remove(timersDictionary[name]);
    	timersDictionary.Remove(name);
  	}
  
  	public Timer getTimer(string name) {
    	if (timersDictionary.ContainsKey(name)) {
      		return timersDictionary[name];
    	}
    
    	return null;
  	}
  
	public static bool existTimer(string name) {
  		bool exist = false;
    	if (instance.timersDictionary.ContainsKey(name)) {
      		exist=true;
    	}
    
    	return exist;
  	}
  
	
  	public bool isTimerExpired(string name) {

  		bool isExpired=false;
    	if (timersDictionary.ContainsKey(name)) {
      		isExpired = timersDictionary[name].isExpired;
    	}
    
    	return isExpired;
  	}

  
	public DateTime getTime(string name) {

  		if (timersDictionary.ContainsKey(name)) {
    		DateTime timer = new DateTime();
    		Timer timerExists = timersDictionary[name];
    		// The remaining seconds are added to DateTime's zero value, so 125 seconds left reads
    		// as 00:02:05 on the first day.
    		timer = timer.AddSeconds(timerExists.last);
      		return timer;
    	}
    
    	return new DateTime();
  	}
  
  	public float getDuration(string name) {
  		if (timersDictionary.ContainsKey(name)) {
    	Timer timerExists = timersDictionary[name];
      		return timerExists.last;
    	}
    
    	return 0;
  	}
	
  	public void OnApplicationPause(bool paused) {
    	if (paused) {
      		// The pause moment is stored as UTC ticks, which the resume branch turns back into a
      		// DateTime to measure the gap.
      		pausedTimeTick = DateTime.Now.ToUniversalTime().Ticks;
      		Time.timeScale = 0;
			PlayerPrefs.SetString("restartDate",DateTime.Now.ToString());
		Debug.Log("GAME PAUSED");
    	} else {

      		Debug.Log("GAME UNPAUSED");

      		DateTime DateSaved_lastDatePlay = DateTime.Now;
      		// Without a saved restart date, the gap is about zero, because the current time is
      		// compared with itself.
      		if(PlayerPrefs.GetString("restartDate") != string.Empty){
				DateSaved_lastDatePlay = DateTime.Parse(PlayerPrefs.GetString("restartDate"));
				PlayerPrefs.SetString("restartDate",System.DateTime.Now.ToString());
				
			}

			TimeSpan TimeTabletMenu=  DateTime.Now - DateSaved_lastDatePlay;

				// For example, returning after 6 minutes gives 360 seconds and reloads the game,
				// while 4 minutes does not.
				if(TimeTabletMenu.TotalSeconds > 300)
			{
				
				PlayerPrefs.SetString("restartDate",DateTime.Now.ToString());
				riaviagioco();
				Debug.Log("GAME RESTART");
			}


      		Time.timeScale = 1;
      
      // recalculate all active timers' time
      		DateTime pausedDateTime = new DateTime(pausedTimeTick);
      		DateTime currentTime = new DateTime(DateTime.Now.ToUniversalTime().Ticks);
      
     		// Every timer in the list absorbs the same gap; a 90 second pause takes 90 from each
     		// remaining time.
     		TimeSpan timeDifference = currentTime - pausedDateTime;
      		if (timersList != null) {
        		for(int i = 0; i < timersList.Count; i++) {
          			timersList[i].unpause(timeDifference.TotalSeconds);
       	 		}
			}
    	}
  	}

		static public  void riaviagioco()
		{
			DestroyImmediate(GameObject.Find("Managers"));
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}

	IEnumerator checkInternetConnection ()
	{
		for (; ;)
		{
			int attempt = 1;
			// Each round tries up to googleCheckAttempts requests and waits
			// googleCheckAttemptsInterval after each failure except the last; with the defaults,
			// that is three tries 5 s apart.
			while (attempt <= googleCheckAttempts)
			{
				WWW www = new WWW("http://google.com");
				yield return www;
				
				if (www.error != null) {
					
					if (attempt == googleCheckAttempts)
					{
				
						// Because WaitForSeconds runs on scaled time, the wait at the end of the
						// round stalls until something sets timeScale back above zero.
						Time.timeScale = 0;

						PopUpErrorHandler.onErrorActionClick += PopUpErrorHandler.OnConnectionErrorActionClick;
				
						PopUpErrorHandler.ShowErrorMessage("lbl_title_error_connection","lbl_message_error_connection","lbl_button_error_connection",string.Empty,string.Empty);

						AnaliticsManager.SendDesignEvent ("ERROR:ConnectionError:NoConnection:TimerManager");

						break;
					}
					else
					{
						yield return new WaitForSeconds (googleCheckAttemptsInterval);
					}
				}
				else
				{
					break;
				}

				attempt++;
			}

			yield return new WaitForSeconds (googleConnectionInterval);

		}
	}
}
