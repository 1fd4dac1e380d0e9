/*
 * Scales the attached GUIText font by screen width over 689 on wake and on every Resize call, so a
 * 1378-pixel-wide screen doubles it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUITextReSizing : MonoBehaviour {

	void Awake () {

		int FSize = GetComponent<GUIText> ().fontSize;
		GetComponent<GUIText> ().fontSize = (int)(FSize * (Screen.width / 689f));
		
	}

	public void Resize() {
		int FSize = GetComponent<GUIText> ().fontSize;
		GetComponent<GUIText> ().fontSize = (int)(FSize * (Screen.width / 689f));
	}
}
