using UnityEngine;

/// <summary>
/// Persistent singleton holding the choices shared between scenes and the progress kept in
/// PlayerPrefs: sound, removed ads, unlocked stages, best records, tutorial and the first arrow.
/// </summary>
public class GameManger : MonoBehaviour
{
    public static int StageToPlay;
    public static bool AllInOneShot;
    /// <summary>
    /// The app's first Loading counts as the splash, so GameLoading skips the interstitial once.
    /// </summary>
    public static bool Splashad = true;

    static GameManger instance = null;
    public static GameManger Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject("GameManger").AddComponent<GameManger>();
            return instance;
        }
    }
    void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            // On the first run the single arrow is owned and selected.
            if (PlayerPrefs.GetString("CurrentArrow").Equals(""))
            {
                PlayerPrefs.SetString("IsSingleArrowPurchased", "Yes");
                PlayerPrefs.SetString("CurrentArrow", "SingleArrow");
            }
        }
    }

    /// <summary>
    /// Sound is on unless it was turned off.
    /// </summary>
    public bool GetS()
    {
        return !PlayerPrefs.GetString("SoundOnOff").Equals("false");
    }

    public void SetS(bool on)
    {
        PlayerPrefs.SetString("SoundOnOff", on ? "true" : "false");
    }

    public bool IsAdRemoved()
    {
        return PlayerPrefs.GetString("IsAdRemoved").Equals("Yes");
    }

    public void SetAdRemoved()
    {
        PlayerPrefs.SetString("IsAdRemoved", "Yes");
    }

    /// <summary>
    /// One entry per stage; the first stage is always unlocked.
    /// </summary>
    public bool[] GetStagesUnlockInfo()
    {
        bool[] info = new bool[25];
        for (int i = 0; i < info.Length; i++)
        {
            info[i] = i == 0 || PlayerPrefs.GetInt("StageUnlocked" + i) == 1;
        }
        return info;
    }

    public void UnlockStage(int index, bool unlock)
    {
        PlayerPrefs.SetInt("StageUnlocked" + index, unlock ? 1 : 0);
    }

    public void UnlockAllStage()
    {
        for (int i = 0; i < 25; i++)
        {
            UnlockStage(i, true);
        }
    }

    /// <summary>
    /// "S" is the best all-in-one level (1 when none is saved), "T" its time in seconds.
    /// </summary>
    public int GetAllInOneInfo(string key)
    {
        return key.Equals("S") ? PlayerPrefs.GetInt("AllInOneS", 1) : PlayerPrefs.GetInt("AllInOneT");
    }

    public void SetAllInOne(int s, int t)
    {
        PlayerPrefs.SetInt("AllInOneS", s);
        PlayerPrefs.SetInt("AllInOneT", t);
    }

    public int GetFrenzyInfo()
    {
        return PlayerPrefs.GetInt("FrenzyBest");
    }

    /// <summary>
    /// Kept only when it beats the saved best.
    /// </summary>
    public void SetFrenzyStage(int stage)
    {
        if (stage > GetFrenzyInfo())
        {
            PlayerPrefs.SetInt("FrenzyBest", stage);
        }
    }

    public bool GetShowTutorial()
    {
        return !PlayerPrefs.GetString("ShowTutorial").Equals("No");
    }

    public void SetShowtutorial(bool show)
    {
        PlayerPrefs.SetString("ShowTutorial", show ? "Yes" : "No");
    }
}
