namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Pass one of the conflicting metadata objects to keep that version.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Called in order to resolve a conflict.
        /// </summary>
        /// <param name="chosenMetadata">The new metadata.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
