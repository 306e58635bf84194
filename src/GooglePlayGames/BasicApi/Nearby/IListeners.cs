/*
 * Two listener contracts for nearby connections: one receives messages and disconnects from
 * connected endpoints, the other reports endpoints found or lost during discovery.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
    public interface IMessageListener
    {

        void OnMessageReceived(
          string remoteEndpointId,
          byte[] data,
          bool isReliableMessage);


        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }


    public interface IDiscoveryListener
    {

        void OnEndpointFound(EndpointDetails discoveredEndpoint);


        void OnEndpointLost(string lostEndpointId);
    }
}
