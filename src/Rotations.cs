using UnityEngine;

public class Rotations : MonoBehaviour
{
   public float rotate = 75;
    // Update is called once per frame
    void Update()
    {
        // rotate is degrees per second around z, independent of frame rate.
        transform.Rotate(0, 0, Time.deltaTime * rotate);
    }
}
