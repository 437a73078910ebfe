/*
 * Pause menu. Both buttons hide the panel and set Time.timeScale back to 1, which undoes the
 * freeze applied when pausing; Home also calls GameController.NextLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour
{
    public Button btn_Home;
    public Button btn_Resume;
    // Start is called before the first frame update
    void Start()
    {
        btn_Home.onClick.AddListener(OnClickBtnHome);
        btn_Resume.onClick.AddListener(OnClickBtnResume);
    }

    private void OnClickBtnHome()
    {
        gameObject.SetActive(false);
        GameController.Instance.NextLevel();
        Time.timeScale = 1;
    }

    private void OnClickBtnResume()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
