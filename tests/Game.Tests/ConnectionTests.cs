/*
 * Covers the client's start and its failures: the login screen, a server text that reaches the
 * dialog, and the dialog with a quit button when no server answers. Also checks the wire frame's
 * byte layout and its round trip through GSPacketIn, and that a frame of an unknown group does not
 * stop the frames after it.
 */
using System.Linq;
using Game.Base.Packets;
using UnityEngine;
using Xunit;

public class ConnectionTests
{
    [Fact]
    public void StartShowsTheLoginScreenAndAServerTextReachesTheDialog()
    {
        using (Client client = new Client())
        {
            Assert.Contains("Login/Username: []", client.Show());
            client.Message(-60, "Bảo trì lúc 10 giờ");
            client.Until(() => client.Shows("Dialog/Panel/Message: Bảo trì lúc 10 giờ"));
        }
    }

    [Fact]
    public void NoServerShowsConnectionFailedWithACloseGameButton()
    {
        using (Client client = new Client(withServer: false))
        {
            Assert.Contains("Dialog/Panel/Message: Kết nối máy chủ thất bại", client.Show());
            bool quit = false;
            // The handler records whether the dialog's button quits the application.
            Application.quitting += () => quit = true;
            client.Run("click Dialog/Panel/Buttons/Button(Clone)");
            Assert.True(quit);
        }
    }

    [Fact]
    public void FrameKeepsItsFieldsInOrder()
    {
        GSPacketIn packet = new GSPacketIn(7);
        packet.WriteByte(200);
        packet.WriteBoolean(true);
        packet.WriteInt(-5);
        packet.WriteFloat(1.5f);
        packet.WriteDouble(-2.25);
        packet.WriteString("Đồng ý");
        packet.WriteGuid(System.Guid.Empty);
        byte[] frame = packet.ToArray();
        // The frame starts with a four-byte length that counts the bytes after it. The zero high
        // bytes hold only while that count is under 256. Then comes the two-byte code 7 and the
        // first field, 200.
        Assert.Equal(new byte[] { 0, 0, 0, (byte)(frame.Length - 4), 0, 7, 200 }, frame.Take(7));

        GSPacketIn read = GSPacketIn.ReadFrom(new System.IO.MemoryStream(frame));
        Assert.Equal(7, read.Code);
        Assert.Equal(200, read.ReadByte());
        Assert.True(read.ReadBoolean());
        Assert.Equal(-5, read.ReadInt());
        Assert.Equal(1.5f, read.ReadFloat());
        Assert.Equal(-2.25, read.ReadDouble());
        Assert.Equal("Đồng ý", read.ReadString());
        Assert.Equal(System.Guid.Empty, read.ReadGuid());
        // Available reaching 0 shows the reads consumed exactly what was written.
        Assert.Equal(0, read.Available);
    }

    [Fact]
    public void AFrameOfAnUnknownGroupIsSkipped()
    {
        using (Client client = new Client())
        {
            // Code 99 is unknown. The dialog showing "sau" afterwards proves that reading went on
            // past the unknown frame.
            client.Send(new GSPacketIn(99));
            client.Message(-60, "sau");
            client.Until(() => client.Shows("Dialog/Panel/Message: sau"));
        }
    }
}
