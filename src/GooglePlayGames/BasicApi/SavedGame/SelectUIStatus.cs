namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary> Status on a saved game select UI request. </summary>
    public enum SelectUIStatus
    {
        /// <summary> User successfully selected a saved game. </summary>
        SavedGameSelected = 1,


        /// <summary> User closed out of the UI  without choosing a saved game. </summary>
        UserClosedUI = 2,


        /// <summary> An internal error occurred. </summary>
        InternalError = -1,


        /// <summary> There was a timeout communicating with the server. </summary>
        TimeoutError = -2,


        /// <summary> The server reported an authentication error. </summary>
        AuthenticationError = -3,


        /// <summary> The API is not being used correctly. </summary>
        BadInputError = -4
    }
}
