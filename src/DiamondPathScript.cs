/*
 * Holds the diamond destination slots as this object's children. In the editor, OnDrawGizmos
 * rebuilds path_objs from the children, skipping this object itself, and marks every slot after
 * the first. GetPointTransform returns the slot at pointCount - 1. After a chest takes a slot it
 * sets removeLastElement, and the next Update lowers pointCount, so later diamonds get earlier
 * slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiamondPathScript : MonoBehaviour
{
    public Color rayColor = Color.white;
    public List<Transform> path_objs = new List<Transform>();
    private Transform[] theArray;
    /// <summary>
    /// Starts at 9, so the first diamond gets index 8, the second 7 and the third 6.
    /// </summary>
    private int pointCount = 9;

    public bool removeLastElement;

    void Start()
    {
        // Narrow screens, with an aspect below 0.53, move the path to a fixed x and z and keep its
        // current y.
        if (Camera.main.aspect < 0.53f)
        {
            transform.position = new Vector3(0.2f, transform.position.y, 23.8f);
        }
    }

    void Update()
    {
        if (removeLastElement)
        {
            pointCount -= 1;
            removeLastElement = false;
        }

    }



    void OnDrawGizmos()
    {
        Gizmos.color = rayColor;

        theArray = GetComponentsInChildren<Transform>();

        path_objs.Clear();

        foreach (Transform path_obj in theArray)
        {

            if (path_obj != transform)
            {

                path_objs.Add(path_obj);

            }
        }
        for (int i = 0; i < path_objs.Count; i++)
        {

            Vector3 position = path_objs[i].position;

            // The first child gets no sphere.
            if (i > 0)
            {

                Gizmos.DrawWireSphere(position, 0.1f);
            }
        }
    }

    public Transform GetPointTransform()
    {
        Debug.Log("NAME : " + path_objs[pointCount - 1].name);
        return GetObjects()[pointCount - 1];
    }

    public List<Transform> GetObjects()
    {

        return path_objs;

    }

}
