/*
 * Acts as a trigger: when the Player-tagged object enters, it reports the collision to GameManager
 * and sets Die on that object's animator.
 */
using UnityEngine;

public class PlayerMaxPosTracker : MonoBehaviour 
{
    #region Public Variables

    #endregion Public Variables

    #region Callback Methods
    // Use this for initialization
    void Start () {
	
	}

	

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            Debug.Log("MaxCollided");
            GameManager.instance.PlayerCollided(coll.gameObject);
            coll.gameObject.GetComponent<Animator>().SetBool("Die",true);
        }
        
    }


    #endregion Callback Methods
}
