/*
 * Level-complete screen. Each enable shows this level's coin gain and pops the next-level image in
 * from zero scale. Its button advances the level and hides the panel, and disabling the panel
 * calls ShowAd with false for the first interstitial unit.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NextPanel : MonoBehaviour
{
    public Button btn_NextLevel;
    public Text text_CurLevelCoin;
    public Transform NextLevelImage;
    // Start is called before the first frame update
    void Start()
    {
        btn_NextLevel.onClick.AddListener(OnClick_BtnNextLevel);
    }

    private void OnEnable()
    {
        text_CurLevelCoin.text = "+" + PlayerData.GetInstance().CurLevelCoin;
        NextLevelImage.localScale = Vector3.zero;
        NextLevelImage.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    private void OnClick_BtnNextLevel()
    {
        GameController.Instance.NextLevel();
        gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], false);
    }


}
