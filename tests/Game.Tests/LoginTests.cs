/*
 * Tests the login screen of a fresh Client: the login packet, the empty-field warning, moving
 * between fields, the saved account and deleting the data. The account is kept in PlayerPrefs
 * under AccountInfo as dash-separated fields. prepareDataDir writes files into the data folder
 * before start; a prefs.txt line there is loaded as that key.
 */
using System.IO;
using Game.Base.Packets;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LoginTests
{
    [Fact]
    public void LoginSendsTheAccountAndShowsLoading()
    {
        using (Client client = new Client())
        {
            client.Run("type Login/Username hero");
            client.Run("type Login/Password secret");
            client.Run("click Login/LoginButton");

            GSPacketIn login = client.Received();
            Assert.Equal((int)ePacketType.LOGIN, login.Code);
            Assert.Equal("hero", login.ReadString());
            Assert.Equal("secret", login.ReadString());
            // After the two strings come a false flag and an int that is skipped, then the version
            // string.
            Assert.False(login.ReadBoolean());
            login.ReadInt();
            Assert.Equal("1.0", login.ReadString());
            Assert.Contains("GameCanvas/Loading/Text: Đang tải...", client.Show());
            // The saved account keeps an empty password field.
            Assert.Equal("1-hero--NULL-", PlayerPrefs.GetString("AccountInfo"));
        }
    }

    [Fact]
    public void AnEmptyPasswordAsksForBothFields()
    {
        using (Client client = new Client())
        {
            client.Run("type Login/Username hero");
            // Return while the password is empty warns instead of starting to load.
            client.Run("key Return");
            Assert.Contains("Dialog/Panel/Message: Vui lòng điền đầy đủ tài khoản và mật khẩu", client.Show());
            Assert.DoesNotContain("GameCanvas/Loading/Text: Đang tải...", client.Show());
        }
    }

    [Fact]
    public void TabAndShiftTabMoveBetweenTheFields()
    {
        using (Client client = new Client())
        {
            client.Run("click Login/Username");
            client.Run("key Tab");
            Assert.Equal("Password", EventSystem.current.currentSelectedGameObject.name);
            client.Run("key LeftShift+Tab");
            Assert.Equal("Username", EventSystem.current.currentSelectedGameObject.name);
        }
    }

    [Fact]
    public void AfterADownloadTabFromTheUsernameSelectsThePassword()
    {
        using (Client client = new Client())
        {
            // Message 117 lists a file to download, and a -74 frame ends the download after the
            // dialog is accepted. The login fields then return, and Tab from Username must still
            // reach Password.
            client.Message(117, Client.Json("[{\"FileName\":\"a\",\"CheckSum\":\"1\"}]"));
            client.Until(() => client.Shows("Dialog/Panel/Buttons/Button(Clone)/Text: Đồng ý"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)");
            client.Message(-74, (sbyte)3, 1, Client.Json("[]"));
            client.Until(() => client.Shows("Login/Username: []"));
            client.Run("type Login/Username hero");
            client.Run("key Tab");
            Assert.Contains("Login/Password: [] (selected)", client.Show());
        }
    }

    [Fact]
    public void TheSavedAccountFillsTheFields()
    {
        using (Client client = new Client(prepareDataDir: dir => File.WriteAllText(Path.Combine(dir, "prefs.txt"), "AccountInfo\t1-son-goku--NULL-")))
        {
            // The username keeps its inner dash, and the empty field leaves Password blank.
            Assert.Contains("Login/Username: [son-goku]", client.Show());
            Assert.Contains("Login/Password: []", client.Show());
        }
    }

    [Fact]
    public void DeleteAllDataEmptiesTheDataFolderAndOpensTheDownloadScreen()
    {
        using (Client client = new Client(prepareDataDir: dir => File.WriteAllText(Path.Combine(dir, "item_1"), "icon")))
        {
            PlayerPrefs.SetString("AccountInfo", "1-hero-secret-NULL-");
            // DeleteData removes the data files and AccountInfo, and shows the download screen in
            // place of the login fields.
            client.Run("click Login/DeleteData");
            Assert.Empty(Directory.GetFiles(client.DataDir));
            Assert.Equal("", PlayerPrefs.GetString("AccountInfo"));
            Assert.Contains("Download/DownloadButton/Text: Tải về", client.Show());
            Assert.DoesNotContain("Login/Username: []", client.Show());
        }
    }
}
