using System;


namespace PlayFab.PlayStreamModels
{
    /// <summary>
    /// If logged in via 3rd party, the 3rd party will provide some basic info for querying their api
    /// </summary>
    [Serializable]
    public class PlayerLinkedAccount
    {
        /// <summary>
        /// Unique identifier of the service the player used to login
        /// </summary>
        public Nullable<LoginIdentityProvider> Platform { get; set; }
        /// <summary>
        /// Unique identifier of the player according to the 3rd party
        /// </summary>
        public string PlatformUserId { get; set; }
        /// <summary>
        /// Username according to the 3rd party
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Email according to the 3rd party
        /// </summary>
        public string Email { get; set; }
    }
}
