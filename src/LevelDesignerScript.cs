/*
 * Varies a level of path-following objects around a central object: it picks the level's path,
 * assigns colors, and changes speeds and direction. Start stores the base speed and draws
 * gameObjectCount distinct colors from a fixed pool. designToStartLevel colors one object per
 * call, and designToGamePlay applies whichever direction, speed and color changes the public flags
 * enable. objectsColorList is the shared set of colors still in play: a recolor removes the
 * target's color and reAddTargetObjectAndReDesignGame puts one back. Speeds and direction are
 * written into MoveOnPathScript and GameControllerScript components.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDesignerScript : MonoBehaviour
{
    #region Color design proporties
    /// <summary>
    /// Scratch value that every method overwrites with the color it last picked.
    /// </summary>
    Color color;
    List<Color> objectsColorList = new List<Color>();
    /// <summary>
    /// Fresh copy for each recolor, from which each object takes and removes one color.
    /// </summary>
    List<Color> objectsTemporaryColorList;
    /// <summary>
    /// Start-of-level pool that setObjectColorOnStart consumes when colors differ.
    /// </summary>
    List<Color> temporaryColorListToSetObjectColor;
    public List<Color> chestColorList;
    /// <summary>
    /// Nine colors; setObjectColorList removes each one it draws, so gameObjectCount must not
    /// exceed nine.
    /// </summary>
    List<Color> colorList = new List<Color>()
    {
        Color.yellow,
        Color.cyan,
        Color.white,
        Color.gray,
        new Color(0.28627452f, 0.7921569f, 0.12156863f, 1f),
        new Color(0.7254902f, 0.050980393f, 0.6039216f, 1f),
        new Color(0.17254902f, 0.41960785f, 0.77254903f, 1f),
        new Color(0.98039216f, 0.23529412f, 0.03137255f, 1f),
        new Color(0.6313726f, 0.003921569f, 0.13725491f, 1f)
    };
    #endregion

    #region Level objects
    public GameObject centeralObject, path1, path2, path3, path4, path5, path6, path7, path8, path9, path10, mObject;
    #endregion

    #region General proporties
    public int diamondCount, pathCount, gameObjectCount;
    public float objectCreationTimeOut, objectSpeed;
    public string LevelDesignPARAMETERS = "Level Design Parameters";
    #endregion

    #region ChangeDirectionDesign proporties
    public bool changeDirection;
    #endregion

    #region SpeedDesigns proporties
    public bool SpeedDesignACTIVATION, incrementSpeed, changeSpeedUpDown, changeSpeedRandomly;
    public float incrementAmount, speedChangeAmount;
    /// <summary>
    /// Snapshot of objectSpeed taken in Start; increments don't change it, and
    /// changeObjectsSpeedRandomly moves speeds across it.
    /// </summary>
    float absoluteSpeed;
    #endregion

    #region ColorDesigns proporties
    public bool ColorDesignACTIVATION, changeColorRandomly, useDifferentColorsOnStart;

    #endregion

    void Start()
    {
        absoluteSpeed = objectSpeed;
        // Must run before any setObjectColorOnStart call, which reads the lists filled here.
        setObjectColorList();

    }

    public void designToStartLevel(GameObject gameObject)
    {
        setObjectColorOnStart(gameObject);
    }

    public void reAddTargetObjectAndReDesignGame(List<GameObject> objectList, GameObject targetObject)
    {
        Debug.Log("Eklenmeden ÖNCE RENK : LİSTE SAYISI :" + objectsColorList.Count);
        // The color is added only if absent, so repeated calls for the same target don't duplicate
        // it in the pool.
        if (!objectsColorList.Contains(targetObject.GetComponent<Renderer>().material.color))
        {
            objectsColorList.Add(targetObject.GetComponent<Renderer>().material.color);
            Debug.Log("Eklendi : ÖNCE RENK : LİSTE SAYISI :" + objectsColorList.Count);
        }

    }

    /// <summary>
    /// Changes apply in a fixed order: direction, then increment, up-down and random speed (all
    /// three may run in one call), then color.
    /// </summary>
    public void designToGamePlay(List<GameObject> objectList, GameObject targetObject)
    {

        if (changeDirection)
        {
            changeObjectDirection(objectList);
        }
        if (SpeedDesignACTIVATION)
        {

            if (incrementSpeed)
            {
                incrementObjectsSpeed(objectList);
            }
            if (changeSpeedUpDown)
            {
                changeObjectsSpeedUpandDown(objectList);
            }
            if (changeSpeedRandomly)
            {
                changeObjectsSpeedRandomly(objectList);
            }

        }

        if (ColorDesignACTIVATION)
        {

            // The two color branches exclude each other: only the central object is recolored
            // while full random recoloring is off.
            if (useDifferentColorsOnStart && !changeColorRandomly)
            {
                changeCenteralObjectColorRandomly(targetObject);
            }
            if (changeColorRandomly)
            {
                changeObjectsColorRandomly(objectList, targetObject);
            }


        }
    }

    public void setObjectColorList()
    {
        for (int i = 0; i < gameObjectCount; i++)
        {
            // Random.Range with ints excludes the upper bound, and removing the pick draws without
            // repeats; with gameObjectCount 4, four of the nine colors end up in objectsColorList.
            color = colorList[Random.Range(0, colorList.Count)];
            objectsColorList.Add(color);
            colorList.Remove(color);
        }

        temporaryColorListToSetObjectColor = new List<Color>(objectsColorList);

        chestColorList = new List<Color>((temporaryColorListToSetObjectColor));


        if (useDifferentColorsOnStart)
        {
            color = objectsColorList[Random.Range(0, objectsColorList.Count)];
        }

        else
        {
            // Needs at least two chosen colors; setObjectColorOnStart picks the same index, so the
            // objects match the central object.
            color = objectsColorList[1];
        }

        centeralObject.GetComponent<Renderer>().material.color = color;
        centeralObject.GetComponent<Light>().color = color;

    }

    public void setObjectColorOnStart(GameObject gameObject)
    {


        if (ColorDesignACTIVATION)
        {

            if (useDifferentColorsOnStart)
            {
                // Each call removes its color, so successive objects get different colors until
                // the pool runs out.
                color = temporaryColorListToSetObjectColor[Random.Range(0, temporaryColorListToSetObjectColor.Count)];
                gameObject.GetComponent<Renderer>().material.color = color;
                gameObject.GetComponent<Light>().color = color;
                temporaryColorListToSetObjectColor.Remove(color);


            }

            else if (!useDifferentColorsOnStart)
            {
                color = temporaryColorListToSetObjectColor[1];
                gameObject.GetComponent<Renderer>().material.color = color;
                gameObject.GetComponent<Light>().color = color;
                centeralObject.GetComponent<Renderer>().material.color = color;
                centeralObject.GetComponent<Light>().color = color;

                // In single-color mode every chest entry is overwritten with the shared color.
                for (int i = 0; i < chestColorList.Count; i++)
                {
                    chestColorList[i] = color;
                }
            }

        }
        else if (!ColorDesignACTIVATION)
        {
            // With color design off, every object uses index 1 whatever useDifferentColorsOnStart
            // says.
            color = temporaryColorListToSetObjectColor[1];
            gameObject.GetComponent<Renderer>().material.color = color;
            gameObject.GetComponent<Light>().color = color;
            centeralObject.GetComponent<Renderer>().material.color = color;
            centeralObject.GetComponent<Light>().color = color;
            for (int i = 0; i < chestColorList.Count; i++)
            {
                chestColorList[i] = color;
            }

        }

    }

    public void changeObjectsColorRandomly(List<GameObject> objectList, GameObject targetObject)
    {

        if (changeColorRandomly)
        {
            // With colors A, B, C, D and a target colored A, the pool becomes B, C, D and the
            // central object takes one of them, so it always matches one of the recolored objects.
            objectsColorList.Remove(targetObject.GetComponent<Renderer>().material.color);
            color = objectsColorList[Random.Range(0, objectsColorList.Count)];
            centeralObject.GetComponent<Renderer>().material.color = color;
            centeralObject.GetComponent<Light>().color = color;
            objectsTemporaryColorList = new List<Color>(objectsColorList);


            for (int i = 0; i < objectList.Count; i++)
            {
                // Each pick is removed from the copy, so objects get distinct colors; the list may
                // hold no more objects than colors remain.
                color = objectsTemporaryColorList[Random.Range(0, objectsTemporaryColorList.Count)];
                objectList[i].GetComponent<Renderer>().material.color = color;
                objectList[i].GetComponent<TrailRenderer>().startColor = color;
                objectList[i].GetComponent<Light>().color = color;
                objectsTemporaryColorList.Remove(color);
            }


        }
    }

    public void changeCenteralObjectColorRandomly(GameObject targetObject)
    {
        // Same pool shrink as a full recolor, but only the central object changes color.
        objectsColorList.Remove(targetObject.GetComponent<Renderer>().material.color);
        color = objectsColorList[Random.Range(0, objectsColorList.Count)];
        centeralObject.GetComponent<Renderer>().material.color = color;
        centeralObject.GetComponent<Light>().color = color;
        objectsTemporaryColorList = new List<Color>(objectsColorList);
    }


    public void incrementObjectsSpeed(List<GameObject> objectList)
    {

        // With speed 5 and incrementAmount 0.5, the central controller and each moving object go
        // to 5.5, and they keep rising on every call.
        centeralObject.GetComponent<GameControllerScript>().objectSpeed = centeralObject.GetComponent<GameControllerScript>().objectSpeed + incrementAmount;
        Debug.Log("CO SPEED : " + centeralObject.GetComponent<GameControllerScript>().objectSpeed);
        for (int i = 0; i < objectList.Count; i++)
        {
            objectList[i].GetComponent<MoveOnPathScript>().speed = objectList[i].GetComponent<MoveOnPathScript>().speed + incrementAmount;
            Debug.Log("speed increment amount : " + incrementAmount + ": last speed for  " + i + " : " + objectList[i].GetComponent<MoveOnPathScript>().speed);
        }
    }

    public void changeObjectsSpeedUpandDown(List<GameObject> objectList)
    {
        // The sign flips before it is added, so with 2 the first call subtracts 2 and the next
        // adds it back, giving no net change over two calls.
        speedChangeAmount = speedChangeAmount * -1;

        for (int i = 0; i < objectList.Count; i++)
        {
            objectList[i].GetComponent<MoveOnPathScript>().speed = objectList[i].GetComponent<MoveOnPathScript>().speed + speedChangeAmount;
            Debug.Log("speed increment amount : " + speedChangeAmount + ": last speed for  " + i + " : " + objectList[i].GetComponent<MoveOnPathScript>().speed);
        }
    }
    public void changeObjectsSpeedRandomly(List<GameObject> objectList)
    {
        // With one object fewer than gameObjectCount, speeds spread apart: three objects at 10
        // become 7, 13 and 7.
        if (objectList.Count == gameObjectCount - 1)
        {
            for (int i = 0; i < objectList.Count; i++)
            {
                if (i % 2 == 0)
                {
                    objectList[i].GetComponent<MoveOnPathScript>().speed = objectList[i].GetComponent<MoveOnPathScript>().speed - 3.0f;
                }
                else if (i % 2 == 1)
                {
                    objectList[i].GetComponent<MoveOnPathScript>().speed = objectList[i].GetComponent<MoveOnPathScript>().speed + 3.0f;
                }



            }



        }

        // With fewer objects, each takes its neighbor's speed if they differ, or jumps 6 across
        // absoluteSpeed if equal; at absoluteSpeed 10, speeds 7 and 13 become 13 then 7, a swap.
        if (objectList.Count < gameObjectCount - 1)
        {
            Debug.Log("AS : " + absoluteSpeed);
            for (int i = 0; i < objectList.Count; i++)
            {
                if (i == objectList.Count - 1)
                {
                    // The last object is compared with the first, which this loop has already
                    // updated.
                    if (objectList[i].GetComponent<MoveOnPathScript>().speed.Equals(objectList[0].GetComponent<MoveOnPathScript>().speed))
                    {
                        if (objectList[i].GetComponent<MoveOnPathScript>().speed < absoluteSpeed)
                        {
                            // A speed exactly equal to absoluteSpeed matches neither branch and
                            // stays unchanged.
                            objectList[i].GetComponent<MoveOnPathScript>().speed = objectList[i].GetComponent<MoveOnPathScript>().speed + 6.0f;
                        }
                        else if (objectList[i].GetComponent<MoveOnPathScript>().speed > absoluteSpeed)
                        {
                            objectList[i].GetComponent<MoveOnPathScript>().speed = objectList[i].GetComponent<MoveOnPathScript>().speed - 6.0f;
                        }
                    }
                    else
                    {
                        objectList[i].GetComponent<MoveOnPathScript>().speed = objectList[0].GetComponent<MoveOnPathScript>().speed;
                    }


                }
                else
                {
                    if (objectList[i].GetComponent<MoveOnPathScript>().speed.Equals(objectList[i + 1].GetComponent<MoveOnPathScript>().speed))
                    {
                        if (objectList[i].GetComponent<MoveOnPathScript>().speed < absoluteSpeed)
                        {
                            objectList[i].GetComponent<MoveOnPathScript>().speed = objectList[i].GetComponent<MoveOnPathScript>().speed + 6.0f;
                        }
                        else if (objectList[i].GetComponent<MoveOnPathScript>().speed > absoluteSpeed)
                        {
                            objectList[i].GetComponent<MoveOnPathScript>().speed = objectList[i].GetComponent<MoveOnPathScript>().speed - 6.0f;
                        }
                    }
                    else
                    {
                        objectList[i].GetComponent<MoveOnPathScript>().speed = objectList[i + 1].GetComponent<MoveOnPathScript>().speed;
                    }
                }
                Debug.Log("new HIZ : " + objectList[i].GetComponent<MoveOnPathScript>().speed);
            }

        }


    }

    public void changeObjectDirection(List<GameObject> objectList)
    {
        // Flips the central rotation and negates every multiplier, so two calls restore the
        // original direction.
        centeralObject.GetComponent<GameControllerScript>().centeralObjectRotatationDirection = !centeralObject.GetComponent<GameControllerScript>().centeralObjectRotatationDirection;

        for (int i = 0; i < objectList.Count; i++)
        {
            objectList[i].GetComponent<MoveOnPathScript>().directionMultiplier = objectList[i].GetComponent<MoveOnPathScript>().directionMultiplier * -1;
        }
    }

    public GameObject pathSelector()
    {
        int currentLevel = PlayerPrefs.GetInt("Level");
        // Levels 1–9 map to path1–path9, and every multiple of ten (and a missing key, read as 0)
        // maps to path10.
        int currentModIndex = currentLevel % 10;
        Debug.Log("Current level mod index : " + currentModIndex);
        if (currentModIndex == 1)
        {
            return path1;
        }
        else if (currentModIndex == 2)
        {
            return path2;

        }
        else if (currentModIndex == 3)
        {
            return path3;
        }
        else if (currentModIndex == 4)
        {
            return path4;
        }
        else if (currentModIndex == 5)
        {
            return path5;
        }
        else if (currentModIndex == 6)
        {
            return path6;
        }
        else if (currentModIndex == 7)
        {
            return path7;
        }
        else if (currentModIndex == 8)
        {
            return path8;
        }
        else if (currentModIndex == 9)
        {
            return path9;
        }
        else if (currentModIndex == 0)
        {
            return path10;
        }
        else
        {
            // Reached only for a negative level, since C# remainder keeps the sign, e.g. -3 % 10
            // is -3.
            return path4;
        }
    }
}
