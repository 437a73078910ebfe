/*
 * Keeps a single persistent root. The first instance survives scene loads and turns on the ad and
 * analytics objects; any later copy destroys itself before reaching them.
 */
using UnityEngine;

public class GameNet : MonoBehaviour
{
    static GameNet ins;
    public GameAd gameAd;
    public GameAn gameAn;
    private void Awake()
    {
        if (null != ins)
        {
            GameObject.Destroy(gameObject);
            return;
        }
        ins = this;
        GameObject.DontDestroyOnLoad(gameObject);
        gameAd.gameObject.SetActive(true);
        gameAn.gameObject.SetActive(true);
    }
}
