/*
 * Title screen. Each enable shows the saved coin total, and StartGame starts play and hides the
 * panel. Both vibration buttons share one handler that flips VibrateManager.isVibrate and shows
 * only the button that matches the new setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartPanel : MonoBehaviour
{
    public Button btn_Vibrate;
    public Button btn_NotVibrate;
    public Text text_Coin;
    private void Start()
    {
        btn_Vibrate.onClick.AddListener(OnClick_BtnVibrate);
        btn_NotVibrate.onClick.AddListener(OnClick_BtnVibrate);
    }

    private void OnEnable()
    {
        text_Coin.text = PlayerData.GetInstance().Coin.ToString();
    }

    public void StartGame()
    {
        GameController.Instance.GameStart();
        gameObject.SetActive(false);
    }

    private void OnClick_BtnVibrate()
    {
        VibrateManager.isVibrate = !VibrateManager.isVibrate;

        btn_Vibrate.gameObject.SetActive(VibrateManager.isVibrate);
        btn_NotVibrate.gameObject.SetActive(!VibrateManager.isVibrate);
    }

}
