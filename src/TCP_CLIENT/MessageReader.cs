/*
 * Wraps one GSPacketIn and forwards each read to it, so every call takes the next field of the
 * frame. The fields must be read in the order the frame's format gives them. Several names share
 * one read: ReadBool and ReadBoolean, and likewise ReadString, ReadUTF and ReadStringUTF.
 */
using Game.Base.Packets;

namespace TCP_CLIENT.Base
{
    /// <summary>
    /// Reads a message's fields in order, as the frame's format gives them.
    /// </summary>
    public class MessageReader
    {
        private readonly GSPacketIn m_packet;

        public MessageReader(GSPacketIn packet)
        {
            m_packet = packet;
        }

        public sbyte ReadByte()
        {
            // A byte value above 127 comes back negative; for example, 200 gives -56.
            return (sbyte)m_packet.ReadByte();
        }

        public bool ReadBool()
        {
            return m_packet.ReadBoolean();
        }

        public bool ReadBoolean()
        {
            return m_packet.ReadBoolean();
        }

        public short ReadShort()
        {
            return m_packet.ReadShort();
        }

        public int ReadInt()
        {
            return m_packet.ReadInt();
        }

        public long ReadLong()
        {
            return m_packet.ReadLong();
        }

        public float ReadFloat()
        {
            return m_packet.ReadFloat();
        }

        public double ReadDouble()
        {
            return m_packet.ReadDouble();
        }

        public string ReadString()
        {
            return m_packet.ReadString();
        }

        public string ReadUTF()
        {
            return m_packet.ReadString();
        }

        public string ReadStringUTF()
        {
            return m_packet.ReadString();
        }

        /// <summary>
        /// The JSON text of an object.
        /// </summary>
        public string ReadObject()
        {
            return m_packet.ReadObject();
        }

        public void Read(ref sbyte[] data, int offset, int length)
        {
            // This copies the next length bytes into data from index offset onwards. For example,
            // offset 2 and length 3 fill data[2] to data[4]. The array must already have room
            // there, and it is never replaced despite the ref.
            byte[] bytes = m_packet.ReadBytes(length);
            for (int i = 0; i < length; i++)
            {
                data[offset + i] = (sbyte)bytes[i];
            }
        }

        public int Available()
        {
            return m_packet.Available;
        }
    }
}
