using UnityEngine;

public class SetBubblesHeight : MonoBehaviour
{
    public float NewJumpHeight;
    public GameObject[] bubbles;
    /// <summary>
    /// When this object is destroyed, each listed bubble that is still there gets the new apex
    /// height. Every entry needs a BubblesMovement.
    /// </summary>
    void OnDestroy()
    {
        foreach(GameObject j in bubbles)
        {
            if (j != null)
                j.GetComponent<BubblesMovement>().JumpHeight = NewJumpHeight;
        }
    }
}
