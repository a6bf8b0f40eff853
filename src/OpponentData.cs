/*
 * Plain record of another player's profile and match statistics, with ids for several sign-in
 * services, a profile image URL plus sprite and loaded flag, and level defaulting to 1.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

public class OpponentData {

	public string name;
	public string fbId = string.Empty;
	public string gameCenterId = string.Empty;
	public string googlePlayId = string.Empty;
	public string playfabId;
	public string ProfileImageUrl = string.Empty;
	public Sprite profileImage;
	public bool profileImageLoaded;
	public int xpPoint;
	public int level = 1;
	public int matchPlayed;
	public int matchWon;
	public int perfectHit;
	public int totalShoot;
	public int targhetHit;
	public int gloalChartPoint;
	public int chartScore;
	public int chartPosition;

	public OpponentData() {
	}
}
