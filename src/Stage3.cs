/*
 * Reveals the stage's preset bubbles in pairs, one pair every 0.2 seconds, from the moment Start
 * runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage3 : MonoBehaviour
{
    public GameObject[] _bubbles;
    void Start()
    {
        StartCoroutine("ReleaseBubbles");
    }
    IEnumerator ReleaseBubbles()
    {
        // Needs an even array length; an odd one makes the last pair index past the end.
        for (int i = 0; i < _bubbles.Length; i+=2)
        {
            _bubbles[i].SetActive(true);
            _bubbles[i+1].SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
