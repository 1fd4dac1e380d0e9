/*
 * On a trigger entry by a Player-tagged collider outside the GUI window, tags the parent's third
 * child DontCollideWithPlayer, remembers the player's parent object and its x, and sets
 * UpdateFlag. Any exit clears UpdateFlag and, 2.1 seconds later, untags that child and re-arms
 * entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterCube1 : MonoBehaviour {
    bool flag = true;
    GameObject ColliderParent;
    bool UpdateFlag;
    float ColliderParentXBeforeCollision;
    // Use this for initialization
    void Start () {
		
	}

    void OnTriggerEnter(Collider coll)
    {
        if (flag && GameManager.instance.CurrentWindowName != "GUI" && coll.gameObject.tag=="Player")
        {
            
                Debug.Log("WaterBoatCollided");
            ColliderParent = coll.transform.parent.gameObject;
            // GetChild(2) needs the parent to have at least three children.
            transform.parent.GetChild(2).tag = "DontCollideWithPlayer";
            Debug.Log("Scale:" + coll.transform.localScale+coll.gameObject.name);
            flag = false;
            ColliderParentXBeforeCollision = ColliderParent.transform.localPosition.x;
            UpdateFlag = true;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        Debug.Log("TriggerExited");
        StartCoroutine(wait());
        UpdateFlag = false;
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2.1f);
        transform.parent.GetChild(2).tag = "Untagged";
        flag = true;
    }
   
}
