/*
 * Revive prompt with a 7-second countdown. Each enable refills the ring, hides Skip and reveals it
 * with a fade-in after 2 seconds. Update drains the ring and treats an empty ring as a Skip press.
 * Revive calls ShowAd on the first rewarded unit and revives at once. Skip hides the panel, opens
 * RestartPanel and calls ShowAd on the first interstitial unit. Disabling the panel calls ShowAd
 * with false on both units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RevivePanel : MonoBehaviour
{
    public Image img_CountDown;
    public Button btn_Revive;
    public Button btn_Skip;
    // Start is called before the first frame update
    void Start()
    {
        btn_Skip.onClick.AddListener(OnClickBtnSkip);
        btn_Revive.onClick.AddListener(OnClickBtnRevive);

        btn_Revive.transform.DOScale(Vector3.one * 1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    private void Update()
    {
        // Skip deactivates the panel, which stops Update, so an empty ring triggers Skip only once
        // per showing.
        img_CountDown.fillAmount -= Time.deltaTime / 7;
        if (img_CountDown.fillAmount <= 0)
        {
            OnClickBtnSkip();
        }
    }


    private void OnEnable()
    {
        btn_Skip.gameObject.SetActive(false);
        StartCoroutine(ShowSkipButtonCoroutine());
        img_CountDown.fillAmount = 1;
    }

    private void OnClickBtnRevive()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.RewardedVideoAdUnits[0], true);
        GameController.Instance.Revive();
        gameObject.SetActive(false);
    }

    IEnumerator ShowSkipButtonCoroutine()
    {
        yield return new WaitForSeconds(2);
        btn_Skip.gameObject.SetActive(true);
        // From() animates the alpha up from 0 to its current value over 1 s.
        btn_Skip.GetComponent<Text>().DOFade(0, 1).From();
    }

    private void OnClickBtnSkip()
    {
        gameObject.SetActive(false);
        UIManager.Instance.ShowPanel("RestartPanel");
        GameAd.ins.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], true);
    }


    private void OnDisable()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.RewardedVideoAdUnits[0], false);
        GameAd.ins.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], false);
    }



}
