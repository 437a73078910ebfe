using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController Instance;

    /// <summary>
    /// The pieces of each level by prefab name, from start to finish; past the last level they
    /// repeat from the first.
    /// </summary>
    public static readonly string[][] Levels = new[]
    {
        new[] { "Straight", "Coins", "WallTall", "WallWide", "Bridge", "WallTall", "WallWide", "WallTall", "WallWide",
            "WallTall", "WallWide", "WallTall", "WallWide", "LeftTurn", "Straight", "RightTurn", "WallTall", "WallWide",
            "Coins", "DownStraight", "WallTall", "WallWide", "Straight", "Finish" },
        new[] { "Straight", "WallWide", "Coins", "WallTall", "LeftTurn", "Straight", "RightTurn", "WallWide", "Finish" },
    };

    public Player player;
    public CameraCtrl cameraCtrl;
    // Shape change for a drag over the whole screen height.
    public float shiftSpeed = 2;

    public bool hasStart;
    public bool canControl;

    List<GameObject> pieces = new List<GameObject>();
    // Start point and heading of each piece.
    List<Vector3> path = new List<Vector3>();
    List<float> headings = new List<float>();
    float lastMouseY;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        NextLevel();
    }

    void Update()
    {
        if (hasStart && canControl)
        {
            // A drag up stretches the figure, a drag down squashes it.
            if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
            {
                player.Shift((Input.mousePosition.y - lastMouseY) / Screen.height * shiftSpeed);
            }
            lastMouseY = Input.mousePosition.y;
        }
        if (hasStart)
        {
            MainPanel.Instance.UpdateLevelProgress(Locate(out _));
        }
    }

    /// <summary>
    /// How far along the level's path the figure is, 0 at the start and 1 at the finish piece,
    /// and the piece it is nearest.
    /// </summary>
    float Locate(out int piece)
    {
        float done = 0, best = float.MaxValue, at = 0;
        piece = 0;
        Vector3 pos = player.transform.position;
        for (int i = 1; i < path.Count; i++)
        {
            Vector3 d = path[i] - path[i - 1];
            float len = d.magnitude;
            float s = Mathf.Clamp(Vector3.Dot(pos - path[i - 1], d) / len, 0, len);
            float dist = Vector3.Distance(pos, path[i - 1] + d * (s / len));
            if (dist < best)
            {
                best = dist;
                at = done + s;
                piece = i - 1;
            }
            done += len;
        }
        return at / done;
    }

    void BuildLevel(int level)
    {
        pieces.ForEach(p => Destroy(p));
        pieces.Clear();
        path.Clear();
        headings.Clear();
        Vector3 pos = new Vector3(0, 0, -2);
        float heading = 0;
        foreach (string name in Levels[(level - 1) % Levels.Length])
        {
            GameObject prefab = Resources.Load<GameObject>(name);
            SubstanceType type = prefab.GetComponent<Substance>().type;
            // Straight pieces face the heading the last turn left; turn pieces keep their own.
            bool straight = SubstanceType.Straight == type || SubstanceType.DownStraight == type;
            GameObject piece = Instantiate(prefab, pos, Quaternion.Euler(0, straight ? heading : 0, 0));
            pieces.Add(piece);
            path.Add(pos);
            headings.Add(heading);
            if (SubstanceType.LeftTurn == type)
            {
                heading = -90;
            }
            else if (SubstanceType.RightTurn == type)
            {
                heading = 0;
            }
            pos = piece.GetComponent<Substance>().GetEndPos();
        }
    }

    public void GameStart()
    {
        hasStart = true;
        canControl = true;
        player.OnGameStart();
        UIManager.Instance.ShowPanel("MainPanel");
        GameAn.LogEvent(AnEvent.GAME_START);
    }

    /// <summary>
    /// Builds the level of PlayerData.CurLevel and waits on the start panel; restart and home
    /// come here too.
    /// </summary>
    public void NextLevel()
    {
        hasStart = false;
        canControl = false;
        PlayerData.GetInstance().CurLevelCoin = 0;
        BuildLevel(PlayerData.GetInstance().CurLevel);
        player.OnLevelBegin();
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        UIManager.Instance.ShowPanel("MainPanel", false);
        UIManager.Instance.ShowPanel("StartPanel");
        GameAn.LogEvent(AnEvent.LEVEL_START);
    }

    public void Fail()
    {
        hasStart = false;
        canControl = false;
        UIManager.Instance.ShowPanel("RevivePanel");
    }

    // Back on the road at the start of the piece where the figure fell.
    public void Revive()
    {
        int piece;
        Locate(out piece);
        player.transform.position = path[piece];
        player.transform.rotation = Quaternion.Euler(0, headings[piece], 0);
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        hasStart = true;
        canControl = true;
    }

    public void LevelFinish()
    {
        PlayerData data = PlayerData.GetInstance();
        data.Coin += data.CurLevelCoin;
        data.CurLevel++;
        PlayerPrefs.Save();
        UIManager.Instance.ShowPanel("MainPanel", false);
        UIManager.Instance.ShowPanel("NextPanel");
        GameAd.ins.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], true);
    }

    // Ten passed walls fill the gauge and start the special mode; MainPanel drains it.
    public void AddEnergy()
    {
        PlayerData data = PlayerData.GetInstance();
        data.Energy++;
        MainPanel.Instance.ChangeEnergy();
        if (data.Energy >= 10 && !data.IsSpecialState)
        {
            data.IsSpecialState = true;
            player.EnterSpecialState();
        }
    }

    public void ExitSpecialTime()
    {
        PlayerData data = PlayerData.GetInstance();
        data.IsSpecialState = false;
        data.Energy = 0;
        player.ExitSpecialState();
    }
}
