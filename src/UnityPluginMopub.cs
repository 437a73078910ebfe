/*
 * Turns string callbacks into static C# events for the native splash ad. Each Emit method takes a
 * JSON argument string and decodes it with MoPubManager.DecodeArgs, expecting at least one
 * element. It then raises the matching event with the first element as the ad unit id. The events
 * are static, so subscribers need no reference to this component; the splash code adds it to the
 * MoPubManager object before requesting.
 */
using UnityEngine;

public class UnityPluginMopub : MonoBehaviour
{
    public static event System.Action<string> OnNativeSplashLoadedEvent;
    public static event System.Action<string> OnNativeSplashFailedEvent;
    public static event System.Action<string> OnNativeSplashImpressionEvent;
    public static event System.Action<string> OnNativeSplashClickedEvent;
    public static event System.Action<string> OnNativeSplashClosedEvent;


    /// <summary>
    /// min is passed through as the required argument count.
    /// </summary>
    public string[] DecodeArgs(string argsJson, int min)
    {
        return MoPubManager.DecodeArgs(argsJson, min);
    }

    public void EmitNativeSplashLoadedEvent(string argsJson)
    {
        var args = DecodeArgs(argsJson, 1);
        var adUnitId = args[0];
        // The null-conditional invoke makes an event with no subscribers a no-op.
        OnNativeSplashLoadedEvent?.Invoke(adUnitId);
    }

    public void EmitNativeSplashFailedEvent(string argsJson)
    {
        var args = DecodeArgs(argsJson, 1);
        var adUnitId = args[0];
        OnNativeSplashFailedEvent?.Invoke(adUnitId);
    }

    public void EmitNativeSplashImpressionEvent(string argsJson)
    {
        var args = DecodeArgs(argsJson, 1);
        var adUnitId = args[0];
        OnNativeSplashImpressionEvent?.Invoke(adUnitId);
    }

    public void EmitNativeSplashClickedEvent(string argsJson)
    {
        var args = DecodeArgs(argsJson, 1);
        var adUnitId = args[0];
        OnNativeSplashClickedEvent?.Invoke(adUnitId);
    }

    public void EmitNativeSplashClosedEvent(string argsJson)
    {
        var args = DecodeArgs(argsJson, 1);
        var adUnitId = args[0];
        OnNativeSplashClosedEvent?.Invoke(adUnitId);
    }
}
