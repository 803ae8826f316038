/*
 * On touching the Player, plays the pickup sound, hides the bonus and turns off its collider, adds
 * one life through the FrenzyUI-tagged object, and destroys itself a second later so the sound can
 * finish.
 */
using UnityEngine;

public class Bonuses : MonoBehaviour {


	void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GetComponent<AudioSource>().Play();
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<SpriteRenderer>().enabled = false;
            GameObject.FindGameObjectWithTag("FrenzyUI").GetComponent<FrenzyUI>().RemainingLifes(1);
            Destroy(gameObject, 1f);
        }

    }
}
