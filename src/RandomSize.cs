/*
 * Stores the authored scale at Start, and Generate sets the scale to that stored value times a
 * random factor from 1 to multiplierMax.
 */
using UnityEngine;

public class RandomSize : MonoBehaviour
{
    [Range(1, 10)]
    public float multiplierMax = 3;
    private Vector3 initialScale;

    private void Start()
    {
        initialScale = transform.localScale;
        Generate();
    }

    public void Generate()
    {
        transform.localScale = initialScale * Random.Range(1, multiplierMax);
    }


    private void Update()
    {

    }
}
