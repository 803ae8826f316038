/*
 * Splash step: restores normal time, chooses the audio snapshot from the sound setting, adjusts
 * banners, and after one second loads Main.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Audio;

public class GameLoading : MonoBehaviour
{
    public AudioMixerSnapshot FullSnapshot;
    public AudioMixerSnapshot MuteSnapshot;
    void Start()
    {
        //Set Time To 1 i.e Normal Speed
        Time.timeScale = 1;

        if (GameManger.Instance.GetS())
        {
            FullSnapshot.TransitionTo(1.0f);
        }
        else
        {
            MuteSnapshot.TransitionTo(1.0f);
        }

        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.ShowBannerAtBottom2();
        }

        StartCoroutine("Load");
    }
    IEnumerator Load()
    {
        yield return new WaitForSeconds(1);

        // The first pass with Splashad set skips the interstitial and clears the flag, so later
        // passes show it unless ads are removed.
        if (GameManger.Splashad)
        {
            GameManger.Splashad = false;
        }
        else if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowInterstitial();
        }

        SceneManager.LoadScene("Main", LoadSceneMode.Single);
    }
}
