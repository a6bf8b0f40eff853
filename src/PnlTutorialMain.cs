/*
 * Closing button of the final tutorial panel. It records the tutorial achievement, clears every
 * tutorial flag, sets state to noTut and destroys the panel.
 */
using UnityEngine;

public class PnlTutorialMain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onclick(){
		AudioManager.playEffect("Click_generic");
		AchivementChecker.instance.SetValue(AchievementTipe.CompletaTurorial,1, string.Empty);
		AnaliticsManager.SendDesignEvent("TUTORIAL:Step9_EndTutorial");
		TutorialManager.isTutorial1 = false;
		TutorialManager.isTutorial2 = false;
		TutorialManager.isTutorial3 = false;
		TutorialManager.setState (tutorialState.noTut);
		Destroy (gameObject);



	}
}
