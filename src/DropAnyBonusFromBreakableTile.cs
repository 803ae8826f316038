using UnityEngine;

public class DropAnyBonusFromBreakableTile : MonoBehaviour {

	public GameObject BonusToDrop;
    /// <summary>
    /// Drops the bonus where the tile was when this component is disabled, including when the tile
    /// is destroyed, but not when the scene is left.
    /// </summary>
    void OnDisable()
    {
        if (gameObject.scene.isLoaded)
        {
            Instantiate(BonusToDrop, transform.position, BonusToDrop.transform.rotation);
        }
    }
}
