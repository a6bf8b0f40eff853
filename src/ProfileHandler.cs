/*
 * Shows the player's name, level and experience bar in a profile widget, plus an achievement icon
 * when any achievement is unlocked. Update fills the labels once the user info is loaded, guarded
 * by isSet, and then animates the bar with fillbar.
 */
using UnityEngine;
using System.Collections;
using SA.Common;
using System.Collections.Generic;




public class ProfileHandler : MonoBehaviour {

	public UILabel lblxp;
	public UI2DSprite xpBar;
	public UILabel lblName;
	public UILabel lblPlayerLevel;
	public GameObject IconAchivement;
    public bool isSet = false;


	void OnEnable()
	{

        
		xpBar.fillAmount = 0;

		if(DataManager.Instance.isUserInfoLoaded)
		{
			xpBar.fillAmount = (float) PlayerData.Instance.xpPoint / (float) PlayerData.XpForLEvelUp();
		}

		checkAchivement();
	}

	// Update is called once per frame
	void Update () {
	  
		if(DataManager.Instance.isUserInfoLoaded)
		{

            // isSet makes this block run once per component instance.
            if (!isSet)
            {
                lblName.text = PlayerData.Instance.name;
                lblPlayerLevel.text = PlayerData.Instance.level.ToString();
                lblxp.text = "" + PlayerData.Instance.xpPoint + "/" + PlayerData.XpForLEvelUp();

                // SET IMAGE
                xpBar.gameObject.SetActive(true);
                isSet = true;
                if (FacebookManager.instance.profileImage)
                {
                    transform.FindChild("Icon").transform.FindChild("img").GetComponent<UI2DSprite>().sprite2D = FacebookManager.instance.profileImage;
                }

                StartCoroutine(fillbar());
            }


		}
        
	}

	public void checkAchivement()
	{
		IconAchivement.SetActive(false);
		foreach(AchievementData value in AchievementData.objectList.Values)
		{
			if(value.state == AchievementState.unlocked)
			{
				IconAchivement.SetActive(true);
				break;
			}
		}
	}

	IEnumerator fillbar()
	{
		xpBar.fillAmount = 0;

		float tempFloat;
		tempFloat=(float) PlayerData.Instance.xpPoint / (float) PlayerData.XpForLEvelUp();

		// A zero ratio is raised to 0.01 so that the loop below adds a nonzero step each frame and
		// can end.
		if(tempFloat ==0)
			tempFloat = 0.01f;
		// Each frame adds the whole target, so with a ratio of 0.3 the fill goes to 0.3 and then
		// 0.6 before the loop stops, and the line after the loop sets it back to 0.3.
		while(xpBar.fillAmount <= tempFloat)
		{
			xpBar.fillAmount +=tempFloat;
			yield return null;
		}

		xpBar.fillAmount = tempFloat;
	}
	public void OnProvileClick()
	{
		MainMenuManager.instance.gotoPage(navPosition.profile);
	}
}
