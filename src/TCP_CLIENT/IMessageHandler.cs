namespace TCP_CLIENT.Base
{
    /// <summary>
    /// Receives the server's messages and the connection's events.
    /// </summary>
    public interface IMessageHandler
    {
        void onMessage(Message message);
        void onConnectionFail(bool isMain);
        void onConnectOK(bool isMain);
        void onDisconnected(bool isMain);
    }
}
