// Stand-in for the web view plug-in that WebView.cs uses: a native web view is a renderer, not
// rebuilt here, so it prints what it would show.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public string url { get; private set; }
    public int[] margins { get; private set; }
    public bool visible { get; private set; }

    public void Init() => Console.WriteLine("WebView: init");

    public void SetMargins(int left, int top, int right, int bottom)
    {
        margins = new[] { left, top, right, bottom };
        Console.WriteLine($"WebView: margins {left} {top} {right} {bottom}");
    }

    public void LoadURL(string url)
    {
        this.url = url;
        Console.WriteLine("WebView: load " + url);
    }

    public void SetVisibility(bool visible)
    {
        this.visible = visible;
        Console.WriteLine("WebView: visible " + visible);
    }
}
