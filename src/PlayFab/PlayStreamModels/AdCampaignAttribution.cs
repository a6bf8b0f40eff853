using System;

namespace PlayFab.PlayStreamModels
{
    /// <summary>
    /// Basic details related to a players attribution back to a marketing campaign by a third party
    /// </summary>
    [Serializable]
    public class AdCampaignAttribution
    {
        /// <summary>
        /// Which advertising attribution platform, e.g. Adjust, AppsFlyer, TUNE
        /// </summary>
        public string Platform { get; set; }
        /// <summary>
        /// The identifier of the marketing campaign, ad network, adgroup, etc
        /// </summary>
        public string CampaignId { get; set; }
        /// <summary>
        /// The utc timestamp when the player was attributed back to the marketing campaign
        /// </summary>
        public DateTime AttributedAt { get; set; }
    }
}
