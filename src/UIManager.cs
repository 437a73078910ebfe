/*
 * Singleton that shows or hides a panel found by name among this object's direct children.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowPanel(string panel,bool show = true)
    {
        transform.Find(panel).gameObject.SetActive(show);
    }
}
