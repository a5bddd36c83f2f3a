// Stand-in for UniWebView (OneV's in-app web view plug-in): web pages are an outside service and are
// not shown. A web view takes its settings, loads nothing and raises OnLoadComplete (not successful);
// it never receives messages from a page.
using System.Collections.Generic;
using UnityEngine;

public enum UniWebViewOrientation
{
    Portrait,
    LandScape,
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

#pragma warning disable 67 // no page, so no messages and no close request
    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;
#pragma warning restore 67

    public string url;

    public void Load()
    {
        OnLoadComplete?.Invoke(this, false, "web pages are not available: " + url + " was not loaded");
    }

    /// <summary>
    /// Shows nothing, and Hide, Stop and the spinner and URL-scheme settings likewise do nothing;
    /// the plug-in displays and controls a native web view.
    /// </summary>
    public void Show()
    {
    }

    public void Hide()
    {
    }

    public void Stop()
    {
    }

    public void SetShowSpinnerWhenLoading(bool show)
    {
    }

    public void AddUrlScheme(string scheme)
    {
    }
}

public class UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}

public struct UniWebViewMessage
{
    public string rawMessage;
    public string path;
    public Dictionary<string, string> args;
}

public static class UniWebViewHelper
{
    public static int screenWidth
    {
        get { return Screen.width; }
    }

    public static int screenHeight
    {
        get { return Screen.height; }
    }
}
