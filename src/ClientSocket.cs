/// <summary>
/// The client's side of the game connection: the link to the server and this client's identity.
/// </summary>
public class ClientSocket
{
    public ServerConnection LoginServer;

    public ServerConnection Client
    {
        get { return LoginServer; }
    }
}
