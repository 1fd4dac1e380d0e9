using UnityEngine;

public class CameraMovement : MonoBehaviour {

	public GameObject GameManager;
	public GameObject Player;
	public GameObject TouchArea;

	public bool MoveCamera;	//Set by the first touch of a run
	public bool StopFrontMovement;
	public bool CameraMoveForTrainDie;	//Follow the player carried away by a vehicle
	public float CameraMoveForTrainDieSpeed;
	public bool CameraOverlapFlag;	//The player has been left behind the view
	public bool MoveSideWiseFlag;
	public float TargetX;

	[SerializeField] private float Speed = 1.5f;	//The slow forward drift
	[SerializeField] private float OverlapMargin = 12f;	//How far the player may fall behind the view
	private Vector3 StartOffset;	//Camera position less player position at the start of a run

	void Start () {
		StartOffset = transform.position - Player.transform.position;
	}

	void LateUpdate () {
		Vector3 pos = transform.position;
		Vector3 playerPos = Player.transform.position;
		if (MoveCamera && !StopFrontMovement) {
			pos.z += Speed * Time.deltaTime;
		}
		pos.z = Mathf.Max (pos.z, playerPos.z + StartOffset.z);
		if (CameraMoveForTrainDie) {
			pos.x = Mathf.MoveTowards (pos.x, playerPos.x + StartOffset.x, CameraMoveForTrainDieSpeed * Time.deltaTime);
		}
		transform.position = pos;

		if (MoveSideWiseFlag) {
			Vector3 localPos = transform.localPosition;
			localPos.x = Mathf.Lerp (localPos.x, TargetX, Time.deltaTime * 10f);
			if (Mathf.Abs (localPos.x - TargetX) < 0.01f) {
				localPos.x = TargetX;
				MoveSideWiseFlag = false;
			}
			transform.localPosition = localPos;
		}

		if (MoveCamera && !CameraOverlapFlag && pos.z - StartOffset.z - playerPos.z > OverlapMargin) {
			CameraOverlapFlag = true;
			StopFrontMovement = true;
			GameManager.GetComponent<global::GameManager> ().PlayerDieForCameraOverlap ();
		}
	}

	public void MoveSideWise(int direction) {
		if (!MoveSideWiseFlag) {
			TargetX = transform.localPosition.x;
		}
		TargetX += 5f * direction;
		MoveSideWiseFlag = true;
	}
}
