// Stand-in for the MoPub Unity SDK and the Java side of the native splash plugin: calls log a line, and
// answers come back later as UnitySendMessage to the MoPubManager object, with JSON arguments.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class MoPubBase
{
    public enum AdPosition { BottomCenter }
    public enum LogLevel { MPLogLevelNone, MPLogLevelDebug }

    public class SdkConfiguration
    {
        public string AdUnitId;
        public LogLevel LogLevel;
        public MediatedNetwork[] MediatedNetworks;
    }

    public class MediatedNetwork { }

    internal static void Log(string text) { Debug.Log("[MoPub] " + text); }

    // A load answered a second later, as STUB_ADS says.
    internal static void Load(string adUnitId, string method, params string[] args)
    {
        if (StubClock.Mode == "fail")
        {
            // A failed load only logs a line here. The MoPub SDK raises a failure event for the ad
            // unit, such as OnInterstitialFailedEvent.
            StubClock.After(1, () => Log("load failed " + adUnitId));
        }
        else if (StubClock.Mode != "none")
        {
            StubClock.After(1, () => MoPubManager.Send(method, args));
        }
    }
}

public class MoPubAndroid : MoPubBase
{
    public static void InitializeSdk(SdkConfiguration config)
    {
        Log("InitializeSdk " + config.AdUnitId);
        StubClock.After(0.5f, () => MoPubManager.Send("EmitSdkInitializedEvent", config.AdUnitId, ((int)config.LogLevel).ToString()));
    }

    public static void LoadBannerPluginsForAdUnits(string[] ids) { Log("LoadBannerPluginsForAdUnits " + string.Join(" ", ids)); }
    public static void LoadInterstitialPluginsForAdUnits(string[] ids) { Log("LoadInterstitialPluginsForAdUnits " + string.Join(" ", ids)); }
    public static void LoadRewardedVideoPluginsForAdUnits(string[] ids) { Log("LoadRewardedVideoPluginsForAdUnits " + string.Join(" ", ids)); }

    public static void CreateBanner(string adUnitId, AdPosition position)
    {
        Log("CreateBanner " + adUnitId);
        Load(adUnitId, "EmitAdLoadedEvent", adUnitId, "50");
    }

    public static void ShowBanner(string adUnitId, bool shouldShow) { Log("ShowBanner " + adUnitId + " " + shouldShow); }

    public static void RequestInterstitialAd(string adUnitId, string keywords = "", string userDataKeywords = "")
    {
        Log("RequestInterstitialAd " + adUnitId);
        Load(adUnitId, "EmitInterstitialLoadedEvent", adUnitId);
    }

    public static void ShowInterstitialAd(string adUnitId)
    {
        Log("ShowInterstitialAd " + adUnitId);
        StubClock.After(2, () => MoPubManager.Send("EmitInterstitialDismissedEvent", adUnitId));
    }

    public static void RequestRewardedVideo(string adUnitId)
    {
        Log("RequestRewardedVideo " + adUnitId);
        Load(adUnitId, "EmitRewardedVideoLoadedEvent", adUnitId);
    }

    public static void ShowRewardedVideo(string adUnitId)
    {
        Log("ShowRewardedVideo " + adUnitId);
        StubClock.After(2, () =>
        {
            MoPubManager.Send("EmitRewardedVideoReceivedRewardEvent", adUnitId, "coins", "1");
            MoPubManager.Send("EmitRewardedVideoClosedEvent", adUnitId);
        });
    }
}

public class MoPubManager : MonoBehaviour
{
    static MoPubManager instance;

    public static event Action<string> OnSdkInitializedEvent;
    public static event Action<string, float> OnAdLoadedEvent;
    public static event Action<string> OnInterstitialLoadedEvent;
    public static event Action<string> OnInterstitialDismissedEvent;
    public static event Action<string> OnRewardedVideoLoadedEvent;
    public static event Action<string> OnRewardedVideoClosedEvent;
    public static event Action<string, string, float> OnRewardedVideoReceivedRewardEvent;

    public static MoPubManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("MoPubManager");
                instance = go.AddComponent<MoPubManager>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    // The native side's UnitySendMessage to this object.
    internal static void Send(string method, params string[] args)
    {
        Instance.gameObject.SendMessage(method, JsonSerializer.Serialize(args));
    }

    public static string[] DecodeArgs(string argsJson, int min)
    {
        string[] args = JsonSerializer.Deserialize<string[]>(argsJson);
        if (args.Length < min)
        {
            Debug.LogError("[MoPub] expected " + min + " args, got " + argsJson);
            args = args.Concat(Enumerable.Repeat("", min - args.Length)).ToArray();
        }
        return args;
    }

    static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public void EmitSdkInitializedEvent(string argsJson) { OnSdkInitializedEvent?.Invoke(DecodeArgs(argsJson, 2)[0]); }
    public void EmitInterstitialLoadedEvent(string argsJson) { OnInterstitialLoadedEvent?.Invoke(DecodeArgs(argsJson, 1)[0]); }
    public void EmitInterstitialDismissedEvent(string argsJson) { OnInterstitialDismissedEvent?.Invoke(DecodeArgs(argsJson, 1)[0]); }
    public void EmitRewardedVideoLoadedEvent(string argsJson) { OnRewardedVideoLoadedEvent?.Invoke(DecodeArgs(argsJson, 1)[0]); }
    public void EmitRewardedVideoClosedEvent(string argsJson) { OnRewardedVideoClosedEvent?.Invoke(DecodeArgs(argsJson, 1)[0]); }

    public void EmitAdLoadedEvent(string argsJson)
    {
        string[] args = DecodeArgs(argsJson, 2);
        OnAdLoadedEvent?.Invoke(args[0], Float(args[1]));
    }

    public void EmitRewardedVideoReceivedRewardEvent(string argsJson)
    {
        string[] args = DecodeArgs(argsJson, 3);
        OnRewardedVideoReceivedRewardEvent?.Invoke(args[0], args[1], Float(args[2]));
    }
}

namespace com.unityplugin.unitypluginmopub
{
    // The Java class, made through AndroidJavaObject; answers go to the UnityPluginMopub component.
    public class UnityPluginMoPubNativeSplash
    {
        string id;
        bool ready, destroyed;

        public UnityPluginMoPubNativeSplash(string adUnitId) { id = adUnitId; }

        public void request(string keywords, string userDataKeywords)
        {
            MoPubBase.Log("native splash request " + id);
            if (StubClock.Mode != "none")
            {
                StubClock.After(1, () =>
                {
                    // A destroyed ad no longer answers.
                    if (!destroyed)
                    {
                        ready = StubClock.Mode != "fail";
                        MoPubManager.Send(ready ? "EmitNativeSplashLoadedEvent" : "EmitNativeSplashFailedEvent", id);
                    }
                });
            }
        }

        public void show()
        {
            MoPubBase.Log("native splash show " + id);
            MoPubManager.Send("EmitNativeSplashImpressionEvent", id);
            StubClock.After(2, () =>
            {
                MoPubBase.Log("native splash closed " + id);
                MoPubManager.Send("EmitNativeSplashClosedEvent", id);
            });
        }

        public bool isReady()
        {
            MoPubBase.Log("native splash isReady " + id);
            return ready;
        }

        public void destroy()
        {
            MoPubBase.Log("native splash destroy " + id);
            destroyed = true;
        }
    }
}
