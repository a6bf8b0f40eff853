/*
 * Shows one score slot's state by switching its miss, hit and current icons and setting its label.
 * An empty slot also drops its own sprite to half alpha.
 */
using UnityEngine;

public class TarghetPointHandler : MonoBehaviour
{
	public UI2DSprite targhetIconMiss;

	public UI2DSprite targhetIconHit;

	public UI2DSprite targhetCurrent;

	public UILabel textlabel;

	public float POINTS;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	/// <summary>
	/// An unknown state string changes nothing. "hit" needs a current target: POINTS gets as many
	/// decimals as that target's decimalpoints, so 9.5 with 2 shows 9.50. With 0 it uses the
	/// default float text.
	/// </summary>
	public void setState (string _state)
	{
		switch (_state) {
			case "empty":
				targhetIconMiss.gameObject.SetActive (false);
				targhetIconHit.gameObject.SetActive (false);
				targhetCurrent.gameObject.SetActive (false);
				GetComponent<UI2DSprite> ().color = new Color (1, 1, 1, 0.5f);
				textlabel.text = string.Empty;
				break;
			case "hit":
				targhetIconMiss.gameObject.SetActive (false);
				targhetIconHit.gameObject.SetActive (true);
				targhetCurrent.gameObject.SetActive (false);
				GetComponent<UI2DSprite> ().color = new Color (1, 1, 1, 1);

				string numberstring = "" + POINTS;
				if (LevelManager.Instance.currentTarget.GetComponent<TargetObj> ().targetbasedata.decimalpoints  >= 1) {
					numberstring = POINTS.ToString ("F" + LevelManager.Instance.currentTarget.GetComponent<TargetObj> ().targetbasedata.decimalpoints);
				}
				
				textlabel.text = numberstring;
				break;
			case "miss":
				targhetIconMiss.gameObject.SetActive (true);
				targhetIconHit.gameObject.SetActive (false);
				targhetCurrent.gameObject.SetActive (false);
				GetComponent<UI2DSprite> ().color = new Color (1, 1, 1, 1);
				textlabel.text = "0";
				break;
			case "current":
				targhetIconMiss.gameObject.SetActive (false);
				targhetIconHit.gameObject.SetActive (false);
				targhetCurrent.gameObject.SetActive (true);
				GetComponent<UI2DSprite> ().color = new Color (1, 1, 1, 1);
				textlabel.text = string.Empty;
				break;
		}
	}
}
