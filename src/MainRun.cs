/*
 * Walks this object right at 4 units per second. After 0.5 s it shows the bubble, and it destroys
 * itself 3.5 s later, 4 s after starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainRun : MonoBehaviour
{
    public GameObject bubble;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("D");
    }
    IEnumerator D()
    {
        yield return new WaitForSeconds(0.5f);
        bubble.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        Destroy(gameObject);
    }
    void FixedUpdate()
    {
        transform.position = transform.position + Vector3.right * Time.deltaTime * 4;
    }
}
