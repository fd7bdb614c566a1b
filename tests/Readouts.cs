using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Readouts
{
    [Fact]
    public void AspectKeeperLetterboxesTheCamera()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_SCREEN", "1440x1920");
        try
        {
            var cam = new GameObject("MainCamera", typeof(Camera)).GetComponent<Camera>();
            var keeper = cam.gameObject.AddComponent<AspectKeeper>();
            typeof(AspectKeeper).GetField("targetCamera", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(keeper, cam);
            typeof(AspectKeeper).GetField("aspect", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(keeper, new Vector2(9, 16));
            Engine.Frame();
            Assert.Equal(0.125f, cam.rect.x, 4);
            Assert.Equal(0.75f, cam.rect.width, 4);
        }
        finally { Environment.SetEnvironmentVariable("GAME_SCREEN", null); }
    }
}
