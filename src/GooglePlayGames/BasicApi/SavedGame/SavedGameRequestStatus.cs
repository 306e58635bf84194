namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary> Status on a saved game open request. </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary> Request was successful. </summary>
        Success = 1,


        /// <summary> There was a timeout communicating with the server. </summary>
        TimeoutError = -1,


        /// <summary> An internal error occurred. </summary>
        InternalError = -2,


        /// <summary> The server reported an authentication error. </summary>
        AuthenticationError = -3,


        /// <summary> The API is not being used correctly. </summary>
        BadInputError = -4
    }
}
