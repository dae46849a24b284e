using UnityEngine;

public class SlowerBoostPrefabScript : MonoBehaviour
{
    /// <summary>
    /// Diamond cost of this shop item; givingSlowMotionBoostCount is how many boosts it grants.
    /// </summary>
    public int requiredDiamond;//required diamond to buy this slower time boost button
    public int givingSlowMotionBoostCount;
}
