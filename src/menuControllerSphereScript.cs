/*
 * Tints the sphere's renderer, light and trail with one color, then each frame spins it and moves
 * it along a closed loop around a stored center point. Start takes the starting position as that
 * center, and setNewCoordinates swaps in another transform's position.
 */
using UnityEngine;

public class menuControllerSphereScript : MonoBehaviour
{

    float timecounter;

    public float speed;

    public float range;

    public Color color;

    float x;
    float y;
    float z;

    public bool isEnabled = true;

    void Start()
    {

        transform.GetComponent<Light>().range = 1;
        transform.GetComponent<Renderer>().material.color = color;
        transform.GetComponent<Light>().color = color;
        transform.GetComponent<TrailRenderer>().startColor = color;

        x = transform.position.x;
        y = transform.position.y;
        z = transform.position.z;
    }

    void Update()
    {
        // The phase grows by speed radians per second, so speed also sets how fast the loop is
        // travelled.
        timecounter += Time.deltaTime * speed;
        transform.Rotate(Vector3.up, speed * 2);
        transform.Rotate(Vector3.right, speed * 2);

        // Each offset is computed fresh from the stored center rather than added to the last
        // position. At phase 0 the sphere sits at the center minus range on x and y.
        var x = this.x - Mathf.Cos(timecounter) * range;
        var y = this.y - Mathf.Cos(timecounter) * range;
        var z = this.z + Mathf.Sin(timecounter) * range;

        transform.position = new Vector3(x, y, z);
    }

    public void setNewCoordinates(Transform mTransform)
    {
        this.x = mTransform.position.x;
        this.y = mTransform.position.y;
        this.z = mTransform.position.z;

        // Turns the component back on so that Update resumes looping around the new center.
        this.enabled = true;
    }

}
