/*
 * Shows a popup for an unlocked achievement. SetAnimation sets the localized text and icon, scales
 * the popup in, and schedules ResetAnimation for two seconds later. ResetAnimation scales it out
 * and removes the first entry of AchivementChecker's list. Two seconds after that,
 * AnimationOnGoing is cleared so the next popup can start.
 */
using UnityEngine;

public class AchivementEffectHandler : MonoBehaviour {

	public UILabel InfoText;
	public TweenScale ScaleHandler;
	public UI2DSprite Icon;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetAnimation(string textIndo, string icontext)
	{
		FindObjectOfType<ProfileHandler>().SendMessage ("checkAchivement");
		InfoText.text = LocalizedString.GetText (textIndo);
		StartCoroutine(LoadAssetBundles.insance.setSprite("icone", icontext, Icon));
		ScaleHandler.PlayForward ();
		Invoke ("ResetAnimation", 2.0f);
		PlayerPrefs.SetInt ("AchiToRedeem", 1);
	}

	void ResetAnimation()
	{
		ScaleHandler.PlayReverse ();
		AchivementChecker.instance.listaAchivementSbloccati.RemoveAt(0);
		Invoke ("readyForNextAchivement", 2.0f);
	}

	void readyForNextAchivement()
	{
		AchivementChecker.instance.AnimationOnGoing = false;
	}
}
