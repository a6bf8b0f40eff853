/*
 * Fills one tournament leaderboard row from an OpponentData: rank badge or number, level, name,
 * score, background sprite and profile picture. SetHolder runs the whole setup, and the picture
 * loads in a coroutine that OnDisable stops. The info button opens the opponent profile panel
 * found in Start, so Start must have run before showOpponentClick.
 */
using UnityEngine;
using System.Collections;
using PlayFab.ClientModels;
using UnityEngine.SceneManagement;
using AssetBundles;

public class PositionTabHandler : MonoBehaviour
{

	public UILabel lbl_Position;


	public GameObject Badge01;
	public GameObject Badge02;
	public GameObject Badge03;

	public GameObject ProfilePnl;

	public GameObject btnInfo;

	public UILabel lblPlayerLavel;
	public UILabel lblPlayerName;
	public UILabel lblPlayerScore;

	[Header("image profile")]
	public Sprite baseProfIcon;
	public GameObject imageLoader;
	public UI2DSprite ProfileIcon;

	public OpponentData DATA;

	void Start()
	{
		ProfilePnl = FindObjectOfType<TournamentLeaderbordHandler>().OpponentProfile;

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	public void SetHolder(OpponentData _Data)
	{
		bool isPlayer = false;
		DATA = _Data;
		// The player's own row hides the info button and later picks the highlighted backgrounds.
		if (DATA.playfabId == PlayerData.Instance.playerId)
		{
			btnInfo.SetActive(false);
			isPlayer = true;
		}

		// chartPosition counts from zero, so entry 0 is shown as rank 1.
		int temppos = _Data.chartPosition + 1;
		setBadgePosition(temppos);
		lblPlayerLavel.text = "" + DATA.level;
		lblPlayerName.text = _Data.name;
		lblPlayerScore.text = "" + _Data.chartScore;

		if (DATA.ProfileImageUrl != string.Empty)
		{
			imageLoader.SetActive(true);
			// StartCoroutine fails on an inactive object, so the download starts only while the
			// row is active.
			if (this.gameObject.activeInHierarchy) StartCoroutine(LoadCoroutin(DATA.ProfileImageUrl));
		}
		else
		{
			ProfileIcon.sprite2D = baseProfIcon;
		}
		SetBackGround(temppos, isPlayer);
	}

	public void setBadgePosition(int tempPosition)
	{
		Badge01.SetActive(false);
		Badge02.SetActive(false);
		Badge03.SetActive(false);
		// Ranks 1 to 3 show only their badge. Any other rank shows only the text, so rank 7 gives
		// "#7".
		lbl_Position.text = string.Empty;
		switch (tempPosition)
		{
			case 1:
				Badge01.SetActive(true);
				break;
			case 2:
				Badge02.SetActive(true);
				break;
			case 3:
				Badge03.SetActive(true);

				break;
			default:
				lbl_Position.text = "#" + tempPosition;
				break;
		}
	}

	public void setImageProfile(string url)
	{
		if (url != string.Empty && url != null)
		{
			imageLoader.SetActive(true);
			StartCoroutine(LoadCoroutin(url));
		}
		else
		{
			ProfileIcon.sprite2D = baseProfIcon;
		}
	}

	public void SetBackGround(int position, bool Player)
	{
		string Backgorund = "PositionHolder_";
		// Names come out as PositionHolder_2_pl for the player at rank 2, PositionHolder_3 for
		// anyone else at rank 3, and PositionHolder_my or PositionHolder_n below rank 3. Each of
		// these must exist under Resources at Img/Tournament.
		if (position > 3)
		{
			if (Player)
			{
				Backgorund += "my";
			}
			else
			{
				Backgorund += "n";
			}
		}
		else
		{

			Backgorund += position;

			if (Player)
			{
				Backgorund += "_pl";
			}
		}
		gameObject.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Img/Tournament/" + Backgorund);
	}

	public void setPosition(int pos)
	{
		setBadgePosition (pos);
	}

	//eventi triggerati dai button	
	public void showOpponentClick()
	{
		AudioManager.playEffect("Click_generic");
		ProfilePnl.SetActive(true);
		ProfilePnl.GetComponent<OpponentProfileHandler>().SetData(DATA);
	}

	private IEnumerator LoadCoroutin(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		imageLoader.SetActive(false);
		// On error the previous sprite stays. On success the whole texture becomes a sprite
		// pivoted at its centre.
		if (www.error == null)
		{
			ProfileIcon.sprite2D = Sprite.Create(www.texture, new Rect(0.0f, 0.0f, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
		}
		else
		{
			Debug.Log("ErrorLoadingImage");
		}
	}
}
