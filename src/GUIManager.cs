/*
 * One second after being enabled, turns on two random picks among the first three GUI objects,
 * waiting two more seconds when the photo frame is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour {

	public GameObject[] TopMidBottomGUI;
	public GameObject PhotoFrame;
	public GameObject LeaderBoard;

	private void OnEnable() {
		StartCoroutine (InitialWait ());
	}

	IEnumerator InitialWait() {
		yield return new WaitForSeconds (1f);

		if (PhotoFrame.activeSelf) {
			StartCoroutine (wait ());
		} else {
			RandomizeGUI ();
		}
	}

	IEnumerator wait() {

		yield return new WaitForSeconds (2f);
		RandomizeGUI ();

	}

	void RandomizeGUI() {
		// Range(0, 3) yields 0 to 2, and the two picks can match, so one or two objects end up
		// active.
		TopMidBottomGUI [Random.Range (0, 3)].SetActive (true);
		TopMidBottomGUI [Random.Range (0, 3)].SetActive (true);
	}
}
