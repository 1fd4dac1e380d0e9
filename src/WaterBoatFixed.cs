/*
 * Boat that stays in place. Boarding parents the player's parent object to it, while the camera
 * keeps its parent and only stops following. GameManager is marked FixedBoat with sideways
 * movement locked, the boat dips once through Jump, and the player is pulled to a fixed local
 * spot. Exiting switches camera movement back on and briefly stores the boat's grandparent name in
 * CurrentWaterBoatFather.
 */
using UnityEngine;
using System.Collections;

public class WaterBoatFixed : MonoBehaviour {

	GameObject ColliderParent;
	bool StartMovingPlayerInMid;
	Vector3 InitialPos;
	bool JumpFlag;
	Vector3 InitialJumpPos;
	Vector3 LastJumpPos;
	bool JumpDown;
	public bool flag = true;

	// Use this for initialization
	void Start () {
		InitialPos = this.transform.localPosition;
		InitialPos.z = -1.287038f;
	}
	
	void OnTriggerEnter(Collider coll)
	{
		// flag blocks repeat boarding until wait resets it; entries while CurrentWindowName is
		// "GUI" are ignored.
		if (flag && GameManager.instance.CurrentWindowName != "GUI" && coll.gameObject.tag == "Player") {
			GameManager.instance.FixedBoat = true;
			flag = false;
            SoundManager.instance.PlayWaterLogSound();
			GameManager.instance.StartMovingPlayerInBoat = true;
			ColliderParent = coll.transform.parent.gameObject;
			ColliderParent.transform.parent = this.gameObject.transform;		
			transform.parent.tag = "DontCollideWithPlayer";
			GameManager.instance.CurrentWindowName = "WaterBoat";
			Debug.Log ("Scale:" + coll.transform.localScale + coll.gameObject.name);
			StartMovingPlayerInMid = true;
			GameManager.instance.LeftStop = true;
			GameManager.instance.RightStop = true;
			InitialJumpPos = this.transform.localPosition;
			// The dip starts from y 0.0055 wherever the boat sits, so its target is 0.0055 -
			// 0.0184 = -0.0129.
			InitialJumpPos.y = 0.0055f;
			LastJumpPos = InitialJumpPos + (Vector3.up * -.0184f);
			JumpFlag = true;
			Debug.Log ("InitialJumppos: " + InitialJumpPos);
			Camera.main.GetComponent<CameraMovement> ().MoveCamera = false;
		}
	}
	void Update () {
		if (JumpFlag) {
			Jump ();
		}
		// Unlike the moving boats, x and z are pulled together at 6 × frame time; the pull has no
		// end test here and stops only when OnTriggerExit clears StartMovingPlayerInMid.
		if (StartMovingPlayerInMid && GameManager.instance.StartMovingPlayerInBoat) {
			ColliderParent.transform.localPosition = Vector3.Lerp (ColliderParent.transform.localPosition, new Vector3 (0.003291496f,ColliderParent.transform.localPosition.y, -0.003900848f), Time.smoothDeltaTime*6);
		}
	}
	/// <summary>
	/// While y is at least -0.0055 and the return hasn't begun, y eases toward LastJumpPos.y; after
	/// that, JumpDown holds and y eases back toward InitialJumpPos.y while it stays at or below
	/// 0.0129; the branch that clears JumpFlag runs only when neither test holds.
	/// </summary>
	void Jump()
	{
		if (this.transform.localPosition.y >= -0.0055 && !JumpDown) {
			this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, new Vector3 (this.transform.localPosition.x,LastJumpPos.y, this.transform.localPosition.z), Time.smoothDeltaTime*7.5f);	
		}
		else if(this.transform.localPosition.y <= 0.0129)
		{		
			JumpDown = true;		
			this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, new Vector3 (this.transform.localPosition.x,InitialJumpPos.y, this.transform.localPosition.z), Time.smoothDeltaTime*7.5f);
		}
		else
		{
			Debug.Log ("JumpEnd");
			JumpFlag = false;
			JumpDown = false;
		}
	}
	void OnTriggerExit(Collider coll)
	{
		// Runs for any collider leaving, before the Player tag check.
		StartMovingPlayerInMid = false;
		if (GameManager.instance.CurrentWindowName != "GUI") {
			Camera.main.GetComponent<CameraMovement>().MoveCamera = true;
			Camera.main.GetComponent<CameraMovement>().TargetX = Camera.main.transform.localPosition.x;
		}
		if (coll.gameObject.tag == "Player") {
			GameManager.instance.CurrentWaterBoatFather = this.transform.parent.transform.parent.gameObject.name;
			StartCoroutine (wait ());
		}
	}
	/// <summary>
	/// CurrentWaterBoatFather is cleared after 0.5 s in every case; the flag check guards only the
	/// tag reset.
	/// </summary>
	IEnumerator wait()
	{
		flag = true;
		yield return new WaitForSeconds (0.50f);
		Debug.Log ("Exited");
		GameManager.instance.CurrentWaterBoatFather = string.Empty;
		if (flag) {
			transform.parent.tag = "Untagged";
		}
	}
}
