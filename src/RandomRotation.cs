/*
 * Spins the object about its z-axis at a rate set by Generate: a random sign and size up to
 * rotationSpeedMax, or exactly rotationSpeedMax when randomize is off.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour
{
    public float rotationSpeedMax = 35f;
    public bool randomize = true;
    private float rotationSpeed;

    private void Start()
    {
        Generate();

    }

    public void Generate()
    {
        if (randomize) rotationSpeed = (Random.Range(0,100)<50?-1f:1f) * Random.Range(0, rotationSpeedMax);
        else rotationSpeed = rotationSpeedMax;
    }

    private void Update()
    {
        transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
    }
}
