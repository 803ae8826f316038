/*
 * Sets this object's Image sprite on Awake from the "SoundOnOff" preference, and again each time
 * SoundOnOffSprite is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnOffUi : MonoBehaviour
{
    public Sprite SoundOnSprite;
    public Sprite SoundOffSprite;
        
    void Awake()
    {
       SoundOnOffSprite();
    }

    /// <summary>
    /// Any stored value other than exactly "true" or "false", including a missing key, leaves the
    /// current sprite unchanged.
    /// </summary>
    public void SoundOnOffSprite()
    {
        if("true".Equals(PlayerPrefs.GetString("SoundOnOff")))
        {
            GetComponent<Image>().sprite= SoundOnSprite;
        }
        else if("false".Equals(PlayerPrefs.GetString("SoundOnOff")))
        {
            GetComponent<Image>().sprite= SoundOffSprite;
        }
    }
}
