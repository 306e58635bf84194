namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// A quest state.
    /// </summary>
    public enum QuestState
    {
        /// <summary>
        /// Quest is scheduled to be released in the future.
        /// </summary>
        Upcoming = 1,

        /// <summary>
        /// Quest is available.
        /// </summary>
        Open = 2,

        /// <summary>
        /// Quest has been accepted by the player.
        /// </summary>
        Accepted = 3,

        /// <summary>
        /// Quest has been completed, but not claimed.
        /// </summary>
        Completed = 4,

        /// <summary>
        /// Quest is not available for the player anymore, as the service has dropped this one.
        /// </summary>
        Expired = 5,

        /// <summary>
        /// Quest completion criteria cannot be around anymore because cloud resources were changed by the server.
        /// </summary>
        Failed = 6
    }
}
