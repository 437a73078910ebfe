using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RestartPanel : MonoBehaviour
{
    public Button btn_Restart;

    // Start is called before the first frame update
    void Start()
    {
        btn_Restart.onClick.AddListener(OnClick_BtnRestart);
    }

    private void OnClick_BtnRestart()
    {
        // Restart also goes through NextLevel.
        GameController.Instance.NextLevel();
        gameObject.SetActive(false);
    }
}
