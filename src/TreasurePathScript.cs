/*
 * Collects the child transforms of this object, in hierarchy order and excluding itself, into
 * path_objs while drawing scene-view gizmos, and hands that list to callers such as
 * TreasureControllerScript.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasurePathScript : MonoBehaviour
{
    public Color rayColor = Color.white;
    public List<Transform> path_objs = new List<Transform>();
    Transform[] theArray;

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
        // Draws a line between each pair of consecutive points and a small wire sphere on every
        // point after the first.
        for (int i = 0; i < path_objs.Count; i++)
        {
            Vector3 position = path_objs[i].position;
            if (i > 0)
            {
                Vector3 previous = path_objs[i - 1].position;
                Gizmos.DrawLine(previous, position);
                Gizmos.DrawWireSphere(position, 0.1f);
            }
        }
    }
    public List<Transform> GetObjects()
    {
        return path_objs;
    }
}
