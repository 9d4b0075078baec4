using System.IO;
using Game.Base.Packets;
using Xunit;

public class ResourceTests
{
    private const string Files = "[{\"FileName\":\"a\",\"CheckSum\":\"1\"},{\"FileName\":\"b\",\"CheckSum\":\"2\"}]";

    [Fact]
    public void ANewDataFolderDownloadsTheFilesThenTellsTheServerItIsReady()
    {
        using (Client client = new Client())
        {
            client.Message(117, Client.Json(Files));
            client.Until(() => client.Shows("Dialog/Panel/Buttons/Button(Clone)/Text: Đồng ý"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)");
            client.Run("click Download/DownloadButton");
            GSPacketIn ask = client.Received();
            Assert.Equal(new byte[] { 0xB6, 0xFF }, ask.ReadBytes(2));
            Assert.Equal("a|b", ask.ReadString());

            client.Message(-74, (sbyte)1, (short)2);
            GSPacketIn request = client.Received();
            Assert.Equal(new byte[] { 0xB6, 2 }, request.ReadBytes(2));
            Assert.Equal("a|b", request.ReadString());
            client.Message(-74, (sbyte)2, "res/a", new byte[] { 1, 2 });
            client.Until(() => client.Shows("Download/Percent: 50%"));
            client.Message(-74, (sbyte)2, "res/b", new byte[] { 3 });
            client.Until(() => client.Shows("Download/Percent: 100%"));
            client.Message(-74, (sbyte)3, 7, Client.Json(Files));

            Assert.Equal(new byte[] { 0xB6, 3 }, client.Received().ReadBytes(2));
            Assert.Equal((int)ePacketType.CLIENT_READY, client.Received().Code);
            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(Path.Combine(client.DataDir, "a")));
            Assert.Equal("7", File.ReadAllText(Path.Combine(client.DataDir, "ResVersion")));
            client.Until(() => client.Shows("Login/Username: []"));
        }
    }

    [Fact]
    public void AKnownFileWithTheSameCheckSumIsNotAskedFor()
    {
        using (Client client = new Client(prepareDataDir: dir => File.WriteAllText(Path.Combine(dir, "fileversion"), Files)))
        {
            client.Message(117, Client.Json(Files));
            client.Until(() => client.Shows("Login/Username: []"));
            Assert.Empty(LoadSceneManager.Instance.FileListNeedDownload);
            Assert.DoesNotContain("Dialog/Panel/Buttons/Button(Clone)/Text: Đồng ý", client.Show());

            client.Message(117, Client.Json("[{\"FileName\":\"a\",\"CheckSum\":\"1\"},{\"FileName\":\"b\",\"CheckSum\":\"3\"},{\"FileName\":\"c\",\"CheckSum\":\"1\"}]"));
            client.Until(() => client.Shows("Dialog/Panel/Buttons/Button(Clone)/Text: Đồng ý"));
            Assert.Equal(new[] { "b", "c" }, LoadSceneManager.Instance.FileListNeedDownload.ConvertAll(f => f.FileName));
        }
    }

    private static string Templates(string version)
    {
        return "{\"Templates\":[{\"TemplateID\":1,\"name\":\"Áo vải\",\"iconID\":7}],"
            + "\"ServerConfigs\":[{\"Key\":\"CLIENT_VERSION_PC\",\"Value\":\"" + version + "\"}]}";
    }

    [Fact]
    public void TemplatesAreStoredAndTheClientIsReady()
    {
        using (Client client = new Client(prepareDataDir: dir => File.WriteAllText(Path.Combine(dir, "item_7"), "icon")))
        {
            client.Message(101, Client.Json(Templates("1.0")));
            Assert.Equal((int)ePacketType.CLIENT_READY, client.Received().Code);
            Assert.Equal("Áo vải", ModelManager.Instance.GetTemplateById(1).name);
        }
    }

    [Fact]
    public void TemplatesWithAMissingIconAskForIt()
    {
        using (Client client = new Client())
        {
            client.Message(101, Client.Json(Templates("1.0")));
            GSPacketIn request = client.Received();
            Assert.Equal(new byte[] { 0xB6, 2 }, request.ReadBytes(2));
            Assert.Equal("item_7", request.ReadString());
        }
    }

    [Fact]
    public void ANewerClientVersionAsksToUpdate()
    {
        using (Client client = new Client())
        {
            client.Message(101, Client.Json(Templates("1.1")));
            client.Until(() => client.Shows("Dialog/Panel/Message: Đã có phiên bản mới, hãy cập nhật game trước khi chơi"));
        }
    }

    [Theory]
    [InlineData("1.0", "1.0", true)]
    [InlineData("1.2.9", "1.3", false)]
    [InlineData("1.10", "1.9", true)]
    [InlineData("1.0", "1.0.1", false)]
    public void VersionsCompareByNumber(string current, string newest, bool upToDate)
    {
        Assert.Equal(upToDate, Utils.Checkversion(current, newest));
    }
}
