using UnityEngine;

public class CameraControllerScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Narrower screens get a wider field of view: below 0.47 uses 95, below 0.53 uses 91,
        // otherwise the scene value stays.
        if (Camera.main.aspect < 0.47f)
        {
            Camera.main.fieldOfView = 95f;
        }
        else if (Camera.main.aspect < 0.53f)
        {
            Camera.main.fieldOfView = 91f;
        }
    }

}
