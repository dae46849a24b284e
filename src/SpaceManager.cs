using UnityEngine;

/// <summary>
/// Directions the space background can scroll in; CameraMovement reads the chosen one.
/// </summary>
public enum ScrollDirection
{
    LeftToRight,
    RightToLeft,
    DownToUp,
    UpToDown
}

/// <summary>
/// Holds the scroll direction of the space background, set in the scene, for CameraMovement.
/// </summary>
public class SpaceManager : MonoBehaviour
{
    public static SpaceManager instance;

    public ScrollDirection scrollDirection;

    void Awake()
    {
        instance = this;
    }
}
