/*
 * Fast boat (speed 25, negated for InitialBoatOppo) that makes one run and then destroys itself:
 * forward boats once local z reaches 0.95, the opposite one once it falls to -0.95. Boarding works
 * like the looping WaterBoat: the player's parent and the camera move onto the boat, sideways
 * movement is locked, and the boat dips once. It also disables the player's Animator, and the pull
 * toward the middle doesn't wait for StartMovingPlayerInBoat. Before destruction, the camera and
 * player are detached so they survive.
 */
using UnityEngine;
using System.Collections;

public class WaterBoatInitial : MonoBehaviour {
	
    GameObject ColliderParent;
	bool StartMovingPlayerInMid;
	public Vector3 InitialPos;
	bool JumpFlag;
	Vector3 InitialJumpPos;
	Vector3 LastJumpPos;
	bool JumpDown;
	public bool flag = true;
	float Speed = 25f;
	// Use this for initialization
	void Start () {
		InitialPos = this.transform.localPosition;
		InitialPos.z = -.95f;
		if (this.gameObject.name == "InitialBoatOppo") {
			Speed *= -1;
		}
	}
	
	void OnTriggerEnter(Collider coll)
	{
		// flag blocks repeat boarding until wait resets it; entries while CurrentWindowName is
		// "GUI" are ignored.
		if (flag && GameManager.instance.CurrentWindowName != "GUI" && coll.gameObject.tag == "Player") {
			GameManager.instance.FixedBoat = false;
			ColliderParent = coll.transform.parent.gameObject;
			coll.gameObject.GetComponent<Animator>().enabled = false;
			ColliderParent.transform.parent = this.gameObject.transform;
			Camera.main.transform.parent = this.transform;
			transform.parent.tag = "DontCollideWithPlayer";
			GameManager.instance.CurrentWindowName = "WaterBoat";
			Debug.Log ("Scale:" + coll.transform.localScale + coll.gameObject.name);
			flag = false;
			StartMovingPlayerInMid = true;
			GameManager.instance.LeftStop = true;
			GameManager.instance.RightStop = true;
			InitialJumpPos = this.transform.localPosition;
			// The dip target is 0.1 below the boarding height.
			LastJumpPos = InitialJumpPos + (Vector3.up * -.1f);
			JumpFlag = true;
			Camera.main.GetComponent<CameraMovement> ().MoveCamera = false;
			GameManager.instance.iSTravellingWater = true;
			
		}
	}
	void Update () {
		this.transform.Translate (new Vector3 (Time.smoothDeltaTime * Speed, 0, 0));
		// The camera and player are detached only if still parented to this boat, so objects
		// already moved elsewhere keep their parent.
		if (this.transform.localPosition.z <= -.95f && this.gameObject.name == "InitialBoatOppo") {
			if (Camera.main.transform.parent == this.transform) Camera.main.transform.parent = null;
			if (ColliderParent && ColliderParent.transform.parent == this.transform) ColliderParent.transform.parent = GameManager.instance.PlayerParent.transform;
			Destroy (this.gameObject);	
		}
		if (this.transform.localPosition.z >= .95f && this.gameObject.name != "InitialBoatOppo") {
			if (Camera.main.transform.parent == this.transform) Camera.main.transform.parent = null;
			if (ColliderParent && ColliderParent.transform.parent == this.transform) ColliderParent.transform.parent = GameManager.instance.PlayerParent.transform;
			Destroy (this.gameObject);	
		}
		if (JumpFlag) {
			Jump ();
		}
		// x is pulled at only 0.05 × frame time, z toward 0.2 at 2.5 × frame time; with a 0.02 s
		// frame, z closes 5% of its gap each frame. The pull ends once both x and z lie between
		// -0.4 and 0.5.
		if (StartMovingPlayerInMid) {
			ColliderParent.transform.localPosition = Vector3.Lerp (ColliderParent.transform.localPosition, new Vector3 (0.08839496f,ColliderParent.transform.localPosition.y, ColliderParent.transform.localPosition.z), Time.smoothDeltaTime*.05f);
			ColliderParent.transform.localPosition = Vector3.Lerp (ColliderParent.transform.localPosition, new Vector3 (ColliderParent.transform.localPosition.x,ColliderParent.transform.localPosition.y, .2f), Time.smoothDeltaTime*2.5f);
			if (ColliderParent.transform.localPosition.x >= -.4f) {
				if (ColliderParent.transform.localPosition.x <= .5f) {
				if (ColliderParent.transform.localPosition.z >= -.4f) {
					if (ColliderParent.transform.localPosition.z <= .5f) {
							StartMovingPlayerInMid = false;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Same two-phase dip as WaterBoat at 15 × frame time: the return starts below -0.09 and the
	/// jump ends once y rises above -0.01.
	/// </summary>
	void Jump()
	{
		if (this.transform.localPosition.y >= -0.09 && !JumpDown) {
			this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, new Vector3 (this.transform.localPosition.x,LastJumpPos.y, this.transform.localPosition.z), Time.smoothDeltaTime*15);	
		}
		else if(this.transform.localPosition.y <= -.01)
		{		
			JumpDown = true;		
			this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, new Vector3 (this.transform.localPosition.x,InitialJumpPos.y, this.transform.localPosition.z), Time.smoothDeltaTime*15);
		}
		else
		{
			JumpFlag = false;
			JumpDown = false;
		}
	}
	void OnTriggerExit(Collider coll)
	{
		if (coll.gameObject.tag == "Player") {
			StartCoroutine(wait());
			StartMovingPlayerInMid = false;
		}
		// Camera movement is switched back on for any collider leaving, even while the GUI window
		// is current.
		Camera.main.GetComponent<CameraMovement>().MoveCamera = true;
		Camera.main.GetComponent<CameraMovement>().TargetX = Camera.main.transform.localPosition.x;
	}
	/// <summary>
	/// Boarding stays blocked for 2.1 s after the player leaves; then the tag and flag reset
	/// together.
	/// </summary>
	IEnumerator wait()
	{
		yield return new WaitForSeconds (2.10f);
		transform.parent.tag = "Untagged";
		flag = true;
	}
}
