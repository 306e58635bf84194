namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Acceptance result status codes.
    /// </summary>
    public enum QuestAcceptStatus
    {
        /// <summary>
        /// Successfully accepted quest.
        /// </summary>
        Success = 0,

        /// <summary> We were unable to accept. </summary>
        BadInput = 1,

        /// <summary> There was an internal problem (connecting to the service). </summary>
        InternalError = 2,

        /// <summary> There was an authorization problem. </summary>
        NotAuthorized = 3,

        /// <summary>  The service timed out. </summary>
        Timeout = 4,

        /// <summary>
        /// The quest is not available to be accepted (not upcoming or open anymore).
        /// </summary>
        QuestNoLongerAvailable = 5,

        /// <summary>
        /// The quest has not been started yet (it expires before its start date).
        /// </summary>
        QuestNotStarted = 6
    }
}
