using UnityEngine;

public class DiamondIconScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // 120 degrees a second; deltaTime is scaled by timeScale, so the spin slows with slow motion
        // and stops when paused.
        transform.Rotate(Vector3.down, 120f * Time.deltaTime);
    }
}
