using UnityEngine;

public class DiamondCountIconScript : MonoBehaviour
{
    // Start is called before the first frame update
    public Color mColor;
    void Start()
    {
        // Sets the icon's material colour from the inspector once at start.
        transform.GetComponent<Renderer>().material.color = mColor;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
