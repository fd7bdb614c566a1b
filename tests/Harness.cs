using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using StubServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each test starts the engine afresh with the player's scenes, a fresh GAME_DATA folder (its
/// path holds a '_', as a user's name may), and optionally the server stand-in in-process on a
/// free loopback port.
/// </summary>
public abstract class Harness : IDisposable
{
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "capture_test-" + Guid.NewGuid().ToString("N"));
    WebApplication server;

    protected Harness()
    {
        Engine.Reset();
        Scenes.Register();
        foreach (string name in new[] { "GAME_FREE_MB", "GAME_CAMERA_IMAGE", "GAME_SCREEN" }) Environment.SetEnvironmentVariable(name, null);
        Environment.SetEnvironmentVariable("GAME_DATA", Data);
        Directory.CreateDirectory(Data);
        NoServer();
    }

    public void Dispose()
    {
        StopServer();
        Engine.Reset();
        Directory.Delete(Data, true);
    }

    /// <summary>Seconds the server started next waits before it answers.</summary>
    protected double ReplyDelay;

    protected ServerState StartServer(params string[] settings)
    {
        StopServer();
        server = ServerApp.Build(new[] { "--urls", "http://127.0.0.1:0" }.Concat(settings).ToArray());
        double delay = ReplyDelay;
        server.Use(async (context, next) => { await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(delay)); await next(); });
        server.StartAsync().Wait();
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Urls.First());
        return ServerApp.State(server);
    }

    protected void StopServer()
    {
        server?.StopAsync().Wait();
        server = null;
    }

    /// <summary>Points GAME_SERVER at a loopback port where nothing listens.</summary>
    protected void NoServer()
    {
        StopServer();
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port);
        l.Stop();
    }

    /// <summary>Loads a scene and runs its opening fade.</summary>
    protected static void Load(string scene, float seconds = 1.2f)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Run(seconds);
    }

    protected static bool RunUntil(Func<bool> done, float seconds = 8)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            Engine.Frame();
        }
        return true;
    }

    protected static void Cmd(string line) => Player.Run(line.Split(' '));
    /// <summary>The player's `call`: the method, then one frame.</summary>
    protected static object Call(string target, params string[] args)
    {
        object result = Player.Call(target, args);
        Engine.Frame();
        return result;
    }

    protected static string Scene => string.Join(",", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => Find(name)?.GetComponent<Text>().text;
    protected static T Get<T>(string name) => Engine.Objects.First(g => g.name == name).GetComponent<T>();

    /// <summary>What the program prints (Debug.Log, OpenURL, the web view) while the action runs.</summary>
    protected static string Output(Action action, Func<string, bool> until = null)
    {
        TextWriter old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
            if (until != null) RunUntil(() => until(writer.ToString()));
        }
        finally { Console.SetOut(old); }
        return writer.ToString();
    }

    protected void WritePhoto(string name, int width = 16, int height = 12)
        => File.WriteAllBytes(Path.Combine(Data, name), new Texture2D(width, height).EncodeToJPG());
}
