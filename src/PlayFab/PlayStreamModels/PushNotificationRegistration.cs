using System;

namespace PlayFab.PlayStreamModels
{
    /// <summary>
    /// Represents a push notifications registration.
    /// </summary>
    [Serializable]
    public class PushNotificationRegistration
    {
        /// <summary>
        /// Notification configured endpoint
        /// </summary>
        public Nullable<PushNotificationPlatform> Platform { get; set; }
        /// <summary>
        /// Unique identifier for notification endpoint (i.e. PlayerId)
        /// </summary>
        public string NotificationEndpointARN { get; set; }
    }
}
