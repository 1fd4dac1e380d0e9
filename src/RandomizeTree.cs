/*
 * On start, switches on a random number of the first children. With 4 children, Total ranges from
 * -1 to 2, so 0 to 3 children are turned on.
 */
using UnityEngine;

public class RandomizeTree : MonoBehaviour 
{

    #region Public Variable
    public GameObject[] Trees;
    #endregion Public Variable



    // Use this for initialization
    void Start () 
    {
        int Total = Random.Range(0, transform.childCount)-1;
        for ( int i = 0; i <= Total; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
	}
}
