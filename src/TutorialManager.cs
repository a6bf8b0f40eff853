/*
 * Keeps tutorial progress as three PlayerPrefs flags plus a first-access flag, and a static state
 * read by the rest of the game. Awake turns the stored flags into a state, and the static methods
 * change flags and state together.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour {

	public static tutorialState state; 
	public static bool endtut1;
	public static bool saltattut2;

	/// <summary>
	/// Stored inverted: 0 means true. A missing key reads as 0, so on a fresh install every flag
	/// reads true.
	/// </summary>
	public static bool isFirstAccess {
		get { 
			return PlayerPrefs.GetInt ("isFirstAccess") == 0 ? true : false; 
		}
		set { 
			PlayerPrefs.SetInt ("isFirstAccess", value ? 0 : 1);
		}
	}

	public static bool isTutorial1 {
		get { 
			return PlayerPrefs.GetInt ("isTutorial1") == 0 ? true : false; 
		}
		set { 
			PlayerPrefs.SetInt ("isTutorial1", value ? 0 : 1);
		}
	}

	public static bool isTutorial2 {
		get { 
			return PlayerPrefs.GetInt ("isTutorial2") == 0 ? true : false; 
		}
		set { 
			PlayerPrefs.SetInt ("isTutorial2", value ? 0 : 1);
		}
	}

	public static bool isTutorial3 {
		get { 
			return PlayerPrefs.GetInt ("isTutorial3") == 0 ? true : false; 
		}
		set { 
			PlayerPrefs.SetInt ("isTutorial3", value ? 0 : 1);
		}
	}

	void Awake ()
	{
		if (isFirstAccess) {
			setState (tutorialState.tut1);
			isTutorial1 = true;
			isTutorial2 = false;
			isTutorial3 = false;
			isFirstAccess = false;
		} else {
			// Picks the first true flag in order 1, 2, 3, or noTut. With flags true, false, true
			// the state is tut1.
			if (isTutorial1)
				setState (tutorialState.tut1);
			if (!isTutorial1 && isTutorial2)
				setState (tutorialState.tut2);
			if (!isTutorial1 && !isTutorial2 && isTutorial3)
				setState (tutorialState.tut3);
			if (!isTutorial1 && !isTutorial2 && !isTutorial3)
				setState (tutorialState.noTut);
		}
	}

	public static void completeTutorial ()
	{
		isTutorial1 = false;
		isTutorial2 = false;
		isTutorial3 = false;
		isFirstAccess = false;
		setState (tutorialState.noTut);
	}

	public static void setState (tutorialState _state){
		state = _state;
	}

	// Use this for initialization
	void Start () {
		

	}

		public static void resettutorial(){
			setState (tutorialState.tut1);
			isTutorial1 = true;
			isTutorial2 = false;
			isTutorial3 = false;
			isFirstAccess = false;
			
		}

	/// <summary>
	/// Config 1 only logs. Config 2 keeps tutorial 1's stored value, clears 2 and 3 and sets the
	/// skip flag used after tutorial 1. Config 3 jumps straight to tutorial 3.
	/// </summary>
	public static void setTutorialFromConfig(int configvalue){

		switch (configvalue) {
				case 1:
					Debug.Log ("TUTORIALCONFIG 1 ");
						break;
				case 2:
					Debug.Log ("TUTORIALCONFIG 2 ");
				// Writes back the value just read, so tutorial 1's stored flag stays as it was.
				if(isTutorial1){
					isTutorial1=true;
				}

					isTutorial2=false;
					isTutorial3=false;
					isFirstAccess = false;
					setState (tutorialState.tut1);
					saltattut2=true;
						break;
				case 3:
					Debug.Log ("TUTORIALCONFIG 3 ");
					isTutorial1=false;
					isTutorial2=false;
					isTutorial3=true;
					isFirstAccess = false;
					setState(tutorialState.tut3);
						break;
				default:
						break;
		}
	}
	
	/// <summary>
	/// Jumps from the end of tutorial 1 to tutorial 3 and clears endtut1.
	/// </summary>
	public static void saltaTutoria2(){
	
		endtut1 =false;
		isTutorial1=false;
		isTutorial2=false;
		isTutorial3=true;
		isFirstAccess = false;
		setState(tutorialState.tut3);
	
	}

	// Update is called once per frame
	void Update () {
	}
}
