/*
 * A scene-persistent singleton that opens the app's rating page and the more-games page in the
 * system browser. Instance creates a host GameObject on first use if none exists; Awake keeps the
 * first instance across scene loads and destroys any later copy.
 */
using UnityEngine;

public class RateUsMoreGamesShareMe : MonoBehaviour {

    static RateUsMoreGamesShareMe instance = null;

    [SerializeField]
    private string RateUsPackageNameAndroid;

    [SerializeField]
    private string RateUsIDIOS;

    [SerializeField]
    private string MoreGamesLinkAndroid = "https://play.google.com/store/apps/dev?id=0000000000000000000";


    [SerializeField]
    private string MoreGamesLinkIOS = "https://itunes.apple.com/us/developer/example-developer/id0000000000";


    public static RateUsMoreGamesShareMe Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("RateUsMoreGamesShareMe").AddComponent<RateUsMoreGamesShareMe>();
            }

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
        }
    }

    public void OpenRateUs()
    {
        // The page address is built from the serialized RateUsPackageNameAndroid; the iOS fields
        // are not read by either method.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + RateUsPackageNameAndroid);
    }

    public void OpenMoreGames()
    {
        Application.OpenURL(MoreGamesLinkAndroid);
    }

}
