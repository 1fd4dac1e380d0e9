/*
 * Tags the parent DontCollideWithPlayer on the first trigger entry by any collider outside the GUI
 * window, and resets the tag to Untagged 2.5 seconds after each trigger exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterCube : MonoBehaviour {
    bool flag = true;
	// Use this for initialization
	void Start () {
		
	}

    void OnTriggerEnter(Collider coll)
    {
        Debug.Log("WaterCubeTriggered");
        if (flag && GameManager.instance.CurrentWindowName!="GUI")
        {
            Debug.Log("WaterCubeTriggeredPlus");
            transform.parent.tag = "DontCollideWithPlayer";
            flag = false;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        Debug.Log("TriggerExited");
           // Each exit starts its own timer.
           StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2.5f);
        transform.parent.tag = "Untagged";
    }
}
