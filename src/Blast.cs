using UnityEngine;

public class Blast : MonoBehaviour {

    public GameObject Wave;


    /// <summary>
    /// Spawns the wave when this component is disabled, including when the bubble is destroyed, but
    /// not when the scene is left.
    /// </summary>
    void OnDisable()
    {
        if (gameObject.scene.isLoaded)
        {
            Instantiate(Wave, transform.position, transform.rotation);
        }
    }
}
