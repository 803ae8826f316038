/*
 * Destroys its object destroyafter seconds after Awake, 0.2 by default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyHimself : MonoBehaviour
{
    public float destroyafter = 0.2f;
   
    void Awake()
    {
        StartCoroutine("D");
    }

    IEnumerator D()
    {
        yield return new WaitForSeconds(destroyafter);
        Destroy(this.gameObject);
    }
}
