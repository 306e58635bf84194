namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Claim status.
    /// </summary>
    public enum QuestClaimMilestoneStatus
    {
        /// <summary>
        /// The claim was successful. You can now go ahead and give the user their reward.
        /// </summary>
        Success = 0,

        /// <summary>
        /// We were unable to claim. Examples of bad arguments include being passed
        /// an invalid quest or milestone ID.
        /// </summary>
        BadInput = 1,

        /// <summary> There was an internal problem (connecting to the service). </summary>
        InternalError = 2,

        /// <summary> There was an authorization problem. </summary>
        NotAuthorized = 3,

        /// <summary>  The service timed out. </summary>
        Timeout = 4,

        /// <summary>  The milestone was already claimed by this player. </summary>
        MilestoneAlreadyClaimed = 5,

        /// <summary>  We were unable to claim the milestone, for some other unknown reason. </summary>
        MilestoneClaimFailed = 6
    }
}
