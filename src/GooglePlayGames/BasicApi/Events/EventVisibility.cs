namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>Event visibility status.</summary>
    public enum EventVisibility
    {
        /// <summary>Event is hidden</summary>
        Hidden = 1,

        /// <summary>Event has been revealed</summary>
        Revealed = 2,
    }
}
