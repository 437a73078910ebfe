/*
 * One lazily created PlayerData object is shared through GetInstance. Coin and CurLevel cache
 * nothing and go straight to PlayerPrefs on every get and set.
 */
using UnityEngine;

/// <summary>
/// Coin and CurLevel are kept between launches in PlayerPrefs; the rest lasts one launch.
/// </summary>
public class PlayerData
{
    static PlayerData instance;

    public int CurLevelCoin;
    public int Energy;
    public bool IsSpecialState;

    public static PlayerData GetInstance()
    {
        if (null == instance)
        {
            instance = new PlayerData();
        }
        return instance;
    }

    public int Coin
    {
        get { return PlayerPrefs.GetInt("Coin", 0); }
        set { PlayerPrefs.SetInt("Coin", value); }
    }

    public int CurLevel
    {
        get { return PlayerPrefs.GetInt("CurLevel", 1); }
        set { PlayerPrefs.SetInt("CurLevel", value); }
    }

    public void AddCoinInLevel(int n)
    {
        CurLevelCoin += n;
        // The label shows the saved total plus this level's unbanked coins; LevelFinish later adds
        // CurLevelCoin into Coin.
        MainPanel.Instance.text_Coin.text = (Coin + CurLevelCoin).ToString();
    }
}
