// Stand-in for the game server: listens on GAME_SERVER, logs every frame and answers from a script.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Listens on the host:port named by GAME_SERVER, preferring an IPv4 address of that host, and
    /// serves each accepted client on its own background thread. Each frame is a 4-byte big-endian
    /// length, then a 2-byte big-endian code and the body; the length counts the code and the body,
    /// so a 3-byte body gives 5. Each received frame is logged and answered with the frames of the
    /// script rules that match it, and the matching is given the codes this client sent before.
    /// Lines typed on standard input are sent as frames to the connected clients, with each
    /// stream's writes locked so frames don't interleave.
    /// </summary>
    public static class Program
    {
        private static Script Script;
        // The streams of the connected clients.
        private static readonly List<NetworkStream> Clients = new List<NetworkStream>();

        public static int Main(string[] args)
        {
            string address = Environment.GetEnvironmentVariable("GAME_SERVER");
            int colon = address == null ? -1 : address.LastIndexOf(':');
            if (colon <= 0 || !int.TryParse(address.Substring(colon + 1), out int port) || port < 0 || port > 65535)
            {
                Console.Error.WriteLine("GameServer: set GAME_SERVER to the address to listen on, as host:port");
                return 2;
            }
            string path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "default.script");
            TcpListener listener;
            try
            {
                Script = Script.Load(path);
                IPAddress[] hosts = Dns.GetHostAddresses(address.Substring(0, colon).Trim('[', ']'));
                listener = new TcpListener(Array.Find(hosts, h => h.AddressFamily == AddressFamily.InterNetwork) ?? hosts[0], port);
                listener.Start();
            }
            catch (Exception e) when (e is IOException || e is FormatException || e is SocketException || e is UnauthorizedAccessException)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                return 1;
            }
            Console.Error.WriteLine($"GameServer: listening on {listener.LocalEndpoint} with {Path.GetFullPath(path)}");
            new Thread(ReadInput) { IsBackground = true }.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        // Reads one client's frames in order and answers each from the script.
        private static void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            string remote = client.Client.RemoteEndPoint.ToString();
            HashSet<short> seen = new HashSet<short>();
            Log("connect " + remote);
            lock (Clients)
            {
                Clients.Add(stream);
            }
            try
            {
                Answer(stream, rule => rule.OnConnect);
                byte[] head = new byte[4];
                while (stream.ReadAtLeast(head, 4, false) == 4)
                {
                    int length = BinaryPrimitives.ReadInt32BigEndian(head);
                    if (length < 2 || length > 64 << 20)
                    {
                        throw new InvalidDataException("bad frame length " + length);
                    }
                    byte[] frame = new byte[length];
                    stream.ReadExactly(frame);
                    short code = BinaryPrimitives.ReadInt16BigEndian(frame);
                    byte[] body = frame[2..];
                    Log("recv", code, body);
                    Answer(stream, rule => rule.Matches(code, body, seen, Script.Dir));
                    seen.Add(code);
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException)
            {
                Console.Error.WriteLine($"GameServer: {remote}: {e.Message}");
            }
            lock (Clients)
            {
                Clients.Remove(stream);
            }
            client.Close();
            Log("disconnect " + remote);
        }

        // Sends the frames of every rule that fires, in file order.
        private static void Answer(NetworkStream stream, Predicate<Rule> fires)
        {
            foreach (Rule rule in Script.Rules.FindAll(fires))
            {
                foreach (Frame frame in rule.Sends)
                {
                    Send(stream, frame.Code, frame.Body(Script.Dir));
                }
            }
        }

        // Each line typed on standard input is one frame, sent to every connected client.
        private static void ReadInput()
        {
            StreamReader input = new StreamReader(Console.OpenStandardInput(), new UTF8Encoding(false));
            for (string line = input.ReadLine(); line != null; line = input.ReadLine())
            {
                try
                {
                    List<string> tokens = Script.Tokenize(line);
                    if (tokens.Count == 0)
                    {
                        continue;
                    }
                    Frame frame = Frame.Parse(tokens, 0, tokens.Count);
                    byte[] body = frame.Body(Script.Dir);
                    NetworkStream[] clients;
                    lock (Clients)
                    {
                        clients = Clients.ToArray();
                    }
                    foreach (NetworkStream stream in clients)
                    {
                        Send(stream, frame.Code, body);
                    }
                }
                catch (FormatException e)
                {
                    Console.Error.WriteLine("GameServer: " + e.Message);
                }
            }
        }

        // Sends one frame; a null body (a file that could not be read) sends nothing.
        private static void Send(NetworkStream stream, short code, byte[] body)
        {
            if (body == null)
            {
                return;
            }
            byte[] frame = new byte[6 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, 2 + body.Length);
            BinaryPrimitives.WriteInt16BigEndian(frame.AsSpan(4), code);
            body.CopyTo(frame, 6);
            lock (stream)
            {
                try
                {
                    stream.Write(frame);
                    Log("send", code, body);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // The client's own thread reports the disconnect.
                }
            }
        }

        // "recv <code> <first byte> <rest in hex>", and the same for send.
        private static void Log(string kind, short code, byte[] body)
        {
            string first = body.Length == 0 ? "-" : ((sbyte)body[0]).ToString();
            Log($"{kind} {code} {first} {Convert.ToHexStringLower(body.AsSpan(Math.Min(1, body.Length)))}");
        }

        private static void Log(string line)
        {
            Console.Out.WriteLine(line);
            Console.Out.Flush();
        }
    }
}
