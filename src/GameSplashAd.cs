/*
 * Runs the splash screen. It loads scene index 1 in the background with activation held back, so
 * play begins only when BeginGame releases it. BeginGame is reached from the load timeout, the
 * close timeout, the close button, or a failed native ad load. A successful ad load stops the load
 * timeout and turns the ad content on while the ad sits at x 9999 for 0.2 seconds, then moves it
 * back to x 0. Start subscribes every handler before its 0.2-second wait and the scene load.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameSplashAd : MonoBehaviour {

    public UITimeout timeoutLoad;
    public Button buttonClose;
    public UITimeout timeoutClose;
    public AdMobNativeView admob;
    
    private AsyncOperation gameScene;

    public IEnumerator Start() {
        timeoutClose.EventTimeout += TimeoutClose_EventTimeout;
        buttonClose.onClick.AddListener(ButtonClose_OnClick);

        timeoutLoad.EventTimeout += TimeoutLoad_EventTimeout;

        admob.EventLoadEnd += Admob_EventLoadEnd;
        yield return new WaitForSeconds(0.2f);
        LoadGameScene();
    }

    private void TimeoutLoad_EventTimeout()
    {
        BeginGame();
    }

    private void Admob_EventLoadEnd(bool isSucess)
    {
        // StartCoroutine needs an active GameObject, so a load result that arrives while this
        // object is inactive is ignored.
        if (gameObject.activeSelf)
        {
            StartCoroutine(AdmobLoadEnd(isSucess));
        }
    }

    private IEnumerator AdmobLoadEnd(bool isSucess) {
        timeoutLoad.End();

        var posAd = admob.transform.localPosition;
        if (isSucess)
        {
            posAd.x = 9999;
            admob.transform.localPosition = posAd;
            admob.goContent.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        timeoutLoad.gameObject.SetActive(false);
        if (isSucess)
        {
            posAd.x = 0;
            admob.transform.localPosition = posAd;
        }
        else
        {
            BeginGame();
        }
    }

    private void TimeoutClose_EventTimeout() {
        BeginGame();
    }

    private void ButtonClose_OnClick() {
        BeginGame();
    }

    private void LoadGameScene() {
        gameScene = SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
        gameScene.priority = 0;
        gameScene.allowSceneActivation = false;
    }

    private void BeginGame()
    {
        gameScene.allowSceneActivation = true;
    }
}
