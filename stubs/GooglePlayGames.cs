// Stand-in for the Google Play Games plugin: the types that the plugin files in src/ name, declarations only.
namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus { }

    public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }

    public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public class EndpointDetails { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public static class Callbacks { }
}
