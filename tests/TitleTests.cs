/*
 * Drives the title, maintenance, menu and subscription screens through the harness. Each test
 * starts the local server or points at a dead port, loads a scene, and advances frames with
 * RunUntil or Engine.Run until a scene name, a text or an error object appears. The login tests
 * check that the kept login_id in PlayerPrefs survives an engine reset, the maintenance and
 * version-up redirects, and the five-second reply limit built from ReplyDelay. StartServer reads
 * ReplyDelay only when it builds the server, so the delay must be set before that call.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;

public class TitleTests : Harness
{
    [Fact]
    public void LoginShowsTheUserIdAndSendsTheKeptIdNextTime()
    {
        var server = StartServer();
        Load("title", 0);
        Assert.True(RunUntil(() => TextOf("User_ID") != ""));
        Assert.Equal("User ID:000000001", TextOf("User_ID"));
        Assert.NotNull(Find("Welcome"));
        string id = PlayerPrefs.GetString("login_id", null);
        Assert.Equal(server.Users()[0].LoginId, id);
        Assert.True(Permission.HasUserAuthorizedPermission(Permission.Camera));

        // The second launch expects the same id, no Welcome object and still a single server user,
        // so the kept login_id must outlast Engine.Reset.
        Engine.Reset();
        Load("title", 0);
        Assert.True(RunUntil(() => TextOf("User_ID") != ""));
        Assert.Equal("User ID:000000001", TextOf("User_ID"));
        Assert.Null(Find("Welcome"));
        Assert.Single(server.Users());
        Assert.Equal(id, PlayerPrefs.GetString("login_id", null));
    }

    [Fact]
    public void LoginOutcomes()
    {
        StartServer("--maintenance", "02:00", "05:00");
        Load("title", 0);
        Assert.True(RunUntil(() => Scene == "Maintenance"));
        Assert.Equal("開始：02:00", TextOf("Time1"));
        Assert.Equal("終了：05:00", TextOf("Time2"));

        StartServer("--min-version", "2.0");
        Load("title", 0);
        Assert.True(RunUntil(() => Scene == "VersionUp"));

        NoServer();
        Load("title", 0);
        Assert.True(RunUntil(() => Find("NETWORK_ERROR") != null));
        Assert.Equal("title", Scene);

        // A retry gets its own five seconds; a reply later than five seconds is dropped.
        ReplyDelay = 3;
        // StartServer copies ReplyDelay when it builds the server. A 3-second delay stays inside
        // the limit and a 6-second one passes it.
        StartServer();
        Load("title", 0);
        Assert.True(RunUntil(() => TextOf("User_ID") != ""));
        // This resend starts a fresh window. After 3.5 seconds, which is past the 3-second reply,
        // no error has shown.
        Call("POST_Json_LogIn.Send");
        Engine.Run(3.5f);
        Assert.Null(Find("NETWORK_ERROR"));
        ReplyDelay = 6;
        StartServer();
        Load("title", 0);
        Assert.True(RunUntil(() => Find("NETWORK_ERROR") != null));
        // Two more seconds carry the run past the 6-second reply. The user id text is still empty,
        // so the late answer was not applied.
        Engine.Run(2);
        Assert.Equal("", TextOf("User_ID"));
    }

    [Fact]
    public void TapAfterTheFadeInGoesToMenu()
    {
        // Confirm registers a user on the server before the scene loads. Its LoginId is stored so
        // the title screen logs in with a kept id.
        PlayerPrefs.SetString("login_id", StartServer().Confirm("null", "1.0.0").LoginId);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Load("title", 0.2f);
        // Only 0.2 seconds of the fade have run, so this tap must be ignored. After 1.5 more
        // seconds the scene is still title and landscape autorotation is still on.
        Cmd("tap 500 500");
        Engine.Run(1.5f);
        Assert.Equal("title", Scene);
        Assert.True(Screen.autorotateToLandscapeLeft);

        // Once the fade-in is over, a tap shows Fade_Image, locks the screen to portrait and turns
        // off landscape autorotation. Menu must then load within 3 seconds.
        Cmd("tap 500 500");
        Assert.NotNull(Find("Fade_Image"));
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.False(Screen.autorotateToLandscapeLeft);
        Assert.True(RunUntil(() => Scene == "Menu", 3));
    }

    [Fact]
    public void TestRequestsLogTheirRepliesAndReportFailures()
    {
        StartServer();
        Load("title", 0);
        Assert.True(RunUntil(() => TextOf("User_ID") != ""));
        // The until check keeps frames running until the console holds both the status of the
        // first reply and the name from the second.
        string log = Output(() =>
        {
            Call("POST_Json_Test.Send");
            Call("POST_Json_Test2.Send");
        }, l => l.Contains("\"status\":true") && l.Contains("TEST2"));
        Assert.True(log.Contains("\"status\":true"), log);
        Assert.Contains("{\"name\":\"TEST\",\"name2\":\"TEST2\"}", log);
        Assert.Null(Find("NETWORK_ERROR"));

        // With the server stopped, the same request must raise NETWORK_ERROR within 3 seconds.
        StopServer();
        Call("POST_Json_Test.Send");
        Assert.True(RunUntil(() => Find("NETWORK_ERROR") != null, 3));
    }

    [Fact]
    public void MaintenanceScreenShowsTheTimesAndWaitsForItsFade()
    {
        var server = StartServer();
        PlayerPrefs.SetString("login_id", server.Confirm("null", "1.0.0").LoginId);
        // The times are changed on the live server state after the user exists. Calling
        // Config.AddUserData is therefore what leads to the Maintenance scene.
        server.MaintenanceStart = "01:30";
        server.MaintenanceEnd = "04:00";
        Load("Config");
        Call("Config.AddUserData");
        Assert.True(RunUntil(() => Scene == "Maintenance"));
        Assert.Equal("開始：01:30", TextOf("Time1"));
        Assert.Equal("終了：04:00", TextOf("Time2"));

        var maintenance = Get<Maintenance>("MaintenanceManager");
        // END is private, so reflection reads it. A tap before the 1.2-second fade leaves it
        // false, and a tap after the fade sets it true.
        FieldInfo end = typeof(Maintenance).GetField("END", BindingFlags.NonPublic | BindingFlags.Instance);
        Cmd("tap 500 500");
        Assert.False((bool)end.GetValue(maintenance));
        Engine.Run(1.2f);
        Cmd("tap 500 500");
        Assert.True((bool)end.GetValue(maintenance));
    }

    [Fact]
    public void FadeBlocksUntilItsFadeInEnds()
    {
        Load("Menu", 0);
        var fade = Get<Fade>("Fade");
        // Loading with zero seconds leaves the fade running. Half a second after GoConfig,
        // GetState is still true. A Fade_Start followed by 0.9 seconds keeps Menu with Fade_Image
        // shown, and Config only arrives within the next 2 seconds.
        Assert.True(fade.GetState());
        Call("MenuManager.GoConfig");
        Engine.Run(0.5f);
        Assert.True(fade.GetState());
        fade.Fade_Start("Config");
        Engine.Run(0.9f);
        Assert.Equal("Menu", Scene);
        Assert.NotNull(Find("Fade_Image"));
        Assert.True(RunUntil(() => Scene == "Config", 2));
    }

    [Fact]
    public void RequestWithNoAnswerIn5SecondsReports500()
    {
        ReplyDelay = 6;
        StartServer();
        Load("Config_Subscription", 0);
        Call("Config_Subscription.Set_start");
        // With a 6-second reply, no error shows after 4 seconds. The error must appear within the
        // next 2 seconds, around the five-second mark.
        Engine.Run(4);
        Assert.Null(Find("Network_Error"));
        Assert.True(RunUntil(() => Find("Network_Error") != null, 2));
        // The replies that come after it are dropped: no reload, no purchase button.
        Engine.Run(2);
        Assert.NotNull(Find("Network_Error"));
        Assert.False(Get<Button>("purchase").interactable);
    }
}
