/*
 * Spins a background object according to the saved level. Start picks the direction once, from the
 * level's last digit, and Update applies it every frame. Levels with an odd last digit stay still.
 */
using UnityEngine;

public class BackGroundObjectScript : MonoBehaviour
{
    Color mColor = new Color(0.33333334f, 0.33333334f, 0.33333334f, 1f);
    float speed = 2.0f;
    bool leftOrRight;
    bool upOrDown;
    bool Rotate;

    void Start()
    {
        int currentLevel = PlayerPrefs.GetInt("Level");

        // Examples: level 26 gives 6, which is even and above 5, so it turns about left and up.
        // Level 14 gives 4, so it turns about right and down. Level 13 never rotates.
        int lastDigit = currentLevel % 10;
        if (lastDigit % 2 == 0)
        {
            Rotate = true;
            if (lastDigit > 5)
            {
                leftOrRight = true;
                upOrDown = true;
            }
            else
            {
                leftOrRight = false;
                upOrDown = false;
            }
        }
    }



    void Update()
    {
        if (Rotate == true)
        {
            if (leftOrRight == true)
            {
                // Each axis turns a fixed 2 degrees per frame with no deltaTime scaling, so the
                // spin rate follows the frame rate.
                transform.Rotate(Vector3.left, speed);
            }
            else if (leftOrRight == false)
            {
                transform.Rotate(Vector3.right, speed);
            }
            if (upOrDown == true)
            {
                transform.Rotate(Vector3.up, speed);
            }
            else if (upOrDown == false)
            {
                transform.Rotate(Vector3.down, speed);
            }
        }

    }
}
