namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary> Represents the state of a quest milestone. </summary>
    public enum MilestoneState
    {
        /// <summary> This milestone state hasn't been determined yet, or is unknown. </summary>
        NotStarted = 1,

        /// <summary> This milestone hasn't been found. </summary>
        NotCompleted = 2,

        /// <summary>
        /// The player has met the criteria for this milestone,
        /// but hasn't yet called ClaimMilestone() on it.
        /// </summary>
        CompletedNotClaimed = 3,

        /// <summary> The milestone has been already claimed by the player. </summary>
        Claimed = 4
    }
}
