/*
 * Callback shape for a received multiplayer invitation plus an auto-accept flag.
 */
namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(
      GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
      bool shouldAutoAccept);
}
