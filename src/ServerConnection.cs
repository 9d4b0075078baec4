/*
 * Connect in the constructor blocks until the socket is open, then starts the reader thread.
 * Receive keeps enqueuing frames under the queue lock until GSPacketIn.ReadFrom returns null or
 * the stream throws. The caller polls Dequeue for them. SendTCP writes straight to the same stream
 * on the caller's thread. Close shuts the client, which makes the reader's blocked read fail and
 * end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Game.Base.Packets;

/// <summary>
/// The TCP connection to the game server. Its thread only reads frames into a queue; the main thread
/// takes them out.
/// </summary>
public class ServerConnection
{
    private readonly TcpClient m_client;
    private readonly NetworkStream m_stream;
    private readonly Queue<GSPacketIn> m_received = new Queue<GSPacketIn>();

    // The client id the server gave out.
    public int Id;

    public bool IsConnected { get; private set; }

    public ServerConnection(string host, int port)
    {
        m_client = new TcpClient();
        m_client.Connect(host, port);
        m_stream = m_client.GetStream();
        IsConnected = true;
        // A background thread does not keep the process alive when the game exits.
        new Thread(Receive) { IsBackground = true }.Start();
    }

    private void Receive()
    {
        try
        {
            GSPacketIn packet;
            while ((packet = GSPacketIn.ReadFrom(m_stream)) != null)
            {
                lock (m_received)
                {
                    m_received.Enqueue(packet);
                }
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        // Reached at end of stream or after Close disposes the stream; any other exception type
        // escapes the thread instead.
        IsConnected = false;
    }

    public GSPacketIn Dequeue()
    {
        lock (m_received)
        {
            // Returns null instead of waiting when nothing has arrived, so the caller can poll
            // every frame.
            return m_received.Count > 0 ? m_received.Dequeue() : null;
        }
    }

    public void SendTCP(GSPacketIn packet)
    {
        byte[] frame = packet.ToArray();
        m_stream.Write(frame, 0, frame.Length);
    }

    public void Close()
    {
        m_client.Close();
    }
}
