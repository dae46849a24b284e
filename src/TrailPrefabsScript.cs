/*
 * Holds a trail material and sprite set in the Inspector, with no behavior.
 */
using UnityEngine;

public class TrailPrefabsScript : MonoBehaviour
{
    public Material trailPrefabMaterial;
    public Sprite trailPrefabImage;
}
