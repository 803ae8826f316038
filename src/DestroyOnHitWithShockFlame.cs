/*
 * A shock wave that lives one second from Awake, grows by 2 scale units per second, and destroys
 * every object with one of the six bubble tags it touches, reporting each one to
 * StageUI.BubblesLeft first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyOnHitWithShockFlame : MonoBehaviour
{
    [HideInInspector]
    public float _scale;
    private bool IsExpanding;
    private StageUI _stageui;
   
    void Awake()
    {
        StartCoroutine("Expand");
        _stageui = (StageUI)FindObjectOfType(typeof(StageUI));
    }
    IEnumerator Expand()
    {
        yield return new WaitForSeconds(1);
        Destroy(this.gameObject);
    }
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step; at 0.02 s the scale grows 0.04 per
        // step, about 2 over its life.
        transform.localScale += new Vector3(Time.deltaTime * 2f, Time.deltaTime *2f, 0f);
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("SmallestBubble") || col.gameObject.CompareTag("SmallMediumBubble") || col.gameObject.CompareTag("SmallBubble") || col.gameObject.CompareTag("MediumBubble") || col.gameObject.CompareTag("BigBubble") || col.gameObject.CompareTag("BlastBubble"))
        {
            _stageui.BubblesLeft();
            Destroy(col.gameObject);
        }
    }
}
