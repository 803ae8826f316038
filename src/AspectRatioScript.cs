/*
 * Enlarges an orthographic camera on screens narrower than targetAspect so the width still fits;
 * e.g. target 1.78 on a 1.33 screen gives scaleheight 0.75, and size 5 becomes 6.67.
 */
using UnityEngine;

public class AspectRatioScript : MonoBehaviour {

public float targetAspect;

	// Use this for initialization
	void Start () {
		float windowaspect = (float)Screen.width/(float)Screen.height;
		float scaleheight = windowaspect/targetAspect;
		Camera camera = GetComponent<Camera>();
        if (scaleheight < 1.0f)
        {
            camera.orthographicSize = camera.orthographicSize / scaleheight;
        }
	
	}

}
