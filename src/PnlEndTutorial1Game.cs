/*
 * Handles the button on the end-of-tutorial-1 panel. Depending on the skip flag it either jumps to
 * tutorial 3 in the End scene or moves on to tutorial 2 in MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PnlEndTutorial1Game : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onclick(){
		AudioManager.playEffect("Click_generic");
		AnaliticsManager.SendDesignEvent("TUTORIAL:Step5_Complete1");
		// Set by TutorialManager.setTutorialFromConfig case 2, so tutorial 2 is skipped.
		if (TutorialManager.saltattut2) {
			TutorialManager.saltaTutoria2();
			SceneManager.LoadScene("End");
		} else {
			TutorialManager.isTutorial1 = false;
			TutorialManager.isTutorial2 = true;
			TutorialManager.setState (tutorialState.tut2);
			TutorialManager.endtut1 = true;


			SceneManager.LoadScene ("MainMenu");
		}
	}
}
