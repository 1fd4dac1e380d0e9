/*
 * A play button for the character screen. Pressing shrinks its texture, and releasing restores it
 * and runs ButtonFunction after WaitingTime. With flag set, it switches the listed objects on and
 * off and moves the camera to x 214.6. Otherwise it checks stored coins against CoinNeeded and
 * reports unlock success or failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayButtonCharacterSelect : MonoBehaviour {

	public float WaitingTime;
	public GameObject[] ObjectsToEnable;
	public GameObject[] ObjectsToDisable;
	public int CoinNeeded;
	public GameObject TouchCharacterGUI;
	public GameObject PlayButtonTexture;

	public bool flag = true;

	void OnMouseDown() {
		PlayButtonTexture.transform.localScale *= 0.8f;
	}

	void OnMouseUp() {
		// Dividing by 0.8 undoes the press, so one down and one up leave the scale unchanged.
		PlayButtonTexture.transform.localScale *= (1f/0.8f);
		StartCoroutine (waitForSprite());
	}
	IEnumerator waitForSprite() {
		yield return new WaitForSeconds (WaitingTime);
		ButtonFunction ();
	}

	void ButtonFunction () {
		if (flag) {
			foreach (GameObject go in ObjectsToEnable) {
				go.SetActive (true);
				if (go.GetComponent<GUITexture> ()) {
					go.GetComponent<GUITexture> ().enabled = true;
				}
			}
			foreach (GameObject go in ObjectsToDisable) {
				go.SetActive (false);
				if (go.GetComponent<GUITexture> ()) {
					go.GetComponent<GUITexture> ().enabled = false;
				}
			}
			// Both orientations set the same camera x.
			if (Screen.height > Screen.width) {
				Camera.main.transform.localPosition = new Vector3 (214.6f, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
			} else {
				Camera.main.transform.localPosition = new Vector3 (214.6f, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
			}
		} else {
			// GetInt gives 0 when TotalCoins is not stored, so only a CoinNeeded of 0 or less
			// unlocks then. Success sets flag, so the next press starts play.
			if (PlayerPrefs.GetInt ("TotalCoins") >= CoinNeeded) {
				TouchCharacterGUI.GetComponent<TouchForCharacterSelectionScreen> ().CharacterUnlockedSuccess (true);
				flag = true;
			} else {
				inAppChecker ();	//If not enough money to buy
			}
		}
	}

	void inAppChecker() {
		TouchCharacterGUI.GetComponent<TouchForCharacterSelectionScreen> ().CharacterUnlockedFailed ();
	}
}
