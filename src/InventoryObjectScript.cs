/*
 * Holds a diamond cost and a required level for one game object.
 */
using UnityEngine;

public class InventoryObjectScript : MonoBehaviour
{

    public int requiredDiamond;
    public int requiredLevel;
}
