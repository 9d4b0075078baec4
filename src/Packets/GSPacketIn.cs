/*
 * Builds and parses the length-prefixed binary frames exchanged with the server. Write methods
 * append big-endian fields to a growing body, and ToArray adds the header; ReadFrom takes one
 * whole frame off a stream, and the Read methods then consume the body through a single cursor.
 * Fields must be read in the same order and with the same types as they were written, because
 * nothing in the body marks where one field ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Game.Base.Packets
{
    /// <summary>
    /// One frame between client and server: a 4-byte length of what follows, a 2-byte code, then the
    /// fields in the order they were written. Numbers are big-endian; a string is a 2-byte length and
    /// UTF-8 bytes; an object (JSON text) a 4-byte length and UTF-8 bytes.
    /// </summary>
    public class GSPacketIn
    {
        /// <summary>
        /// Body only, without the length and code header; ToArray adds the header and ReadFrom
        /// strips it.
        /// </summary>
        private readonly List<byte> m_body = new List<byte>();
        /// <summary>
        /// Read cursor into m_body; every Read call advances it by the bytes it consumed, and
        /// writes never move it.
        /// </summary>
        private int m_position;

        public int Code { get; private set; }

        public GSPacketIn(int command)
        {
            Code = command;
        }

        public GSPacketIn(int command, byte[] body) : this(command)
        {
            m_body.AddRange(body);
        }

        /// <summary>
        /// The bytes left to read.
        /// </summary>
        public int Available
        {
            get { return m_body.Count - m_position; }
        }

        public byte[] ToArray()
        {
            List<byte> frame = new List<byte>();
            // The length counts the 2-byte code plus the body: a 10-byte body gives a length of 12
            // and a 16-byte frame.
            frame.AddRange(BigEndian(BitConverter.GetBytes(m_body.Count + 2)));
            // The code is cast to short, so only its low 16 bits are sent.
            frame.AddRange(BigEndian(BitConverter.GetBytes((short)Code)));
            frame.AddRange(m_body);
            return frame.ToArray();
        }

        /// <summary>
        /// Reads one frame from a stream; null at the end of the stream.
        /// </summary>
        public static GSPacketIn ReadFrom(Stream stream)
        {
            byte[] length = ReadExactly(stream, 4);
            if (length == null)
            {
                return null;
            }
            // The length field covers both the code and the body, so this reads the rest of the
            // frame in one go.
            byte[] rest = ReadExactly(stream, BitConverter.ToInt32(BigEndian(length), 0));
            if (rest == null)
            {
                // A stream that ends inside a frame also gives null, just like a clean end.
                return null;
            }
            byte[] body = new byte[rest.Length - 2];
            Array.Copy(rest, 2, body, 0, body.Length);
            // The first two bytes are the code; the rest becomes the body, which is read from
            // position 0.
            return new GSPacketIn(BitConverter.ToInt16(BigEndian(new[] { rest[0], rest[1] }), 0), body);
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                // Stream.Read can return fewer bytes than asked for, so the loop keeps reading
                // until count is reached; a result of 0 means the stream has ended.
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        private static byte[] BigEndian(byte[] bytes)
        {
            // BitConverter uses the machine's byte order; reversing on little-endian machines
            // gives network order for writes and undoes it for reads. The array is reversed in
            // place and then returned.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        public void WriteByte(byte value)
        {
            m_body.Add(value);
        }

        public void WriteBoolean(bool value)
        {
            m_body.Add((byte)(value ? 1 : 0));
        }

        public void WriteShort(short value)
        {
            m_body.AddRange(BigEndian(BitConverter.GetBytes(value)));
        }

        public void WriteInt(int value)
        {
            m_body.AddRange(BigEndian(BitConverter.GetBytes(value)));
        }

        public void WriteLong(long value)
        {
            m_body.AddRange(BigEndian(BitConverter.GetBytes(value)));
        }

        public void WriteFloat(float value)
        {
            m_body.AddRange(BigEndian(BitConverter.GetBytes(value)));
        }

        public void WriteDouble(double value)
        {
            m_body.AddRange(BigEndian(BitConverter.GetBytes(value)));
        }

        public void WriteString(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // The length prefix counts UTF-8 bytes, not characters: "aé" writes a length of 3.
            WriteShort((short)bytes.Length);
            m_body.AddRange(bytes);
        }

        public void WriteGuid(Guid value)
        {
            // Written in Guid.ToByteArray's own layout rather than big-endian; ReadGuid rebuilds
            // the value from the same layout.
            m_body.AddRange(value.ToByteArray());
        }

        public byte[] ReadBytes(int count)
        {
            // GetRange throws if fewer than count bytes remain, as reported by Available.
            byte[] bytes = m_body.GetRange(m_position, count).ToArray();
            m_position += count;
            return bytes;
        }

        public byte ReadByte()
        {
            return ReadBytes(1)[0];
        }

        public bool ReadBoolean()
        {
            return ReadByte() != 0;
        }

        public short ReadShort()
        {
            return BitConverter.ToInt16(BigEndian(ReadBytes(2)), 0);
        }

        public int ReadInt()
        {
            return BitConverter.ToInt32(BigEndian(ReadBytes(4)), 0);
        }

        public long ReadLong()
        {
            return BitConverter.ToInt64(BigEndian(ReadBytes(8)), 0);
        }

        public float ReadFloat()
        {
            return BitConverter.ToSingle(BigEndian(ReadBytes(4)), 0);
        }

        public double ReadDouble()
        {
            return BitConverter.ToDouble(BigEndian(ReadBytes(8)), 0);
        }

        public string ReadString()
        {
            // The length is read as unsigned, so prefixes up to 65535 bytes are read as positive
            // counts.
            return Encoding.UTF8.GetString(ReadBytes((ushort)ReadShort()));
        }

        public string ReadObject()
        {
            // Objects use a 4-byte length, so they can be longer than the 2-byte string limit.
            return Encoding.UTF8.GetString(ReadBytes(ReadInt()));
        }

        public Guid ReadGuid()
        {
            return new Guid(ReadBytes(16));
        }
    }
}
