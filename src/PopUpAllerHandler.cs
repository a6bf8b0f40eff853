using UnityEngine;

public class PopUpAllerHandler : MonoBehaviour {

    // Use this for initialization
    void Start() {
        
    }
	
	// Update is called once per frame
	void Update () {
	}


    public void BackClick()
    {
        AudioManager.playEffect("Click_generic");
        // Only deactivates; the popup object stays in the scene and can be shown again.
        gameObject.SetActive(false);
    }

    public void BuyClick()
    {
		AnaliticsManager.SendDesignEvent("INTERACTIVEPOPUP:NoWeaponCategory:Confirm");
        MainMenuManager.instance.gotoPage(navPosition.crate);
		// Hides this popup through the back path, so a confirm also plays the click sound after
		// jumping to the crate page.
		BackClick();
    }
}
