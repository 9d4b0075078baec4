using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Game.Base.Packets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The client as the host starts it, in this process: a fresh scene built by the host's scene builder,
/// a temporary data folder, and a loopback listener in the place of the game server.
/// </summary>
public sealed class Client : IDisposable
{
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private readonly TcpListener m_listener;
    private NetworkStream m_server;
    // What the engine logs (Debug.LogException among it) while the client runs.
    private readonly StringWriter m_errors = new StringWriter();
    private readonly TextWriter m_stderr = Console.Error;

    public Client(bool withServer = true, Action<string> prepareDataDir = null)
    {
        Console.SetError(m_errors);
        ResetStatics();
        EngineLoop.Reset();
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable(Application.DataFolderVariable, DataDir);
        if (prepareDataDir != null)
        {
            prepareDataDir(DataDir);
        }
        m_listener = new TcpListener(IPAddress.Loopback, 0);
        m_listener.Start();
        Environment.SetEnvironmentVariable(SocketManager.ServerAddressVariable, "127.0.0.1:" + ((IPEndPoint)m_listener.LocalEndpoint).Port);
        if (!withServer)
        {
            m_listener.Stop();
        }
        SceneBuilder.Build();
        Frames(1);
        if (withServer)
        {
            Accept();
        }
    }

    // The client's next connection, in the place of the one it dropped (a relogin).
    public void Accept()
    {
        m_server?.Close();
        m_server = m_listener.AcceptTcpClient().GetStream();
        m_server.ReadTimeout = 5000;
    }

    // The game keeps its singletons, lists and the current map in statics; a new scene starts them afresh.
    private static void ResetStatics()
    {
        foreach (Type type in typeof(GameCanvasManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.GetValue(null) is System.Collections.IList list)
                {
                    // A fixed array (a table of the code's) stays as it is.
                    if (!list.IsFixedSize)
                    {
                        list.Clear();
                    }
                }
                else if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
        }
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Tick();
        }
    }

    // Runs frames until the condition holds, in real time, as frames from the server take a moment.
    public void Until(Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Frames(1);
            Thread.Sleep(2);
        }
    }

    public List<string> Show(string path = null)
    {
        return HostConsole.Show(path);
    }

    public bool Shows(string line)
    {
        return Show().Contains(line);
    }

    public void Run(string command)
    {
        HostConsole console = new HostConsole();
        console.Run(command);
        Frames(Math.Max(1, console.WaitFrames));
    }

    // A server message: the MESSAGE group with the command as its first byte.
    public void Message(sbyte command, params object[] fields)
    {
        Reply(ePacketType.MESSAGE, (byte)command, fields);
    }

    /// <summary>
    /// Sends a reply of a group: its first byte, then the fields as the client reads them (sbyte,
    /// bool, short, int, long, float, double, string, Guid, or a byte[] as length and bytes).
    /// </summary>
    public void Reply(ePacketType group, byte type, params object[] fields)
    {
        GSPacketIn packet = new GSPacketIn((int)group);
        packet.WriteByte(type);
        foreach (object field in fields)
        {
            switch (field)
            {
                case sbyte b: packet.WriteByte((byte)b); break;
                case bool b: packet.WriteBoolean(b); break;
                case short s: packet.WriteShort(s); break;
                case int i: packet.WriteInt(i); break;
                case long l: packet.WriteLong(l); break;
                case float f: packet.WriteFloat(f); break;
                case double d: packet.WriteDouble(d); break;
                case string s: packet.WriteString(s); break;
                case Guid g: packet.WriteGuid(g); break;
                case byte[] bytes:
                    packet.WriteInt(bytes.Length);
                    Array.ForEach(bytes, packet.WriteByte);
                    break;
                default: throw new ArgumentException("field type " + field.GetType());
            }
        }
        Send(packet);
    }

    public void Send(GSPacketIn packet)
    {
        byte[] frame = packet.ToArray();
        m_server.Write(frame, 0, frame.Length);
    }

    // An object field: the JSON text as a length and its bytes.
    public static byte[] Json(string json)
    {
        return System.Text.Encoding.UTF8.GetBytes(json);
    }

    // The next frame the client sent.
    public GSPacketIn Received()
    {
        Until(() => m_server.DataAvailable);
        return GSPacketIn.ReadFrom(m_server);
    }

    // The next frame the client sent with this code and first byte, past any others.
    public GSPacketIn Next(int code, int type)
    {
        while (true)
        {
            GSPacketIn packet = Received();
            if (packet.Code == code && packet.ReadByte() == type)
            {
                return packet;
            }
        }
    }

    public string Errors
    {
        get { return m_errors.ToString(); }
    }

    public void Dispose()
    {
        Console.SetError(m_stderr);
        m_stderr.Write(Errors);
        m_server?.Close();
        m_listener.Stop();
        Directory.Delete(DataDir, true);
    }
}
