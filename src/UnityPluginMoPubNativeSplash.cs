/*
 * Each instance builds one Java object for its ad unit id. Request, show, readiness checks and
 * destroy calls are forwarded to it by method name through AndroidJavaObject, so it works only on
 * Android.
 */
using UnityEngine;

/// <summary>
/// Wrapper for the native splash ad class in the native MoPub Unity plugin.
/// </summary>
public class UnityPluginMoPubNativeSplash
{

    private readonly AndroidJavaObject _nativeStaticPlugin;

    public UnityPluginMoPubNativeSplash(string adUnitId)
    {
        this._nativeStaticPlugin = new AndroidJavaObject("com.unityplugin.unitypluginmopub.UnityPluginMoPubNativeSplash", adUnitId);
    }

    /// <summary>
    /// Both keyword strings default to empty and are passed to the Java request method unchanged.
    /// </summary>
    public void Request(string keywords = "", string userDataKeywords = "")
    {
        _nativeStaticPlugin.Call("request", keywords, userDataKeywords);
    }

    public void Show()
    {
        _nativeStaticPlugin.Call("show");
    }

    public bool IsReady
    {
        get
        {
            // Queries the Java side on every read; nothing is cached.
            return _nativeStaticPlugin.Call<bool>("isReady");
        }
    }

    public void Destroy()
    {
        _nativeStaticPlugin.Call("destroy");
    }
}
