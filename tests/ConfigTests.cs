/*
 * Checks the Config, Config_Subscription, Menu and VersionUp scenes against the local server that
 * StartServer runs, looking at texts, button states, scene changes and console output. The console
 * output includes the OpenURL and WebView lines that the stubs print. Server fields or environment
 * variables set up each case before the call under test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ConfigTests : Harness
{
    [Fact]
    public void UserDataShowsTheMemberAndFailsBackToTitle()
    {
        var server = StartServer();
        // The login id comes from registering with the server first, so the user data request asks
        // for a known member.
        PlayerPrefs.SetString("login_id", server.Confirm("null", "1.0.0").LoginId);
        Load("Config");
        Call("Config.AddUserData");
        Assert.True(RunUntil(() => TextOf("User_ID") == "User ID：000000001"));
        Assert.Equal("バージョン情報：ver1.0.0", TextOf("Version"));
        Call("Scene_Close.Close");
        Assert.Equal("Config", Scene);

        // With the server stopped the request fails and the error window appears; after 1.1
        // seconds a tap leads back to title.
        StopServer();
        Call("Config.AddUserData");
        Assert.True(RunUntil(() => Find("Network_Error") != null));
        Engine.Run(1.1f);
        Cmd("tap 500 500");
        Assert.Equal("title", Scene);
    }

    [Fact]
    public void SubscriptionFetchesTheStateAndReloads()
    {
        var server = StartServer();
        Load("Config_Subscription", 0);
        // A member without a subscription can buy but cannot cancel.
        Assert.True(RunUntil(() => Get<Button>("purchase").interactable));
        Assert.False(Get<Button>("cancel").interactable);
        Call("Config_Subscription.Open_Window_purchase");
        Assert.NotNull(Find("Window_purchase"));
        Call("Config_Subscription.Close_Window_purchase");
        Assert.Null(Find("Window_purchase"));

        Player.Call("Config_Subscription.Set_start");
        // The Wall object exists while the start request is pending and is gone once the reply
        // arrives.
        Assert.NotNull(Find("Wall"));
        Assert.True(RunUntil(() => Find("Wall") == null && Get<Button>("purchase").interactable));

        server.Subscribed = true;
        Load("Config_Subscription", 0);
        Assert.True(RunUntil(() => Get<Button>("cancel").interactable));
        Assert.False(Get<Button>("purchase").interactable);

        server.MaintenanceStart = "02:00";
        server.MaintenanceEnd = "05:30";
        Call("Config_Subscription.Set_cancel");
        Assert.True(RunUntil(() => Scene == "Maintenance"));
        // The maintenance times are shown without a leading zero, so 02:00 reads 2:00.
        Assert.Equal("開始：2:00", TextOf("Time1"));
        Assert.Equal("終了：5:30", TextOf("Time2"));

        // A second fetch in the same session gets its own five seconds.
        ReplyDelay = 3;
        StartServer();
        Load("Config_Subscription", 0);
        Assert.True(RunUntil(() => Get<Button>("purchase").interactable));
        Call("POST_Json_SUBSC.Send");
        Engine.Run(3.5f);
        Assert.Null(Find("Network_Error"));
    }

    [Fact]
    public void HelpAndVersionOpenOverConfig()
    {
        Load("Config");
        string log = Output(() =>
        {
            Call("Config.AddHelp");
            Engine.Frame();
        });
        // Help loads over Config, so both scenes are listed.
        Assert.Equal("Config,Config_Help", Scene);
        Assert.Contains("WebView: load https://www.example.com/help/", log);
        // The WebView stub records the margins that the help scene passes to it.
        Assert.Equal(new[] { 200, 100, 200, 500 }, Get<WebViewObject>("WebView").margins);

        Call("Config.AddVersion");
        Engine.Frame();
        Assert.Equal("バージョン情報：1.0.0", TextOf("Version"));
    }

    [Fact]
    public void LinksOpenOncePerCooldown()
    {
        Load("Config", 0);
        string log = Output(() =>
        {
            Call("MailOpen.OpenMailer");
            Call("MailOpen.OpenMailer");
            Call("WebOpen.OpenUrl");
            Call("WebOpen.OpenUrl");
        });
        // Two calls in a row open the mail link only once, and its subject and body are
        // percent-encoded; after 1.6 seconds it opens again.
        string mail = Assert.Single(log.Split('\n'), l => l.StartsWith("OpenURL: mailto:"));
        Assert.StartsWith("OpenURL: mailto:support@example.com?subject=%E3%81%8A", mail);
        Assert.Contains("Ver%20%20%20%20%20%20%3A%201.0.0%0A", mail);
        Assert.Contains("uniqueID%20%3A%20" + SystemInfo.deviceUniqueIdentifier + "%0A", mail);
        Assert.Single(log.Split('\n'), l => l == "OpenURL: https://www.example.com/");
        Engine.Run(1.6f);
        Assert.Contains("mailto:", Output(() => Call("MailOpen.OpenMailer")));

        Load("VersionUp", 0);
        log = Output(() =>
        {
            Call("StoreOpen.OpenUrl");
            Call("StoreOpen.OpenUrl");
        });
        Assert.Single(log.Split('\n'), l => l.StartsWith("OpenURL: https://play.example.com/"));
    }

    [Fact]
    public void MenuLeadsToEachPartAndWarnsOnLowStorage()
    {
        Load("Menu");
        Call("MenuManager.GoData");
        Assert.True(RunUntil(() => Scene == "Photo_View", 2));
        Load("Menu");
        Call("MenuManager.GoConfig");
        Assert.True(RunUntil(() => Scene == "Config", 2));

        // 1000 MB of free space, reported through the StatFs stub, makes GoPhoto show the warning
        // Window first.
        System.Environment.SetEnvironmentVariable("GAME_FREE_MB", "1000");
        Load("Menu");
        Call("MenuManager.GoPhoto");
        Assert.NotNull(Find("Window"));
        Engine.Run(0.2f);
        Cmd("tap 500 500");
        Assert.Null(Find("Window"));
        Call("MenuManager.GoPhoto");
        Assert.NotNull(Find("Window"));
        // A second GoPhoto while the warning is open goes on to Capture.
        Call("MenuManager.GoPhoto");
        Assert.True(RunUntil(() => Scene == "Capture", 2));
    }
}
