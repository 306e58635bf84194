/*
 * Receives both conflicting saved games with their data, plus a resolver that picks one.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public delegate void ConflictCallback(
      IConflictResolver resolver, ISavedGameMetadata original,
      byte[] originalData, ISavedGameMetadata unmerged,
      byte[] unmergedData);
}
