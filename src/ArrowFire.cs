/*
 * Spawns one, two or three arrow prefabs at this object's position each time Fire is called, at
 * most once per fireRate seconds. The count is read once in Awake from the saved "CurrentArrow"
 * string, so a changed choice applies the next time this component wakes.
 */
using UnityEngine;

public class ArrowFire : MonoBehaviour
{
    public GameObject Singlefire;

    public GameObject DoubleFire1;
    public GameObject DoubleFire2;

    public GameObject TripleFire1;
    public GameObject TripleFire2;
    public GameObject TripleFire3;

    public float fireRate;
    private float nextFire=0;
    private int TotalArrows = 1;
    /// <summary>
    /// Any other stored value, including a missing key, falls back to one arrow.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.GetString("CurrentArrow").Equals("SingleArrow"))
        {
            TotalArrows = 1;
        }
        else if (PlayerPrefs.GetString("CurrentArrow").Equals("DoubleArrow"))
        {
            TotalArrows = 2;
        }
        else if (PlayerPrefs.GetString("CurrentArrow").Equals("TripleArrow"))
        {
            TotalArrows = 3;
        }
        else
        {
            TotalArrows = 1;
        }
    }

    public void Fire()
    {
        // The comparison is strict: with fireRate 0.5 and a volley at 10.0, nextFire becomes 10.5
        // and calls up to and including 10.5 do nothing. Each arrow takes its prefab's rotation,
        // not this object's.
        if (Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;
            if (TotalArrows == 1)
            {
                Instantiate(Singlefire, transform.position, Singlefire.transform.rotation);
            }
            else if (TotalArrows == 2)
            {
                Instantiate(DoubleFire1, transform.position, DoubleFire1.transform.rotation);
                Instantiate(DoubleFire2, transform.position, DoubleFire2.transform.rotation);
            }
            else if (TotalArrows == 3)
            {
                Instantiate(TripleFire1, transform.position, TripleFire1.transform.rotation);
                Instantiate(TripleFire2, transform.position, TripleFire2.transform.rotation);
                Instantiate(TripleFire3, transform.position, TripleFire3.transform.rotation);
            }
        }

    }
}
