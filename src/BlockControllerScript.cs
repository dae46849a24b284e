/*
 * Drives a block that can hold a chest. The first treasure that enters its trigger binds to it and
 * tints the block's top with that chest's color. Each frame, a bound block then rises or falls
 * according to blockRiseUp, which ChestStageScript toggles. Rising far enough turns on the chest's
 * shield and tints the parent red. Falling back turns the shield off and restores the parent's
 * color. Any Sphere1-tagged collider entering the trigger fails the level through
 * GameControllerScript.
 */
using UnityEngine;

public class BlockControllerScript : MonoBehaviour
{
    GameObject centeralGameObject;
    public GameObject blockTop;
    public bool blockRiseUp;
    public bool isContainChest;
    bool activeShield;
    Color originColor;
    Color shieldActivateColor = new Color(0.78431374f, 0.05490196f, 0.1254902f, 1);
    GameObject mChest;
    // Start is called before the first frame update
    void Start()
    {
        centeralGameObject = GameObject.FindGameObjectWithTag("centeralObject");
        activeShield = false;
        // Captured once at Start so that blockFallDownMethod can restore the parent's color after
        // the shield tint.
        originColor = transform.parent.GetComponent<Renderer>().material.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (isContainChest)
        {

            if (blockRiseUp)
            {
                blockRiseUpMethod();
            }
            else if (!blockRiseUp)
            {
                blockFallDownMethod();
            }
        }

    }
    private void OnTriggerEnter(Collider colliderObject)
    {
        // The !isContainChest check binds only the first treasure; any later treasures that enter
        // are ignored.
        if (!isContainChest && colliderObject.name.Contains("Treasure"))
        {
            blockTop.GetComponent<Renderer>().material.color = colliderObject.GetComponent<chestScript>().chestColor;
            mChest = colliderObject.gameObject;
            isContainChest = true;
            Debug.Log("CHEST SETTED : " + mChest.name);
        }

        // This is checked separately from the chest branch, so a Sphere1 collider fails the level
        // whether or not a chest is bound.
        if (colliderObject.tag.Equals("Sphere1"))
        {
            Debug.Log("LEVEL FAILED !!!!!");
            centeralGameObject.GetComponent<GameControllerScript>().levelFailedMethod();
        }
    }

    private void blockRiseUpMethod()
    {
        // Local z falls as the block moves along its up axis. It rises until z passes about -0.309
        // and falls until z passes about -0.043, moving 4.5 units a second, so it can pass either
        // limit by one frame's step.
        if (transform.localPosition.z > -0.309f)
        {
            transform.position = transform.position + transform.up * Time.deltaTime * 4.5f;
        }
        // The activeShield flag makes each switch happen once per trip. The shield turns on when z
        // drops below -0.08 while rising and turns off when z climbs above -0.1 while falling.
        if (!activeShield && transform.localPosition.z < -0.08)
        {
            mChest.GetComponent<chestScript>().isChestShieldActive = true;
            activeShield = true;
            transform.parent.GetComponent<Renderer>().material.color = shieldActivateColor;
        }

    }

    private void blockFallDownMethod()
    {
        if (transform.localPosition.z < -0.043)
        {
            transform.position = transform.position - transform.up * Time.deltaTime * 4.5f;
        }
        if (activeShield && transform.localPosition.z > -0.1)
        {
            mChest.GetComponent<chestScript>().isChestShieldActive = false;
            activeShield = false;
            transform.parent.GetComponent<Renderer>().material.color = originColor;
        }
    }
}
