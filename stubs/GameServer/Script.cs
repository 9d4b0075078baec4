// Stand-in for the game server: the script of answers, its frame syntax and the field encodings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace GameServer
{
    // A frame written as "<code> <field> <field> ...".
    public class Frame
    {
        public short Code;
        // Each field's encoder, given the script's folder.
        public List<Func<string, byte[]>> Fields = new List<Func<string, byte[]>>();

        public static Frame Parse(List<string> tokens, int start, int end)
        {
            Frame frame = new Frame { Code = ParseCode(start < end ? tokens[start] : "") };
            for (int i = start + 1; i < end; i++)
            {
                frame.Fields.Add(ParseField(tokens[i]));
            }
            return frame;
        }

        public static short ParseCode(string text)
        {
            return short.TryParse(text, out short code) ? code : throw new FormatException("bad frame code: " + text);
        }

        // The encoded body, or null when a json or file field cannot be read.
        public byte[] Body(string dir)
        {
            MemoryStream body = new MemoryStream();
            try
            {
                Fields.ForEach(field => body.Write(field(dir)));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                return null;
            }
            return body.ToArray();
        }

        // A field such as byte:117 or json:files.json; json and file are read each time they are sent.
        private static Func<string, byte[]> ParseField(string token)
        {
            int colon = token.IndexOf(':');
            string type = colon < 0 ? "" : token.Substring(0, colon);
            string value = token.Substring(colon + 1);
            if (type == "json")
            {
                return dir => Prefixed(Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(dir, value))), 4);
            }
            if (type == "file")
            {
                return dir => Prefixed(File.ReadAllBytes(Path.Combine(dir, value)), 4);
            }
            try
            {
                byte[] bytes = Encode(type, value);
                return dir => bytes;
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                throw new FormatException("bad field: " + token);
            }
        }

        private static byte[] Encode(string type, string value)
        {
            switch (type)
            {
                case "byte":
                    int number = int.Parse(value);
                    return new byte[] { (byte)(number >= -128 && number <= 255 ? number : throw new OverflowException()) };
                case "bool":
                    return new byte[] { bool.Parse(value) ? (byte)1 : (byte)0 };
                case "short":
                    return BigEndian(BitConverter.GetBytes(short.Parse(value)));
                case "int":
                    return BigEndian(BitConverter.GetBytes(int.Parse(value)));
                case "long":
                    return BigEndian(BitConverter.GetBytes(long.Parse(value)));
                case "float":
                    return BigEndian(BitConverter.GetBytes(float.Parse(value)));
                case "double":
                    return BigEndian(BitConverter.GetBytes(double.Parse(value)));
                case "str":
                    return Prefixed(Encoding.UTF8.GetBytes(value), 2);
                default:
                    throw new FormatException();
            }
        }

        private static byte[] BigEndian(byte[] bytes)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        // The data after its byte count, written in 2 or 4 bytes.
        private static byte[] Prefixed(byte[] data, int size)
        {
            byte[] count = BigEndian(size == 2 ? BitConverter.GetBytes(checked((ushort)data.Length)) : BitConverter.GetBytes(data.Length));
            return [.. count, .. data];
        }
    }

    // "on connect" or "on <code> <field> ... [after <code>]", with the frames it sends.
    public class Rule
    {
        public bool OnConnect;
        public Frame When;
        public short? After;
        public List<Frame> Sends = new List<Frame>();

        // Whether a received frame fires the rule; seen holds the codes the client sent before it.
        public bool Matches(short code, byte[] body, HashSet<short> seen, string dir)
        {
            if (OnConnect || code != When.Code || (After != null && !seen.Contains(After.Value)))
            {
                return false;
            }
            byte[] prefix = When.Body(dir);
            return prefix != null && body.AsSpan().StartsWith(prefix);
        }
    }

    public class Script
    {
        // A token: plain characters and double-quoted parts, in which \" and \\ are escapes.
        private static readonly Regex TokenPattern = new Regex(@"(?:""(?:\\.|[^""\\])*""|[^\s""])+");
        private static readonly Regex QuotedPattern = new Regex(@"""((?:\\.|[^""\\])*)""");

        public string Dir;
        public List<Rule> Rules = new List<Rule>();

        public static Script Load(string path)
        {
            Script script = new Script { Dir = Path.GetDirectoryName(Path.GetFullPath(path)) };
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                try
                {
                    List<string> tokens = Tokenize(lines[i]);
                    if (tokens.Count == 0)
                    {
                        continue;
                    }
                    if (tokens[0] == "send" && script.Rules.Count > 0)
                    {
                        script.Rules[^1].Sends.Add(Frame.Parse(tokens, 1, tokens.Count));
                    }
                    else if (tokens.Count == 2 && tokens[0] == "on" && tokens[1] == "connect")
                    {
                        script.Rules.Add(new Rule { OnConnect = true });
                    }
                    else if (tokens[0] == "on")
                    {
                        bool after = tokens.Count >= 4 && tokens[^2] == "after";
                        Frame when = Frame.Parse(tokens, 1, tokens.Count - (after ? 2 : 0));
                        script.Rules.Add(new Rule { When = when, After = after ? Frame.ParseCode(tokens[^1]) : null });
                    }
                    else
                    {
                        throw new FormatException("expected an on line or a send line under it");
                    }
                }
                catch (FormatException e)
                {
                    throw new FormatException($"{path}:{i + 1}: {e.Message}");
                }
            }
            return script;
        }

        // Splits a line at spaces; a line starting with # has no tokens.
        public static List<string> Tokenize(string line)
        {
            if (line.TrimStart().StartsWith('#'))
            {
                return new List<string>();
            }
            if (TokenPattern.Replace(line, "").Trim().Length > 0)
            {
                throw new FormatException("missing closing quote");
            }
            // Each quoted part loses its quotes and its escapes.
            return TokenPattern.Matches(line)
                .Select(t => QuotedPattern.Replace(t.Value, q => Regex.Replace(q.Groups[1].Value, @"\\([""\\])", "$1")))
                .ToList();
        }
    }
}
