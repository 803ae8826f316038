using UnityEngine;

/// <summary>
/// Fits the main orthographic camera to a fixed design resolution.
/// </summary>
public class FitRes : MonoBehaviour
{
    // Game window we are targetting should be in landscape mode...
    public float gameWidth = 1920;
    public float gameHeight = 1280;
    public float pixelsPerUnit = 100;

    void Start()
    {
        CalculateSize();
    }

    public void CalculateSize()
    {
        // Setup orthographic camera
        Camera.main.aspect = (gameWidth / gameHeight);
        // With 1920x1280 at 100 pixels per unit: 1920 / (1.5 * 2 * 100) = 6.4, which equals
        // gameHeight / (2 * pixelsPerUnit).
        Camera.main.orthographicSize = gameWidth / ((gameWidth / gameHeight) * 2 * pixelsPerUnit);
    }
}
