namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>Initialization status.</summary>
    public enum InitializationStatus
    {
        /// <summary>Initialization succeeded</summary>
        Success = 0,

        /// <summary>A version update is required in order to use the API.</summary>
        VersionUpdateRequired = 1,

        /// <summary>An internal error occurred during initialization.</summary>
        InternalError = 2,
    }
}
