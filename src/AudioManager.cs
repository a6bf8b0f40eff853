using UnityEngine;
public class AudioManager : MonoBehaviour

{
	
	public static AudioManager instance;				// This is a static variable, which means only one class will own it.
														// We'll use this variable to call all the other functions in this class.
	
	void Awake()
	{
		// Each Awake overwrites instance, so the last AudioManager to wake is the one the static
		// calls reach.
		instance = this;								// Assigning this object to our instance variable
		DontDestroyOnLoad(transform.gameObject);		// Setting is as DontDestroyOnLoad so it will exist in every scene (go read about it.)
		// A nonzero AudioOn means muted, so 0 means sound on; the key is rewritten as exactly 0 or
		// 1.
		if(PlayerPrefs.GetInt("AudioOn")!=0)
		{
			AudioManager.musicOn = false;
			AudioManager.sfxOn = false;
			PlayerPrefs.SetInt ("AudioOn", 1);
			SFX.SetActive(false);
			MUSIC.SetActive(false);
		}
		else
		{
			AudioManager.musicOn = true;
			AudioManager.sfxOn = true;
			PlayerPrefs.SetInt ("AudioOn", 0);
			SFX.SetActive(true);
			MUSIC.SetActive(true);
		}
	}
	
	// 2 simple functions here that play and stop audio.
	// https://docs.unity3d.com/ScriptReference/AudioSource.Play.html
	// https://docs.unity3d.com/ScriptReference/AudioSource.Stop.html
	// Go read more about AudioSources.
	
	public static void playMusic(string nome)			// This function will play our music(you need to grab the object in 
	{													// the editor). We also need to pass this function a string, which
		// The static wrappers do nothing until Awake has set instance, or while the matching on
		// flag is false.
		if (instance && AudioManager.musicOn) {
			instance.PlayMusic (nome);
		}
														// tells the instance we are gonna grab music that is name string
	}

	/// <summary>
	/// Not gated on musicOn, and spegniMusica clears musicOn, so playMusic is ignored afterwards
	/// until musicOn is set again.
	/// </summary>
	public static void stopMusic()
	{
		if (instance) {
			instance.spegniMusica ();
		}
	}
	
	public static void playEffect(string nome)
	{
		if (instance && AudioManager.sfxOn) {
			instance.PlayEffect (nome);
		}
	}
	
	public static void stopEffect(string nome)
	{
		if (instance && AudioManager.sfxOn) {
			instance.StopEffect (nome);
		}
	}

	public static void playEffectLoop(string nome)
	{
		if (instance && AudioManager.sfxOn) {
			instance.PlayEffectLoop (nome);
		}
	}
	
	public static void stopEffectLoop(string nome)
	{
		if (instance && AudioManager.sfxOn) {
			instance.StopEffectLoop (nome);
		}
	}

	public static void stopEffectNOW(string nome)
	{
		if (instance && AudioManager.sfxOn) {
			instance.StopEffectNOW (nome);
		}
	}

	/// <summary>
	/// Checks only that SFX is active, not sfxOn. A child named nome with an AudioSource must
	/// exist, or the GetComponent call throws.
	/// </summary>
	public void PlayEffect(string nome)
	{
		if (SFX.activeInHierarchy) {
			SFX.transform.FindChild (nome).GetComponent<AudioSource> ().Play ();
		}
	}

	public void StopEffect(string nome)
	{
		if (SFX.activeInHierarchy) {
			SFX.transform.FindChild (nome).GetComponent<AudioSource> ().Stop ();
		}
	}

	public void StopAllEffect()
	{
		if (instance && AudioManager.sfxOn && SFX.activeInHierarchy) {
			for(int i=0; i<SFX.transform.childCount;i++)
			{
				SFX.transform.GetChild(i).GetComponent<AudioSource>().Stop();
			}
		}
	}	
	
	/// <summary>
	/// Re-enabled first because StopEffectNOW disables the source, and a disabled AudioSource will
	/// not play.
	/// </summary>
	public void PlayEffectLoop(string nome)
	{
		if (SFX.activeInHierarchy) {
			SFX.transform.FindChild (nome).GetComponent<AudioSource> ().enabled = true;
			SFX.transform.FindChild (nome).GetComponent<AudioSource> ().Play ();	
			SFX.transform.FindChild (nome).GetComponent<AudioSource> ().loop = true;	
			
		}
	}
	
	public void StopEffectLoop(string nome)
	{
		if (SFX.activeInHierarchy) {
			SFX.transform.FindChild (nome).GetComponent<AudioSource> ().loop = false;
			SFX.transform.FindChild (nome).GetComponent<AudioSource> ().Stop ();
		}
	}

	public void StopEffectNOW(string nome)
	{
		if (SFX.activeInHierarchy) {
			SFX.transform.FindChild (nome).GetComponent<AudioSource> ().enabled = false;
			SFX.transform.FindChild (nome).GetComponent<AudioSource> ().loop = false;
			SFX.transform.FindChild (nome).GetComponent<AudioSource> ().Stop ();
		}
	}

	public void PlayMusic(string nome)
	{
		// Deactivating MUSIC stops any track already playing before nome starts; it also
		// reactivates MUSIC even if it was paused.
		MUSIC.gameObject.SetActive(false);
		MUSIC.gameObject.SetActive(true);
		MUSIC.transform.FindChild(nome).GetComponent<AudioSource>().Play();

	}

	public void spegniMusica()
	{
		MUSIC.SetActive(false);
		musicOn = false;
	}

	/// <summary>
	/// Static, so shared by every instance; Awake sets both from the AudioOn preference.
	/// </summary>
	public static bool sfxOn = true;
	public static bool musicOn = true;
	public GameObject MUSIC;
	public GameObject SFX;


	public void pausaAudio()
	{
		SFX.SetActive (false);
		MUSIC.SetActive (false);
	}
	/// <summary>
	/// Brings back only the groups whose flags are on, so a muted group stays off after a pause.
	/// </summary>
	public void unPausaAudio()
	{
		if (sfxOn) {
			SFX.SetActive (true);
		}
		if (musicOn) {
			MUSIC.SetActive (true);
		}
	}

	[Header ("settati da assetBundle")]
	public AudioSource shoot_sfx;
	public AudioSource target_sfx;
	public AudioSource scenario_music;
	public AudioSource target_text_effect_BUNDLE;

}
