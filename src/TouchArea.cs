/*
 * Turns clicks or touches on this collider into player moves. OnMouseDown accepts a press only
 * when the GUI object is hidden, the window is not GUI, and at least 0.125 s have passed since the
 * last accepted press; it sets the animation speed from that gap. OnMouseDrag sums pointer
 * movement during an accepted press. OnMouseUp turns that sum into a direction, rotates the
 * player's parent to face it and calls GameManager.GamePlay.
 */
using UnityEngine;
using System.Collections;

public class TouchArea : MonoBehaviour
{
	#region Private Variables
	[SerializeField]
	private GameObject GUIsObject;
	
	private Vector3 mouseStore;
	private bool DragFlag;
	private string DirectionStore;
	private CameraMovement CamMov;
	private string LastDirection = string.Empty;
	private bool MouseForwardChecker = true;
	#endregion Private Variables

	#region Public Variables
	public GameObject Player;
	/// <summary>
	/// While true, the next processed release moves Forward and starts the camera; the flag is then
	/// cleared.
	/// </summary>
	public bool FirstTouch = true;
	/// <summary>
	/// Pointer movement in pixels summed over the current press; reset on each accepted press.
	/// </summary>
	private Vector3 TotalPosDiffInOneTouch = Vector3.zero;
	#endregion Public Variables

	#region private variable

	private float LastTouchtime;
	private bool isTouchCount = true;
	#endregion

	#region Callback Methods
	// Use this for initialization
	void Start()
	{
		CamMov = Camera.main.gameObject.GetComponent<CameraMovement>();
	}
	void OnMouseDown()
	{
		if (GUIsObject.activeSelf)
		{
			return;
		}
		// A rejected press sets isTouchCount false, so the matching drag and release do nothing;
		// LastTouchtime moves only on accepted presses.
		if (Time.timeSinceLevelLoad - LastTouchtime >= 0.125f && GameManager.instance.CurrentWindowName != "GUI")
		{
			Player.GetComponent<Animator>().SetBool("Moving", false);
			Player.GetComponent<Animator>().SetBool("MoveForward", false);
			GameManager.instance.isIdle = false;
			// Faster tapping plays faster: a gap of 0.4 s gives speed 1.05, a gap of 0.25 s gives
			// 1.25, and a gap of 0.15 s gives 1.65 with the shortest AnimSpeed.
			if (Time.timeSinceLevelLoad - LastTouchtime >= 0.3f)
			{
				Player.GetComponent<Animator>().speed = 1.05f;
				GameManager.instance.AnimSpeed = 0.15f;
			}
			else if (Time.timeSinceLevelLoad - LastTouchtime >= 0.225f)
			{
				Player.GetComponent<Animator>().speed = 1.25f;
				GameManager.instance.AnimSpeed = 0.12f;
			}
			else
			{
				Player.GetComponent<Animator>().speed = 1.65f;
				GameManager.instance.AnimSpeed = 0.075f;
			}

			SoundManager.instance.PlayTouchSound();
			isTouchCount = true;
			StartCoroutine(wait());
			LastTouchtime = Time.timeSinceLevelLoad;
			mouseStore = Input.mousePosition;
			MouseForwardChecker = true;
			TotalPosDiffInOneTouch = Vector3.zero;
		}
		else
		{
			isTouchCount = false;
		}
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(0.005f);
		GameManager.instance.GamePlayButtonDown();
	}

	void OnMouseUp()
	{

		if (isTouchCount && GameManager.instance.CurrentWindowName != "GUI")
		{
			DragFlag = false;
			float xDiff = Mathf.Abs(TotalPosDiffInOneTouch.x);

			float yDiff = Mathf.Abs(TotalPosDiffInOneTouch.y);
			{
				// Vertical wins unless horizontal travel exceeds it by more than 30 px. A drag of
				// (50, -10) gives -40 and turns Right, while (40, -20) gives -20 and stays
				// vertical; a plain tap of (0, 0) goes Forward.
				if (yDiff - xDiff >= -30)
				{

					// Only a downward drag of more than 115 px counts as Backward; smaller
					// downward drags still go Forward.
					if (TotalPosDiffInOneTouch.y >= -115f)
					{
						DirectionStore = "Forward";
					}
					else
					{
						DirectionStore = "Backward";
					}

				}
				else
				{
					if (TotalPosDiffInOneTouch.x > 0)
					{
						DirectionStore = "Right";
					}
					else if (TotalPosDiffInOneTouch.x < 0)
					{

						DirectionStore = "Left";
					}
				}
			}

			if (FirstTouch)
			{
				CamMov.MoveCamera = true;
				DirectionStore = "Forward";
				FirstTouch = false;
			}

			// On the WaterBoat window, sideways moves become Forward.
			if (GameManager.instance.CurrentWindowName == "WaterBoat")
			{
				if (DirectionStore == "Left" || DirectionStore == "Right")
				{
					DirectionStore = "Forward";
				}
			}

			GameManager.instance.MovingDirection = DirectionStore;

			if (GameManager.instance.CurrentWindowName != "GUI")
			{
				// Rotates the player's parent about Y: 0 for forward, 180 for backward, -90 for
				// left and 90 for right.
				switch (DirectionStore)
				{
					case "Forward":
						Player.transform.parent.transform.localEulerAngles = new Vector3(0, 0, 0);

						break;
					case "Backward":
						Player.transform.parent.transform.localEulerAngles = new Vector3(0, 180, 0);

						break;
					case "Left":
						Player.transform.parent.transform.localEulerAngles = new Vector3(0, -90, 0);

						break;
					case "Right":
						Player.transform.parent.transform.localEulerAngles = new Vector3(0, 90, 0);

						break;
				}
			}

			GameManager.instance.GamePlay();

		}

	}

	void OnMouseDrag()
	{
		if (isTouchCount)
		{
			TotalPosDiffInOneTouch += Input.mousePosition - mouseStore;
			mouseStore = Input.mousePosition;
		}
	}
	#endregion Callback Methods

	#region Public Methods

	#endregion Public Methods

	#region Private Methods

	#endregion Private Methods
}
