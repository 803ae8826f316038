using UnityEngine;

public class DropAnyBonusFromBreakableTile : MonoBehaviour {

	public GameObject BonusToDrop;
    /// <summary>
    /// Drops the bonus where the tile was when this component is disabled, including when the tile
    /// is destroyed.
    /// </summary>
    void OnDisable()
    {
        if (!enabled)
        {
            Instantiate(BonusToDrop, transform.position, BonusToDrop.transform.rotation);
        }
    }
}
