namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary> Strategy for resolving saved game conflicts. </summary>
    public enum ConflictResolutionStrategy
    {


        /// <summary> Use the saved game that was played for the longest. </summary>
        UseLongestPlaytime = 0,


        /// <summary> Use the original saved game. </summary>
        UseOriginal = 1,


        /// <summary> Use the unmerged saved game. </summary>
        UseUnmerged = 2
    }
}
