using System;

namespace PlayFab.PlayStreamModels
{
    /// <summary>
    /// Used to store history about PlayStream executions that were triggered by this event.
    /// </summary>
    [Serializable]
    public class PlayStreamEventHistory
    {
        /// <summary>
        /// The ID of the trigger that was fired by this event
        /// </summary>
        public string ParentTriggerId { get; set; }
        /// <summary>
        /// The ID of the event that triggered this event
        /// </summary>
        public string ParentEventId { get; set; }
        /// <summary>
        /// If true, there are downstream events that were triggered by this event. Set to true by PlayStream service.
        /// </summary>
        public bool TriggeredEvents { get; set; }
    }
}
