/*
 * Works with a PlayFab player statistic whose name changes with each tournament round.
 * getCurrentStatName turns the time since TournamentData.startingdate into a round index. The get,
 * save and leaderboard calls all use that name, so calls made at the same moment address the same
 * round. Results are only logged.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayFab.ClientModels;
using System;
using PlayFab;
using SA.Common.Pattern;

public class TornamentManager : MonoBehaviour
{


	public void getCurrentStats()
	{
		var currentStatName = getCurrentStatName();

		List<string> statNames = new List<string>();
		statNames.Add(currentStatName);


		GetPlayerStatisticsRequest playerStatRequest = new GetPlayerStatisticsRequest
		{
			StatisticNames = statNames
		};

		PlayFabClientAPI.GetPlayerStatistics(playerStatRequest,
			(GetPlayerStatisticsResult result) =>
			{
				Debug.Log("Got Playerstat");

				// An empty list means the player has no value yet for this round's statistic.
				if (result.Statistics.Count > 0)
				{
					Debug.Log(result.Statistics[0].StatisticName);

					Debug.Log("val " + result.Statistics[0].Value);
					Debug.Log("ver " + result.Statistics[0].Version);
				}
				else {
					Debug.Log("stat non trovata");
				}

			},
			(PlayFabError error) =>
			{
				Debug.Log("error Playerstat");
			});
	}

	public void saveCurrentStats()
	{
		var currentStatName = getCurrentStatName();

		List<StatisticUpdate> statUpdateList = new List<StatisticUpdate>();
		StatisticUpdate itemStatistic = new StatisticUpdate();
		// The value goes only to this round's statistic. A later round writes to a differently
		// named one.
		itemStatistic.StatisticName = currentStatName;
		itemStatistic.Value = UnityEngine.Random.Range(100, 1000);
		statUpdateList.Add(itemStatistic);


		UpdatePlayerStatisticsRequest userStatisticItem = new UpdatePlayerStatisticsRequest { Statistics = statUpdateList };


		PlayFabClientAPI.UpdatePlayerStatistics(userStatisticItem,
			(UpdatePlayerStatisticsResult result) =>
			{
				Debug.Log("updated stats ");
				Debug.Log(result.CustomData);

			},
			(PlayFabError error) =>
			{
				Debug.Log("error update stats");
			});
	}

	public string getCurrentStatName()
	{
		DateTime startData;

		// The start date is read the same on every device. If it fails to parse, startData stays
		// DateTime.MinValue and the round index becomes very large.
		DateTime.TryParse(TournamentData.startingdate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out startData);

		TimeSpan difference = DateTime.Now.ToUniversalTime() - startData;
		Debug.Log("currentTournament " + difference.TotalSeconds / TournamentData.durata);

		// The round index is elapsed seconds divided by the round length in seconds, truncated,
		// e.g. 250000 / 86400 gives 2.
		int currentglobalStatus = (int)(difference.TotalSeconds / TournamentData.durata);

		// D3 pads the index to at least three digits. Round 2 gives the base name plus "002", and
		// round 1000 gives the base name plus "1000".
		return TournamentData.TurnemtStatName + currentglobalStatus.ToString("D3");
	}

	public void getLeaderboard()
	{

		string currentStatName = getCurrentStatName();
		// Asks for this round's statistic, passing 20 and 0. UpdateLeaderbord receives the result.
		FindObjectOfType<PlayfabManager>().getTournamentLeaderboard(UpdateLeaderbord, currentStatName, 20, 0);
	}

	public void UpdateLeaderbord(LeaderboardData leaderboard)
	{
		Debug.Log("Dimensione Leaderbord " + leaderboard.leaderboardList.Count);
	}
}
