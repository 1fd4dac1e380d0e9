/*
 * Lets an extra collider on a child of the player kill it. Touching an object named Left or Right
 * sets Die on the parent's animator and reports to GameManager; 0.9 s later it plays the flirt
 * sound and shows the gas leak effect.
 */
using UnityEngine;
using System.Collections;

public class PlayerColliderExtra : MonoBehaviour
{

    #region Public Variable
    public GameObject GasLeak;
    #endregion Public Variable
    void OnCollisionEnter(Collision coll)
    {
        if((coll.gameObject.name == "Left" || coll.gameObject.name == "Right"))
        {
            transform.parent.GetComponent<Animator>().enabled = true;
            transform.parent.GetComponent<Animator>().SetBool("Die", true);
            GameManager.instance.PlayerCollided(coll.gameObject);
            StartCoroutine(GasLeakWait());
        }


    }
    IEnumerator GasLeakWait()
    {
        yield return new WaitForSeconds(0.5f);
        transform.parent.GetComponent<Animator>().SetBool("Die", true);
        yield return new WaitForSeconds(0.4f);
        SoundManager.instance.PlayFlirtSound();
        GasLeak.SetActive(true);
    }
}
