/*
 * Keeps the first SoundManager alive across scene loads and destroys any later copy.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
   public static SoundManager SoundManagerInstance;

    void Awake()
    {
        if (SoundManagerInstance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            SoundManagerInstance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
