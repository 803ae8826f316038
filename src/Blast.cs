using UnityEngine;

public class Blast : MonoBehaviour {

    public GameObject Wave;


    /// <summary>
    /// Spawns the wave when this component is disabled.
    /// </summary>
    void OnDisable()
    {
        if (!enabled)
        {
            Instantiate(Wave, transform.position, transform.rotation);
        }
    }
}
