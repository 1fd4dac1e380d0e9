/*
 * Moves a boat along its own x axis each frame and sends it back to InitialPos once its local z
 * reaches 0.4, so it loops across the water. When the player enters, the player's parent object
 * and the main camera become children of the boat, GameManager locks sideways movement and marks
 * water travel, the boat dips once through Jump, and Update pulls the player toward a fixed spot
 * on the boat. On exit, camera movement is switched back on and the boat's grandparent name is
 * kept in CurrentWaterBoatFather. It is cleared after half a second unless the player has boarded
 * again.
 */
using UnityEngine;
using System.Collections;

public class WaterBoat : MonoBehaviour {
	
    GameObject ColliderParent;
	bool StartMovingPlayerInMid;
	public Vector3 InitialPos;
	bool JumpFlag;
	Vector3 InitialJumpPos;
	Vector3 LastJumpPos;
	bool JumpDown;
	public bool flag = true;
	public float Speed = 11.5f;

    // Use this for initialization
    void Start () {
		// The loop restarts at z -0.32, keeping the starting x and y; InitialBoat restarts at
		// -40.32 instead.
		InitialPos = transform.localPosition;
		InitialPos.z = -.32f;
		if (name == "InitialBoat") {
			StartCoroutine (DestroyThis ());
			InitialPos.z = -40.32f;
        }
        // Boats under parents named Waters36 or Waters33 move at 15 instead of 11.5.
        if (transform.parent.transform.parent.name == "Waters36" ||transform.parent.transform.parent.name == "Waters33") {
			Speed = 15.0f;
		}
	}
	/// <summary>
	/// Before the boat is destroyed, the camera is detached and the player object is handed back to
	/// PlayerParent if it is still on this boat, so neither is destroyed with it.
	/// </summary>
	IEnumerator DestroyThis()
	{
		yield return new WaitForSeconds (15);
		Camera.main.transform.parent = null;
		if (ColliderParent && ColliderParent.transform.parent == this.transform) ColliderParent.transform.parent = GameManager.instance.PlayerParent.transform;
		Destroy (this.gameObject);
	}
	void OnTriggerEnter(Collider coll)
	{
		// flag blocks repeat boarding until wait resets it after the player exits; entries while
		// CurrentWindowName is "GUI" are ignored.
		if (flag && GameManager.instance.CurrentWindowName != "GUI" && coll.gameObject.tag == "Player") {
			GameManager.instance.FixedBoat = false;
			flag = false;
            SoundManager.instance.PlayWaterLogSound();
			GameManager.instance.StartMovingPlayerInBoat = true;


			ColliderParent = coll.transform.parent.gameObject;
			ColliderParent.transform.parent = this.gameObject.transform;
			Camera.main.transform.parent = this.transform;
			transform.parent.tag = "DontCollideWithPlayer";
			GameManager.instance.CurrentWindowName = "WaterBoat";
			Debug.Log ("Scale:" + coll.transform.localScale + coll.gameObject.name);
            StartMovingPlayerInMid = true;
            GameManager.instance.LeftStop = true;
			GameManager.instance.RightStop = true;
			InitialJumpPos = this.transform.localPosition;
			// The dip target is 0.16 below the boarding height.
			LastJumpPos = InitialJumpPos + (Vector3.up * -.16f);
			JumpFlag = true;
			Camera.main.GetComponent<CameraMovement> ().MoveCamera = false;
			GameManager.instance.iSTravellingWater = true;

		}
	}
	void Update () {
		this.transform.Translate (new Vector3 (Time.smoothDeltaTime * Speed, 0, 0));
		if (this.transform.localPosition.z >= 0.4f) {
			this.transform.localPosition = InitialPos;	
		}
		if (JumpFlag) {
			Jump ();
		}
		// Both pulls run at 5.5 × frame time, moving the player's x toward a fixed value and z
		// toward 0; the pull stops once z lies between -0.004 and 0.005.
		if (StartMovingPlayerInMid && GameManager.instance.StartMovingPlayerInBoat) {
			ColliderParent.transform.localPosition = Vector3.Lerp (ColliderParent.transform.localPosition, new Vector3 (0.08839496f,ColliderParent.transform.localPosition.y, ColliderParent.transform.localPosition.z), Time.smoothDeltaTime*5.5f);
			ColliderParent.transform.localPosition = Vector3.Lerp (ColliderParent.transform.localPosition, new Vector3 (ColliderParent.transform.localPosition.x,ColliderParent.transform.localPosition.y, 0f), Time.smoothDeltaTime*5.5f);
			if (ColliderParent.transform.localPosition.z >= -0.004f) {
                if (ColliderParent.transform.localPosition.z <= 0.005f)
                {
                    StartMovingPlayerInMid = false;
                } 
			}
		}
	}
	/// <summary>
	/// While y is at least -0.09 and the return hasn't begun, y eases toward LastJumpPos.y; below
	/// that, JumpDown is set and y eases back to InitialJumpPos.y; once y rises above -0.05 on the
	/// way back, both flags clear.
	/// </summary>
	void Jump()
	{
		if (this.transform.localPosition.y >= -0.09 && !JumpDown) {
			this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, new Vector3 (this.transform.localPosition.x,LastJumpPos.y, this.transform.localPosition.z), Time.smoothDeltaTime*5);	
		}
		else if(this.transform.localPosition.y <= -0.05)
		{		
			JumpDown = true;		
			this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, new Vector3 (this.transform.localPosition.x,InitialJumpPos.y, this.transform.localPosition.z), Time.smoothDeltaTime*5);
		}
		else
		{
			JumpFlag = false;
			JumpDown = false;
		}
	}
    void OnTriggerExit(Collider coll)
    {
		if (GameManager.instance.CurrentWindowName != "GUI") {
			Camera.main.GetComponent<CameraMovement>().MoveCamera = true;
			Camera.main.GetComponent<CameraMovement>().TargetX = Camera.main.transform.localPosition.x;
		}
        if (coll.gameObject.tag == "Player")
        {
            GameManager.instance.CurrentWaterBoatFather = this.transform.parent.transform.parent.name;
            StartCoroutine(wait());
            StartMovingPlayerInMid = false;
        }
	}
	/// <summary>
	/// Re-enables boarding; if flag is still true after 0.5 s, meaning no new boarding,
	/// CurrentWaterBoatFather is cleared, while the parent tag is reset in every case.
	/// </summary>
	IEnumerator wait()
	{
		flag = true;
		yield return new WaitForSeconds (0.50f);
		if (flag) {
			GameManager.instance.CurrentWaterBoatFather = string.Empty;
		}
		transform.parent.tag = "Untagged";
	}
}
