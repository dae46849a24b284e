/*
 * Builds a row of treasure chests along a spawned path at start, then hides diamonds in some of
 * them. A coroutine instantiates the treasurePath prefab as a child, waits one second and reads
 * its point list. It then places gameObjectCount chests outward from the middle point, alternating
 * left and right, each with a random color from the LevelDesignerScript on centeralPointForPaths.
 * Once every chest exists, putDiamondToRandomTreasureChest marks random distinct chests as holding
 * a diamond.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreasureControllerScript : MonoBehaviour
{

    public GameObject treasurePath, treasureObject, centeralPointForPaths;
    public List<Transform> treasurePointList = new List<Transform>();
    public List<GameObject> treasureObjectList = new List<GameObject>();
    public List<GameObject> temporaryTreasureObjectList;
    float amount;
    bool incerement;
    /// <summary>
    /// Side for the next chest that is not on the center point; it is flipped after each such
    /// placement.
    /// </summary>
    bool startPuttingTreasureOnLeft = true;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(createTreasurePathAndTreasureChests());
    }
    IEnumerator createTreasurePathAndTreasureChests()
    {
        GameObject mTreasurePath = Instantiate(treasurePath, transform.position, transform.rotation);
        mTreasurePath.transform.SetParent(transform);
        yield return new WaitForSeconds(1f);
        treasurePointList = mTreasurePath.GetComponent<TreasurePathScript>().GetObjects();

        // Chests spread outward from this index; for example, 7 points give centerIndex 3.
        int centerIndex = treasurePointList.Count / 2;
        int mTreasureCount = centeralPointForPaths.GetComponent<LevelDesignerScript>().gameObjectCount;
        // Distance from centerIndex for the current left and right pair; it grows after each pair,
        // so two chests share each distance.
        int middleP = 1;

        for (int i = 0; i < mTreasureCount; i++)
        {
            GameObject mTreasureObject = null;
            // setColor removes the picked color from this shared list, so later chests draw only
            // from colors not yet used.
            Color mColor = centeralPointForPaths.GetComponent<LevelDesignerScript>().chestColorList[Random.Range(0, centeralPointForPaths.GetComponent<LevelDesignerScript>().chestColorList.Count)];
            // An even count leaves the center empty: 4 chests go to center-1, center+1, center-2
            // and center+2, because middleP rises at i = 2.
            if (mTreasureCount % 2 == 0)
            {
                if (i > 0)
                {
                    if (i % 2 == 0)
                    {
                        middleP++;
                    }
                }

                if (startPuttingTreasureOnLeft)
                {
                    mTreasureObject = Instantiate(treasureObject, treasurePointList[centerIndex - (middleP)].transform.position, Quaternion.Euler(0, 180, 0));
                    mTreasureObject.transform.SetParent(treasurePointList[centerIndex - (middleP)].transform);
                    startPuttingTreasureOnLeft = !startPuttingTreasureOnLeft;
                }
                else if (!startPuttingTreasureOnLeft)
                {
                    mTreasureObject = Instantiate(treasureObject, treasurePointList[centerIndex + (middleP)].transform.position, Quaternion.Euler(0, 180, 0));
                    mTreasureObject.transform.SetParent(treasurePointList[centerIndex + (middleP)].transform);
                    startPuttingTreasureOnLeft = !startPuttingTreasureOnLeft;
                }
            }
            else if (mTreasureCount % 2 == 1)
            {

                if (i == 0)
                {
                    mTreasureObject = Instantiate(treasureObject, treasurePointList[centerIndex].transform.position, Quaternion.Euler(0, 180, 0));
                    mTreasureObject.transform.SetParent(treasurePointList[centerIndex].transform);

                }
                else
                {
                    if (startPuttingTreasureOnLeft)
                    {
                        mTreasureObject = Instantiate(treasureObject, treasurePointList[centerIndex - (middleP)].transform.position, Quaternion.Euler(0, 180, 0));
                        mTreasureObject.transform.SetParent(treasurePointList[centerIndex - (middleP)].transform);
                        startPuttingTreasureOnLeft = !startPuttingTreasureOnLeft;
                    }
                    else if (!startPuttingTreasureOnLeft)
                    {
                        mTreasureObject = Instantiate(treasureObject, treasurePointList[centerIndex + (middleP)].transform.position, Quaternion.Euler(0, 180, 0));
                        mTreasureObject.transform.SetParent(treasurePointList[centerIndex + (middleP)].transform);
                        startPuttingTreasureOnLeft = !startPuttingTreasureOnLeft;
                    }

                }
                // Here the increment comes after placement, because i = 0 used the center and the
                // pairs start at i = 1.
                if (i > 0)
                {
                    if (i % 2 == 0)
                    {
                        middleP++;
                    }
                }


            }
            mTreasureObject.name = i + ". Treasure ";
            setColor(mTreasureObject, mColor);
            // Plays the CreateChest state from normalized time 0.
            mTreasureObject.GetComponent<Animator>().Play("CreateChest", -1, 0f);
            treasureObjectList.Add(mTreasureObject);
        }
        // This is a copy, so diamond picking can remove chests without shrinking the list that
        // getTreasureObjectList returns.
        temporaryTreasureObjectList = new List<GameObject>(treasureObjectList);
        putDiamondToRandomTreasureChest();
    }
    public List<GameObject> getTreasureObjectList()
    {
        return treasureObjectList;
    }

    void putDiamondToRandomTreasureChest()
    {
        GameObject mTreasureObject = null;
        // Each pass picks a random remaining chest and removes it from the copy, so diamondCount
        // distinct chests are marked.
        for (int i = 0; i < centeralPointForPaths.GetComponent<LevelDesignerScript>().diamondCount; i++)
        {
            mTreasureObject = temporaryTreasureObjectList[Random.Range(0, temporaryTreasureObjectList.Count)];
            mTreasureObject.GetComponent<chestScript>().isContainDiamond = true;
            temporaryTreasureObjectList.Remove(mTreasureObject);
        }

    }
    /// <summary>
    /// Tints the chest's Mesh1 and Mesh2 children and its Light; material gives each renderer its
    /// own instance, so other chests keep their colors.
    /// </summary>
    void setColor(GameObject mTresuare, Color mColor)
    {
        mTresuare.transform.Find("Mesh1").GetComponent<Renderer>().material.color = mColor;
        mTresuare.transform.Find("Mesh2").GetComponent<Renderer>().material.color = mColor;
        mTresuare.GetComponent<Light>().color = mColor;
        centeralPointForPaths.GetComponent<LevelDesignerScript>().chestColorList.Remove(mColor);
    }



}
