/*
 * Runs the splash screen. The game scene at build index 1 preloads with activation held back. A
 * native splash ad is requested once GameAd reports SDK init. The game begins when the ad closes
 * or fails, or when the UITimeout countdown expires. A loaded ad is shown and the countdown is
 * disabled, so from then on only close or failure starts the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MopubNativeSplash : MonoBehaviour
{
    public UITimeout timeout;
    UnityPluginMoPubNativeSplash nativeAd;
    AsyncOperation gameScene;
    private void Awake()
    {
        GameAd.EventInitDone += GameAd_EventInitDone;
        timeout.EventTimeout += Timeout_EventTimeout;
    }

    void Timeout_EventTimeout()
    {
        if(null!=nativeAd)
        {
            // nativeAd is still null if SDK init had not finished before the countdown ran out.
            nativeAd.Destroy();
        }
        BeginGame();
    }

    IEnumerator Start()
    {
        // The game scene starts loading 1 s after this object starts, or at BeginGame if sooner.
        yield return new WaitForSeconds(1);
        LoadGameScene();
    }

    void GameAd_EventInitDone()
    {
        // Adds the component whose Emit methods raise the static native-splash events, before
        // subscribing and requesting.
        MoPubManager.Instance.gameObject.AddComponent<UnityPluginMopub>();
        UnityPluginMopub.OnNativeSplashLoadedEvent += UnityPluginMopub_OnNativeSplashLoadedEvent;
        UnityPluginMopub.OnNativeSplashFailedEvent += UnityPluginMopub_OnNativeSplashFailedEvent;
        UnityPluginMopub.OnNativeSplashClosedEvent += UnityPluginMopub_OnNativeSplashClosedEvent;


        nativeAd = new UnityPluginMoPubNativeSplash(MoPubAdUnit.NativeAdUnits[0]);
        nativeAd.Request();
    }

    void UnityPluginMopub_OnNativeSplashClosedEvent(string unitId)
    {
        BeginGame();
    }

    void UnityPluginMopub_OnNativeSplashFailedEvent(string unitId)
    {
        BeginGame();
    }

    void UnityPluginMopub_OnNativeSplashLoadedEvent(string unitId)
    {
        nativeAd.Show();
        // Disabling the component stops its Update, so the countdown can no longer raise
        // EventTimeout while the ad is on screen.
        timeout.enabled = false;
    }

    void LoadGameScene()
    {
        // BeginGame and the delayed Start both call this, and whichever comes second returns here.
        if (null != gameScene)
        {
            return;
        }
        gameScene = SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
        gameScene.priority = 0;
        // The load pauses at about 90% progress until BeginGame allows activation.
        gameScene.allowSceneActivation = false;
    }

    void BeginGame()
    {
        // Starts requesting all regular ads, or marks them to load once the SDK is ready.
        GameAd.ins.LoadAll();
        LoadGameScene();
        gameScene.allowSceneActivation = true;
    }
}
