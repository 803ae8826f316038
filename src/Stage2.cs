/*
 * Reveals the stage's preset bubbles four at a time, one group every 0.2 seconds, from the moment
 * Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage2 : MonoBehaviour
{
    public GameObject[] _bubbles;
    void Start()
    {
        StartCoroutine("ReleaseBubbles");
    }
    IEnumerator ReleaseBubbles()
    {
        // The array length must be a multiple of four, or the last group indexes past the end;
        // e.g. 12 entries appear at 0, 0.2 and 0.4 seconds.
        for (int i = 0; i < _bubbles.Length; i+=4)
        {
            _bubbles[i].SetActive(true);
            _bubbles[i+1].SetActive(true);
            _bubbles[i+2].SetActive(true);
            _bubbles[i+3].SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
