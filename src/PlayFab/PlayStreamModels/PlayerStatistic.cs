using System;

namespace PlayFab.PlayStreamModels
{
    /// <summary>
    /// A statistic associated with a player, e.g. Level, Gold, Headshots, Kills, Games Played
    /// </summary>
    [Serializable]
    public class PlayerStatistic
    {
        /// <summary>
        /// Unique identifier for this statistic.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// The version of this statistic, when statistic were reset in the past
        /// </summary>
        public int StatisticVersion { get; set; }
        /// <summary>
        /// Current value of the requested statistic for the local player.
        /// </summary>
        public int StatisticValue { get; set; }
        /// <summary>
        /// Unique name of this statistic.
        /// </summary>
        public string Name { get; set; }
    }
}
