/*
 * Animates a decorative menu sphere. Start matches the light, trail and material to color, sizes
 * the light and trail from the x scale, and stores the starting position as the orbit center. Each
 * frame timecounter advances by deltaTime times speed, and the first true flag picks a circular
 * path of radius range around that center, plus a spin. With no flag set, the sphere only spins in
 * place.
 */
using UnityEngine;

public class menuSphereScript : MonoBehaviour
{
    private float timecounter;
    public bool leftToRightWithAngle;
    public bool rightToLeftWithAngle;
    public bool upToDown;
    public bool downToUp;

    public bool leftToRight;
    public bool rightToLeft;
    public float speed;
    public float range;

    public Color color;

    private float x;
    private float y;
    private float z;

    void Start()
    {
        // For example, an x scale of 0.5 gives a light range of 0.95 and a trail width of about
        // 0.67 (4/3 of the scale).
        transform.GetComponent<Light>().range = transform.localScale.x + 0.45f;
        transform.GetComponent<TrailRenderer>().startWidth = transform.localScale.x + transform.localScale.x / 3; 
        transform.GetComponent<Renderer>().material.color = color;
        transform.GetComponent<Light>().color = color;
        transform.GetComponent<TrailRenderer>().startColor = color;
        
        // The orbit center that Update offsets from.
        x = transform.position.x;
        y = transform.position.y;
        z = transform.position.z;


    }

    // Update is called once per frame
    void Update()
    {
        // The angle in radians; for example speed 2 completes a circle in 2π/2 ≈ 3.14 seconds.
        timecounter += Time.deltaTime * speed;
        // Flags are tested in this order, and only the first true one takes effect.
        if (upToDown){
            transform.Rotate(Vector3.left,speed*3);
            // A vertical circle in the y-z plane around the start point.
            transform.position = new Vector3(x,y + Mathf.Sin(timecounter) * range,z + Mathf.Cos(timecounter) * range);
        }else if (downToUp){
            transform.Rotate(Vector3.right,speed*3);
            transform.position = new Vector3(x,y + Mathf.Sin(timecounter) * range,z - Mathf.Cos(timecounter) * range);
        }else if (leftToRightWithAngle){

            transform.Rotate(Vector3.down,speed*2);
            transform.Rotate(Vector3.left,speed*2);

            // x and y both follow cos, which tilts the circle: at angle 0 the sphere is at
            // (x−range, y+range, z), and at π/2 it is at (x, y, z−range).
            transform.position = new Vector3(
                x - Mathf.Cos(timecounter) * range,y + Mathf.Cos(timecounter) * range,z - Mathf.Sin(timecounter) * range
            );
            
        }else if (rightToLeftWithAngle){

            transform.Rotate(Vector3.up,speed*2);
            transform.Rotate(Vector3.right,speed*2);

            transform.position = new Vector3(
                x - Mathf.Cos(timecounter) * range,y - Mathf.Cos(timecounter) * range,z + Mathf.Sin(timecounter) * range
            );

        }else if (rightToLeft){

            transform.Rotate(Vector3.up,speed*2);
            transform.Rotate(Vector3.right,speed*2);

            // A flat circle in the x-z plane at the starting height.
            transform.position = new Vector3(
                x - Mathf.Cos(timecounter) * range,y,z + Mathf.Sin(timecounter) * range
            );

        }else if (leftToRight){

            transform.Rotate(Vector3.down,speed*2);
            transform.Rotate(Vector3.left,speed*2);

            transform.position = new Vector3(
                x - Mathf.Cos(timecounter) * range,y,z - Mathf.Sin(timecounter) * range
            );

        }else if (!leftToRight && !rightToLeft &&
        !downToUp && !upToDown && !rightToLeftWithAngle &&
        !leftToRightWithAngle){

            // Spins speed/2 degrees per frame, independent of frame time.
            transform.Rotate(Vector3.left,speed/2);
            // The idle sphere gets a wider light than Start's 0.45 margin.
            transform.GetComponent<Light>().range = transform.localScale.x + 0.7f;
        }
    }


}
