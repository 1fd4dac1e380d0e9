using UnityEngine;

public class FirstTouch : MonoBehaviour {

	public bool flag;	//Set by the first touch of a run

	void OnMouseDown() {
		if (!flag) {
			flag = true;
			MenuCanvasController.Instance.StartGame ();
			enabled = false;
		}
	}
}
