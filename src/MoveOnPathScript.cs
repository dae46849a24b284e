/*
 * Moves an object along the waypoints of an EditorPathScript. currentWayPointID steps forward or
 * back depending on whether the targeted waypoint is tagged upper or lower. When isRoutinMove is
 * false, the object flies to mChest and becomes its child. When isPathSetted is false, it returns
 * to the current waypoint and then rejoins its original parent and the path. The object spins
 * every frame and shows a trail in its material color while speed is above 10.
 */
using UnityEngine;

public class MoveOnPathScript : MonoBehaviour
{
    public EditorPathScript PathToFollow;

    public int currentWayPointID;

    public float speed;
    public float acceleration;
    public string pathName;
    /// <summary>
    /// A waypoint counts as reached once the object is this close to it.
    /// </summary>
    private float reachDistance = 0.005f;
    /// <summary>
    /// +1 walks forward through path_objs and -1 walks backward.
    /// </summary>
    public int directionMultiplier = 1;

    private GameObject centeralPoint;
    private GameObject upperPoint;
    private GameObject lowerPoint;

    private Renderer mRenderer;
    private TrailRenderer mTrailRenderer;

    public bool isPathSetted; 

    public GameObject mChest;

    public bool isRoutinMove = true;

    private Vector3 lastPosition;
    private Vector3 currentPosition;

    /// <summary>
    /// The parent at Start, restored once the object is back on its path.
    /// </summary>
    private Transform firstParent;

    // Start is called before the first frame update
    void Start()
    {
        mRenderer = GetComponent<Renderer>();
        mTrailRenderer = GetComponent<TrailRenderer>();
        centeralPoint = GameObject.FindGameObjectWithTag("centerPointTag");
        upperPoint = GameObject.FindGameObjectWithTag("upperPointTag");
        lowerPoint = GameObject.FindGameObjectWithTag("lowerPointTag");
        firstParent = transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        trailRendererController();
        // The spin scales with timeScale rather than deltaTime, so it is a fixed amount per frame
        // that slows down under slow motion.
        transform.Rotate(Vector3.down * speed * Time.timeScale/2.5f);
        if (isPathSetted){
            
            // Direction follows the tag of the waypoint currently targeted; any other tag keeps
            // the previous direction.
            if (PathToFollow.path_objs[currentWayPointID].tag == "upperPointTag"){
                directionMultiplier = 1;
            }
            else if (PathToFollow.path_objs[currentWayPointID].tag == "lowerPointTag"){
                directionMultiplier = -1;
            }
            if (isRoutinMove){
                moveOnRoutin();
            }
            if (!isRoutinMove){
                moveToChest();
            }
        }else if (!isPathSetted){
            Debug.Log("RUTINE GERI DONUYOR ...");
            // The object stays untagged while returning and gets the "Sphere1" tag again on
            // arrival, so lookups by that tag skip it in between.
            transform.tag = "Untagged";
            // Returns at four times the path speed.
            transform.position = Vector3.MoveTowards(transform.position, PathToFollow.path_objs[currentWayPointID].position, Time.deltaTime * speed*4);
            if (transform.position == PathToFollow.path_objs[currentWayPointID].position){
                isPathSetted = true;
                isRoutinMove = true;
                transform.SetParent(firstParent);
                Debug.Log("GERI DONDU ...");
                transform.tag = "Sphere1";
            }
        }
    }


    public void moveOnRoutin(){

        // Distance is measured before the move, so the index advances on the frame after the
        // object arrives.
        float distance = Vector3.Distance(PathToFollow.path_objs[currentWayPointID].position,transform.position);
        transform.position = Vector3.MoveTowards(transform.position,PathToFollow.path_objs[currentWayPointID].position,Time.deltaTime * speed);
        lastPosition = transform.position;
        if (distance <= reachDistance){
            currentWayPointID += (1 * directionMultiplier);
        }

    }


    public void moveToChest(){
        transform.position = Vector3.MoveTowards(transform.position, mChest.transform.position,Time.deltaTime * speed*4);
        // Parenting keeps the world position, so once the object is attached it also follows the
        // chest if the chest moves.
        transform.SetParent(mChest.transform);
    }


    private void trailRendererController(){
        if (speed > 10){
            mTrailRenderer.enabled = true;
            mTrailRenderer.startColor = mRenderer.material.color;
            // The trail starts 1.15 times as wide as the object's x scale.
            mTrailRenderer.startWidth = transform.localScale.x * 1.15f;
        }else{
            mTrailRenderer.enabled = false;
        }
    }

}
