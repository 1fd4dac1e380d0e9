/*
 * Runs a floating object along a looping lane and carries the player on it. Update slides the
 * object and snaps it back once it passes local z -0.32. A trigger entry by a Player-tagged
 * collider reparents the player's parent object and the main camera onto the object, sets
 * GameManager flags and starts the Jump dip; Update then centres the player. Exit re-arms boarding
 * and restores camera follow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterBoatOppo : MonoBehaviour {
    /// <summary>
    /// One-shot gate: OnTriggerEnter clears it on boarding, and wait sets it again on exit.
    /// </summary>
    public bool flag = true;
    GameObject ColliderParent;
    float Speed = -10f;
    public Vector3 InitialPos;
    bool StartMovingPlayerInMid;

    bool JumpFlag;
    Vector3 InitialJumpPos;
    Vector3 LastJumpPos;
    bool JumpDown;

    // Use this for initialization
    void Start () {
        InitialPos = transform.localPosition;
        // The respawn depth is forced to 0.4, or to 50.4 for the object named InitialBoatOppo,
        // whatever z it was placed at.
        InitialPos.z = 0.4f;
        if (name=="InitialBoatOppo")
        {
            StartCoroutine(DestroyThis());
            InitialPos.z = 50.4f;
        }
        // Needs both a parent and a grandparent; lanes under Waters34 or Waters37 run at 15 units
        // per second instead of 10.
        if (transform.parent.transform.parent.name == "Waters34" || transform.parent.transform.parent.name == "Waters37")
            Speed = -15f;
    }

    IEnumerator DestroyThis()
    {
        yield return new WaitForSeconds(15f);
    }

    void OnTriggerEnter(Collider coll)
    {
        if (flag)
        {
            
            if (GameManager.instance.CurrentWindowName!="GUI" && coll.gameObject.tag=="Player")
            {
                GameManager.instance.FixedBoat = false;
                flag = false;
                SoundManager.instance.PlayWaterLogSound();
                GameManager.instance.StartMovingPlayerInBoat = true;
                ColliderParent = coll.transform.parent.gameObject;
                ColliderParent.transform.parent = gameObject.transform;
                Camera.main.transform.parent = transform;
                transform.parent.tag = "DontCollideWithPlayer";
                GameManager.instance.CurrentWindowName = "WaterBoat";
                StartMovingPlayerInMid = true;
                GameManager.instance.LeftStop = true;
                GameManager.instance.RightStop = true;

                InitialJumpPos = transform.localPosition;
                LastJumpPos = InitialJumpPos + Vector3.up * -0.16f;
                JumpFlag = true;
                Camera.main.GetComponent<CameraMovement>().MoveCamera = false;
                GameManager.instance.iSTravellingWater = true;
            }
        }
    }
    // Update is called once per frame
    void Update () {
        transform.Translate(new Vector3(Time.smoothDeltaTime*Speed, 0, 0));
        // Starting from z 0.4, the boat covers a 0.72 span of local z before it snaps back to
        // InitialPos.
        if (transform.localPosition.z <= -0.32f)
            transform.localPosition = InitialPos;
        if (JumpFlag)
            Jump();
        if (StartMovingPlayerInMid && GameManager.instance.StartMovingPlayerInBoat)
        {
            // Pulls the player towards x 0.0884 at rate 2.5 and towards z 0 at rate 5.5, both
            // scaled by frame time.
            ColliderParent.transform.localPosition = Vector3.Lerp(ColliderParent.transform.localPosition, new Vector3(0.08839496f, ColliderParent.transform.localPosition.y, ColliderParent.transform.localPosition.z), Time.smoothDeltaTime * 2.5f);
            ColliderParent.transform.localPosition = Vector3.Lerp(ColliderParent.transform.localPosition, new Vector3(ColliderParent.transform.localPosition.x, ColliderParent.transform.localPosition.y, 0f), Time.smoothDeltaTime * 5.5f);
            // Centring ends once local z lies between -0.004 and 0.005; x is not tested, so it can
            // stop short of 0.0884.
            if (ColliderParent.transform.localPosition.z >= -0.004f)
            {
                if (ColliderParent.transform.localPosition.z <= 0.005f)
                {
                    StartMovingPlayerInMid = false;
                
                }
            }
        }
    }
    /// <summary>
    /// Sinks toward LastJumpPos.y, which is 0.16 below the boarding height, until y drops under
    /// -0.09, then sets JumpDown and rises toward InitialJumpPos.y until y passes -0.05. Boarding
    /// at y 0 therefore sinks toward -0.16, turns near -0.09 and stops near -0.05.
    /// </summary>
    void Jump()
    {
        if (transform.localPosition.y>=-0.09 && !JumpDown)
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, LastJumpPos.y, transform.localPosition.z), Time.smoothDeltaTime * 5f);
        else if(transform.localPosition.y <= -0.05)
        {
            JumpDown = true;
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, InitialJumpPos.y, transform.localPosition.z), Time.smoothDeltaTime * 5f);
        }
        else
        {
            Debug.Log("JumpEnd");
            JumpFlag = false;
            JumpDown = false;
        }
    }
    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // The grandparent name stays published only for the 0.5 seconds until wait clears it.
            GameManager.instance.CurrentWaterBoatFather = transform.parent.transform.parent.name;
            StartMovingPlayerInMid = false;
            if (GameManager.instance.CurrentWindowName !="GUI")
            {
                Camera.main.GetComponent<CameraMovement>().MoveCamera = true;
                Camera.main.GetComponent<CameraMovement>().TargetX = Camera.main.transform.localPosition.x;
            }
            StartCoroutine(wait());
        }

    }

    /// <summary>
    /// Re-arms boarding before the delay; the tag is cleared only if nobody boarded during that
    /// half second, because boarding resets flag.
    /// </summary>
    IEnumerator wait()
    {
        flag = true;
        yield return new WaitForSeconds(0.5f);
        if (flag)
            transform.parent.tag = "Untagged";
        GameManager.instance.CurrentWaterBoatFather = string.Empty;
    }
}
