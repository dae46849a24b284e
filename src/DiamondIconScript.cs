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
        // Scaled by timeScale so the spin slows with slow motion and stops when paused.
        transform.Rotate(Vector3.down, 2.0f * Time.timeScale);
    }
}
