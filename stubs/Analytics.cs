// Stand-in for the Facebook, Umeng and Nice Vibrations SDKs: calls log a line; Facebook's init answers later.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            Debug.Log("[Facebook] Init");
            StubClock.After(0.5f, () =>
            {
                IsInitialized = true;
                onInitComplete();
            });
        }

        public static void ActivateApp()
        {
            Debug.Log("[Facebook] ActivateApp");
        }

        /// <summary>
        /// This stub only logs the event name and sum and drops the parameters, where the Facebook
        /// SDK sends the event to Facebook.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("[Facebook] LogAppEvent " + logEvent + " " + valueToSum);
        }
    }
}

namespace Umeng
{
    public class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("[Umeng] StartWithAppKeyAndChannelId " + appKey + " " + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Debug.Log("[Umeng] SetLogEnabled " + value);
        }

        public static void onPause() { Debug.Log("[Umeng] onPause"); }
        public static void onResume() { Debug.Log("[Umeng] onResume"); }
        public static void onKillProcess() { Debug.Log("[Umeng] onKillProcess"); }
    }

    public class GA : Analytics
    {
        public static void ProfileSignIn(string userId)
        {
            Debug.Log("[Umeng] ProfileSignIn " + userId);
        }
    }
}

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { MediumImpact }

    public static class MMVibrationManager
    {
        /// <summary>
        /// This stub only logs the type, where Nice Vibrations makes the device vibrate.
        /// </summary>
        public static void Haptic(HapticTypes type)
        {
            Debug.Log("[Vibration] Haptic " + type);
        }
    }
}
