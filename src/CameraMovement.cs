/*
 * Scrolls the camera along one axis chosen by SpaceManager.instance.scrollDirection, which is read
 * in Start and again every frame. Start turns the starting coordinate into currentScrollPosition;
 * Update adds frame time to it and eases the camera toward cameraSpeed times that value, leaving
 * the other two axes as they are.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float cameraSpeed= 8f;


    /// <summary>
    /// Scroll time in seconds, offset so that cameraSpeed * currentScrollPosition equals the
    /// starting coordinate; with cameraSpeed 8 and x 16 it starts at 2.
    /// </summary>
    private float currentScrollPosition;

    void Start()
    {
        switch (SpaceManager.instance.scrollDirection)
        {
            case ScrollDirection.LeftToRight:
                this.currentScrollPosition = (this.transform.position.x / this.cameraSpeed);
                break;
            case ScrollDirection.RightToLeft:
                // The reverse directions negate the target, so their start is negated here.
                this.currentScrollPosition = (-this.transform.position.x / this.cameraSpeed);
                break;
            case ScrollDirection.DownToUp:
                this.currentScrollPosition = (this.transform.position.y / this.cameraSpeed);
                break;
            case ScrollDirection.UpToDown:
                this.currentScrollPosition = (-this.transform.position.y / this.cameraSpeed);
                break;
        }
    }

    void Update()
    {
        // Adding frame time makes the target move cameraSpeed units per second, so the example
        // target reaches 20 after 0.5 s.
        this.currentScrollPosition = this.currentScrollPosition + Time.deltaTime;

        Vector3 targetPosition = Vector3.zero;
        switch (SpaceManager.instance.scrollDirection)
        {
            case ScrollDirection.LeftToRight:
                // Lerp with t = deltaTime closes only that fraction of the gap each frame (about
                // 1.6% at 60 fps), so the camera trails the moving target.
                targetPosition = new Vector3(Mathf.Lerp(this.transform.position.x, this.cameraSpeed * this.currentScrollPosition, 1f * Time.deltaTime), this.transform.position.y, this.transform.position.z);
                break;
            case ScrollDirection.RightToLeft:
                // The reverse directions negate the target; Start negated their start position.
                targetPosition = new Vector3(Mathf.Lerp(this.transform.position.x, -this.cameraSpeed * this.currentScrollPosition, 1f * Time.deltaTime), this.transform.position.y, this.transform.position.z);
                break;
            case ScrollDirection.DownToUp:
                targetPosition = new Vector3(this.transform.position.x, Mathf.Lerp(this.transform.position.y, this.cameraSpeed * this.currentScrollPosition, 1f * Time.deltaTime), this.transform.position.z);
                break;
            case ScrollDirection.UpToDown:
                targetPosition = new Vector3(this.transform.position.x, Mathf.Lerp(this.transform.position.y, -this.cameraSpeed * this.currentScrollPosition, 1f * Time.deltaTime), this.transform.position.z);
                break;
        }
        this.transform.position = targetPosition;
    }
}
