/*
 * Drives the in-game HUD. Awake sets the static Instance so other scripts, such as Player, can
 * call ChangeEnergy. Each enable refreshes the level, coin and progress readouts from PlayerData.
 * Energy is drawn as a fill of Energy/10, tweened over 0.1 s. While the player is in the special
 * state, Update drains that fill and ends the state once it is empty. Pausing shows an
 * interstitial ad, opens PausePanel and freezes time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : MonoBehaviour
{
    public static MainPanel Instance;

    public Button btn_Pause;

    public Text text_Level;
    public Text text_Coin;

    public Image img_EnergyFill;
    public Image img_LevelProgressFill;

    public Transform EnergyBGTrans;

   
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {

        btn_Pause.onClick.AddListener(OnClickBtnPause);
    }

    private void OnEnable()
    {
        Init();
    }

    private void OnDisable()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], false);
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerData.GetInstance().IsSpecialState)
        {
            // Drains 1/10 of the bar per scaled second, so a full bar lasts 10 seconds; while
            // Time.timeScale is 0 the drain stops.
            img_EnergyFill.fillAmount -= Time.deltaTime / 10;
            if (img_EnergyFill.fillAmount <= 0)
            {
                GameController.Instance.ExitSpecialTime();
            }
        }
    }

    public void Init()
    {
       
        text_Level.text = "Level " + PlayerData.GetInstance().CurLevel;
        text_Coin.text = PlayerData.GetInstance().Coin.ToString();

        img_LevelProgressFill.fillAmount = 0;

        ChangeEnergy();
    }

    public void ChangeEnergy()
    {
        img_EnergyFill.DOFillAmount(PlayerData.GetInstance().Energy / 10.0f, 0.1f);
    }

    public void UpdateLevelProgress(float fillAmount)
    {
        img_LevelProgressFill.fillAmount = fillAmount;
    }

    private void OnClickBtnPause()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], true);
        UIManager.Instance.ShowPanel("PausePanel");
        Time.timeScale = 0;
    }
}
