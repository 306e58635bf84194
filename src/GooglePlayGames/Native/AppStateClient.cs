/*
 * Internal contract for loading and updating byte data in numbered slots, each answering through a
 * state-loaded listener.
 */
namespace GooglePlayGames.Native
{
    internal interface AppStateClient
    {

        void LoadState(int slot, GooglePlayGames.BasicApi.OnStateLoadedListener listener);


        void UpdateState(int slot, byte[] data, GooglePlayGames.BasicApi.OnStateLoadedListener listener);
    }
}
