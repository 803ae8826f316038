/*
 * Removes an unpicked bonus five seconds after Start; the coroutine is started by name so Bomb can
 * cancel it with StopCoroutine("Life").
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyBonusesIfNotPick : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine("Life");
    }
    IEnumerator Life()
    {
        yield return new WaitForSeconds(5);
        GetComponent<BoxCollider2D>().enabled = false;
        DestroyImmediate(gameObject);
    }

}
