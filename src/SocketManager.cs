/*
 * Connects to the server named by the GAME_SERVER environment variable and passes what it receives
 * to packet handlers, one packet per frame. Start builds a table from packet code to handler by
 * reflection, gives itself to SenderPacket, and then connects. Update empties the connection's
 * queue. Once the queue is empty and the link is down, it reports the loss through MessageHandler
 * a single time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.Base.Packets;
using Packets.Server;
using TCP_CLIENT.Base;
using UnityEngine;

/// <summary>
/// Connects to the game server at the address of the setting (GAME_SERVER, "host:port"), and hands
/// each received frame, on the main thread, to the packet handler marked for its code.
/// </summary>
public class SocketManager : MonoBehaviour
{
    public const string ServerAddressVariable = "GAME_SERVER";

    private static SocketManager m_instance;

    public static SocketManager Instance
    {
        // FindObjectOfType gives null when no SocketManager is in the scene. That null is not
        // kept, so the search runs again on the next access.
        get { return m_instance ?? (m_instance = FindObjectOfType<SocketManager>()); }
    }

    public ClientSocket Socket = new ClientSocket();
    public IMessageHandler MessageHandler = new ReceivePacketHandler();

    private Dictionary<int, IPacketHandler> m_handlers;
    private bool m_connected;

    void Start()
    {
        // Each type in this assembly that implements IPacketHandler and carries
        // PacketHandlerAttribute gets one instance, keyed by its Code. If two types share a Code,
        // ToDictionary throws and Start ends before connecting.
        m_handlers = Assembly.GetExecutingAssembly().GetTypes()
            .Where(t => typeof(IPacketHandler).IsAssignableFrom(t) && t.GetCustomAttribute<PacketHandlerAttribute>() != null)
            .ToDictionary(t => t.GetCustomAttribute<PacketHandlerAttribute>().Code, t => (IPacketHandler)Activator.CreateInstance(t));
        SenderPacket.Instance.SocketMgr = this;
        ConnectToServer();
    }

    public void ConnectToServer()
    {
        try
        {
            // For example, "localhost:9000" gives host "localhost" and port 9000. A missing
            // variable, a missing colon or a port that is not a number throws here, and the catch
            // below reports it as a failed connection.
            string[] address = Environment.GetEnvironmentVariable(ServerAddressVariable).Split(':');
            Socket.LoginServer = new ServerConnection(address[0], int.Parse(address[1]));
            // This is set only after the connection object was built, so a later drop is reported
            // only for a connection that succeeded.
            m_connected = true;
            MessageHandler.onConnectOK(true);
        }
        catch (Exception e)
        {
            Debug.Log("Connection failed: " + e.Message);
            MessageHandler.onConnectionFail(true);
        }
    }

    public void DisConnect()
    {
        if (Socket.LoginServer != null)
        {
            Socket.LoginServer.Close();
        }
    }

    // One frame a frame, so that each frame's work shows before the next.
    void Update()
    {
        if (Socket.LoginServer == null)
        {
            return;
        }
        // A null packet means nothing is waiting this frame.
        GSPacketIn packet = Socket.LoginServer.Dequeue();
        if (packet != null)
        {
            if (m_handlers.TryGetValue(packet.Code, out IPacketHandler handler))
            {
                handler.HandlePacket(packet);
            }
            else
            {
                Debug.Log("No handler for frame " + packet.Code);
            }
        }
        else if (m_connected && !Socket.LoginServer.IsConnected)
        {
            // This is reached only when the queue is empty, so packets received before the drop
            // are still handled first. Clearing the flag keeps the report to one.
            m_connected = false;
            MessageHandler.onDisconnected(true);
        }
    }
}
