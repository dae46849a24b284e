/*
 * A chest that opens when a Sphere1 sphere of exactly its color touches it while its shield is
 * off. Start publishes the color of the chest's Mesh1 as chestColor; BlockControllerScript copies
 * it and OnTriggerEnter matches spheres against it. Opening untags and shrinks the sphere, then
 * plays the particle effect and the OpenChest animation. If the chest holds a diamond, it spawns
 * one in the sphere's color and reserves the next DiamondPathScript slot. After 0.3 s, Update
 * moves the diamond to that slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chestScript : MonoBehaviour
{
    public bool isContainDiamond;
    public bool isOpened;
    public GameObject diamondObject;
    bool moveDiamond;
    GameObject diamond;
    Transform InstatiationPoint;
    Color diamondColor;
    public GameObject chestOpenEffect;
    private ParticleSystem.MainModule chestOpenEffectSettings;
    public Color chestColor;
    public bool isChestShieldActive;
    // Start is called before the first frame update
    void Start()
    {
        chestOpenEffect.GetComponent<ParticleSystem>().Stop();
        // The particle effect is stopped before its start color is changed and is played again
        // afterwards.
        chestColor = transform.Find("Mesh1").GetComponent<Renderer>().material.color;

        chestOpenEffectSettings = chestOpenEffect.GetComponent<ParticleSystem>().main;
        chestOpenEffectSettings.startColor = chestColor;
        chestOpenEffect.GetComponent<ParticleSystem>().Play();

        isChestShieldActive = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (moveDiamond)
        {
            diamond.transform.position = Vector3.MoveTowards(diamond.transform.position, InstatiationPoint.transform.position, Time.deltaTime * 15f);
            // SetParent keeps the world position by default, so reparenting every frame does not
            // shift the diamond.
            diamond.transform.SetParent(InstatiationPoint.transform);
            // MoveTowards lands exactly on the target when it is within one step, so this equality
            // ends the move. At 15 units a second, a 3-unit trip takes about 0.2 s.
            if (diamond.transform.position == InstatiationPoint.transform.position)
            {
                moveDiamond = false;
                Debug.Log("diamond moved");
            }
        }
    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.tag.Equals("Sphere1") && isChestShieldActive == false)
        {
            // The colors must be equal in all four components, so a sphere of any other color
            // passes through.
            if (collision.GetComponent<Renderer>().material.color == chestColor)
            {
                // Untagging stops this sphere from opening more chests and from the Sphere1 checks
                // elsewhere.
                collision.tag = "Untagged";
                StartCoroutine(openChest());
                if (isContainDiamond == true)
                {
                    diamondColor = collision.GetComponent<Renderer>().material.color;
                    StartCoroutine(instatiateDiamond());
                }
                collision.transform.localScale = collision.transform.localScale * 0.65f;
            }

        }

    }

    IEnumerator instatiateDiamond()
    {
        InstatiationPoint = GameObject.FindGameObjectWithTag("diamondPathTag").GetComponent<DiamondPathScript>().GetPointTransform();
        // The slot is read before the flag is set, and the lower count takes effect at the path's
        // next Update.
        GameObject.FindGameObjectWithTag("diamondPathTag").GetComponent<DiamondPathScript>().removeLastElement = true;
        diamond = Instantiate(diamondObject, transform.position, transform.rotation);
        diamond.GetComponent<Renderer>().material.color = diamondColor;
        Debug.Log("Diamond Created");
        yield return new WaitForSeconds(.3f);
        moveDiamond = true;
    }
    IEnumerator openChest()
    {
        isOpened = true;
        // The particle simulation speed doubles on every opening.
        chestOpenEffectSettings.simulationSpeed = chestOpenEffectSettings.simulationSpeed * 2;
        chestOpenEffect.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(.3f);
        // Layer -1 with normalized time 0 restarts the OpenChest state from its first frame.
        transform.GetComponent<Animator>().Play("OpenChest", -1, 0f);
        yield return new WaitForSeconds(1f);
    }
}
