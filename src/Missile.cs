/*
 * A component whose Start is empty, so it adds no behaviour.
 */
using UnityEngine;

public class Missile : MonoBehaviour {

	void Start () {
		
	}
}
