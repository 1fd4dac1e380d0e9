/*
 * Runs the player's grid hops, the score, leaving the water boat, the eagle death sequence and the
 * full reset after death. Touch input calls GamePlayButtonDown and then GamePlay. The wait
 * coroutine picks a target from MovingDirection and the stop flags, and Update eases PlayerParent
 * toward that target every frame. CurrentWindowName gates the flow: "GUI" freezes movement, and
 * "WaterBoat" makes GamePlay lift the player back out of the boat. At start it asks
 * MainEnvironment to rebuild the level, and that call comes back into OnRestart here to reset the
 * player, camera, score and helpers.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Assigned in both Awake and Start; other scripts reach this component through it.
	/// </summary>
	public static GameManager instance;
	public GameObject Player;	//The Player at starting
	public GameObject PlayerParent;	//Parent of the Player
	public bool isIdle = true;		//To be used as player is in AIR or IDLE
	public Vector3 newPos;	//new position to be found out to show the diff between the movements
	private bool SmoothMove;	//To get the smooth movement and restrict after movement too
	private float InitialPlayerZPos;
	public GameObject GUIWindow;
	/// <summary>
	/// Grows by one each eagle frame to speed the eagle up; OnRestart puts it back to 1.
	/// </summary>
	private int FrameCount = 1;
	public string CurrentWindowName;	//To get info for which window we are enabling 

	private float PlayerLastZ, PlayerLastX;	//To save the previous player coordinates
	private Animator PlayerAnimator;	//the animator on player by which we can enable disable the animator from this code

	public float BoatEntryTime, BoatExitTime;
	public AnimationClip DuckMove;
	public Camera GUICamera;

	//ReSetting
	Vector3 PlayerExactParentTransform;
	public GameObject TouchGUI;

	public string MovingDirection;
	public bool ChangedDirectionInLastFrame;
	private Vector3 defaultCameraPos;

	public GUIText CurrentScore;	//The current game score
	public GameObject Eagle;
	private bool EagleFlag = false;
	public GameObject Shadow;	//The shadow of the eagle
	public CameraMovement CamMov;

	public bool ForwardStop, BackwardStop, LeftStop, RightStop;

	public GameObject ObjectsToMoveStraightOnlyWidPlayer;

	//BOAT
	private float PlayerFixHeight;
	public GameObject PlayerComponent;
	public float PlayerComponentZ;
	public bool StartMovingPlayerInBoat;

	public GameObject GroundExplosion;
	public GameObject Env;
	public Vector3 PositionToInstantiate, RotationToInstantiate, Scale;
	public GameObject PlayerMother;
	public GameObject GreyScreen;
	public GameObject GasLeak;
	public GameObject CrossyBelrenix;

	public float AnimSpeed;

	public GameObject Rocket, WaterSplash;
	public string CurrentWaterBoatFather;

	private Vector3 MissileSpeed;
	private int TimesPlayed;

	public Vector3 RocketInitial;
	public bool iSTravellingWater;

	private Vector3 SplashInitial;
	private Vector3 PlayerScale;
	public bool FixedBoat;

	void Awake() {
		// Captured in Awake, before any movement, so OnRestart can return the camera to its
		// opening spot.
		defaultCameraPos = Camera.main.transform.position;
		instance = this;
	}

	private void OnEnable() {
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	private void OnDisable() {
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) {

		StartCoroutine (OnLevelWasLoadedMy ());
	}

	void Start () {
		PlayerScale = Player.transform.localScale;
		RocketInitial = Rocket.transform.localPosition;
		SplashInitial = new Vector3 (11.53571f, -0.804008f, -0.04f);
		// Per-axis share of the gap from the eagle, with x shifted by 6, to the explosion point,
		// split into 52.8 steps on x and z and 96.8 on y.
		MissileSpeed = new Vector3((GroundExplosion.transform.position.x-(Eagle.transform.position.x+6f))/52.8f,(GroundExplosion.transform.position.y-Eagle.transform.position.y)/96.8f,(GroundExplosion.transform.position.z-Eagle.transform.position.z)/52.8f);
		CamMov = Camera.main.GetComponent<CameraMovement> ();
		PlayerAnimator = Player.GetComponent<Animator> ();
		instance = this;
		CurrentWindowName = "GamePlay";
		// Snapshots of the starting parent layout: PlayerFixHeight restores the height on leaving
		// the boat, and PlayerComponentZ is reapplied by AdjustZ after every hop.
		PlayerExactParentTransform = Player.transform.parent.gameObject.transform.localPosition; 
		PlayerFixHeight = Player.transform.parent.transform.localPosition.y;
		PlayerComponentZ = Player.transform.parent.localPosition.z;
		StartCoroutine (WaitAndRestart ());
	}

	IEnumerator WaitAndRestart() {
		
		yield return new WaitForSeconds (0.03f);
		// MainEnvironment.instance is assigned in MainEnvironment.Start, so the short delay lets
		// that Start run first; the call then clears and respawns the level and calls OnRestart
		// here.
		MainEnvironment.instance.OnRestart();
	}

	IEnumerator OnLevelWasLoadedMy() {
		// Looked up by type after every scene load, then placed with the serialized position,
		// rotation and scale.
		Env = FindObjectOfType<MainEnvironment> ().gameObject;
		Env.transform.position = PositionToInstantiate;
		Env.transform.rotation = Quaternion.Euler (RotationToInstantiate);
		Env.transform.localScale = Scale;
		yield return new WaitForSeconds (1f);
		// The grey screen stays up for a second after loading, then is hidden and its animator
		// stopped.
		GreyScreen.gameObject.SetActive (false);
		GreyScreen.GetComponent<Animator> ().enabled = false;

	}
	public void GamePlayButtonDown() {
		// Marks the player as busy, so a wait coroutine still running from the last hop leaves the
		// move animations on.
		isIdle = false;
		PlayerAnimator.SetBool ("MoveForward", false);
		PlayerAnimator.SetBool ("Moving", true);
	}
	public void GamePlay() {
		if (CurrentWindowName == "GamePlay") {
			// On normal ground the hop only records where it started.
			PlayerLastZ = PlayerParent.transform.localPosition.z;
			PlayerLastX = PlayerParent.transform.localPosition.x;
		} else if (CurrentWindowName == "WaterBoat") {
			StartMovingPlayerInBoat = false;
			// Leaving the boat: the player's parent is hung back under PlayerParent and shifted
			// vertically by the gap to PlayerFixHeight, so it stands at its stored height again.
			Player.transform.parent.transform.parent = PlayerParent.transform;
			Player.transform.parent.transform.Translate (0f, PlayerFixHeight - Player.transform.parent.transform.localPosition.y, 0f);
			// The camera is detached so it no longer rides with the boat.
			Camera.main.transform.parent = null;
			CurrentWindowName = "GamePlay";
			PlayerAnimator.enabled = true;
				
			LeftStop = false;
			RightStop = false;

			// Sideways input is turned into Forward, so the first hop off the boat goes ahead.
			if (MovingDirection == "Left" || MovingDirection == "Right") {
				MovingDirection = "Forward";
			}
		}
		AdjustZ ();
		PlayerAnimator.SetBool ("GetReady", false);
		PlayerAnimator.SetBool ("MoveForward", true);
		// The tiny delay defers the real move to the wait coroutine, so the animator flags set
		// above take effect first.
		StartCoroutine (wait (0.0005f));
	}

	private void AdjustZ() {
		// Snaps z onto the grid 74.6 + 6n. For z = 83.6, the rest is 3, so 3 is added to reach
		// 86.6; for z = 81.6, the rest is 1, so 1 is taken off to give 80.6. Below 74.6 the C#
		// remainder is negative, so subtracting it moves z up.
		float restZ = (PlayerParent.transform.localPosition.z - 74.6f) % 6f;
		if (restZ >= 3) {
			PlayerParent.transform.localPosition += new Vector3 (0f, 0f, 6f - restZ);
		} else {
			PlayerParent.transform.localPosition -= new Vector3 (0f, 0f, restZ);
		}
		PlayerComponent.transform.localPosition =  new Vector3 (PlayerComponent.transform.localPosition.x, PlayerComponent.transform.localPosition.y, PlayerComponentZ);
	}

	IEnumerator wait(float timer) {

		yield return new WaitForSeconds (timer);
		// Set back to true before moving; a new press during AnimSpeed sets it false again, and
		// the animation then keeps running.
		isIdle = true;
		// After death or in menus the window is "GUI", and no step is taken.
		if (CurrentWindowName != "GUI") {
			if (MovingDirection == "Left" && !LeftStop) {
				// A sideways hop is 5 units on x, and the camera is told to follow one lane over.
				newPos = new Vector3 (PlayerParent.transform.localPosition.x - 5, PlayerParent.transform.localPosition.y, PlayerParent.transform.localPosition.z);
				CamMov.MoveSideWise (-1);
				SmoothMove = true;
			} else if (MovingDirection == "Right" && !RightStop) {
				newPos = new Vector3 (PlayerParent.transform.localPosition.x + 5, PlayerParent.transform.localPosition.y, PlayerParent.transform.localPosition.z);
				CamMov.MoveSideWise (1);
				SmoothMove = true;
			} else if (MovingDirection == "Forward" && !ForwardStop) {

				Camera.main.GetComponent<CameraMovement> ().StopFrontMovement = false;
				
				// A forward hop is 6 units on z, adds a point and carries the straight-moving
				// helper object 6 units along.
				newPos = new Vector3 (PlayerParent.transform.localPosition.x, PlayerParent.transform.localPosition.y, PlayerParent.transform.localPosition.z + 6);
				ScoreManager.instance.ScoreCountPlus ();	//scoreplus is used as score is to be updated everytime the player goes forward
				SmoothMove = true;
				ObjectsToMoveStraightOnlyWidPlayer.transform.Translate (new Vector3 (0f, 0f, 6f));
			} else if (MovingDirection == "Backward" && !BackwardStop) {

				Camera.main.GetComponent<CameraMovement> ().StopFrontMovement = false;
				
				newPos = new Vector3 (PlayerParent.transform.localPosition.x , PlayerParent.transform.localPosition.y, PlayerParent.transform.localPosition.z - 6f);
				// Backing up takes a point off only from 2 or more, so a score of 1 stays 1 and 0
				// stays 0.
				if (ScoreManager.instance.ScoreCount >= 2) {
					ScoreManager.instance.ScoreCount -= 1;
				}
				SmoothMove = true;
			} 

			// The label is refreshed even when a stop flag blocked the move.
			CurrentScore.text = ScoreManager.instance.ScoreCount.ToString ();	//to update score

			InitialPlayerZPos = PlayerParent.transform.localPosition.z;
			yield return new WaitForSeconds (AnimSpeed);
			// If no new press came in during AnimSpeed, both move flags are cleared so the player
			// drops back to idle.
			if (isIdle) {
				PlayerAnimator.SetBool ("Moving", false);
				PlayerAnimator.SetBool ("MoveForward", false);
			}
		}
	}

	//*After death
	public void OnRestart() {

		//RESTARTED TIMES (FOR DYING)
		if (PlayerPrefs.HasKey ("TimesPlayed")) {
			// Restarts are counted in PlayerPrefs in a cycle: 1, 2, 3, then the fourth wraps to 0,
			// and the cycle repeats.
			TimesPlayed = PlayerPrefs.GetInt ("TimesPlayed");
		}
		TimesPlayed += 1;
		if (TimesPlayed == 4) {

			TimesPlayed = 0;
		}
		PlayerPrefs.SetInt ("TimesPlayed", TimesPlayed);




		//REST OTHER STUFFS
		ScoreManager.instance.flag = false;
		Camera.main.transform.localPosition = defaultCameraPos;
		Player.GetComponent<Animator> ().enabled = true;
		Player.GetComponent<Animator> ().SetBool ("Alive", true);
		Player.GetComponent<Animator> ().SetBool ("Die", false);
		Player.GetComponent<Animator>().SetBool ("DieSide", false);
		Player.GetComponent<BoxCollider> ().enabled = true;
		// Rebuilds the chain PlayerParent > PlayerComponent > Player, which the boat and death
		// code may have rearranged, before the fixed start coordinates are written.
		Player.transform.parent = PlayerComponent.transform;
		PlayerComponent.transform.parent = PlayerParent.transform;
		PlayerParent.transform.localPosition = new Vector3 (182.5634f, -256.2253f, 80.89f);
		Player.transform.parent.transform.localPosition = new Vector3 (-0.1310329f, 3.868204f, -23.72272f);
		Player.transform.localPosition = new Vector3 (-0.1428415f, -6.65f, -0.9902474f);
		PlayerMother.transform.GetChild(0).transform.localPosition = new Vector3 (0f, -1.4f, 0f);
		// newPos is set to the start point so the Update easing does not pull the player back
		// toward an old target.
		newPos = PlayerParent.transform.localPosition;
		CurrentWindowName = "GamePlay";
		Player.GetComponent<Player>().flag = false;

		PlayerMother.gameObject.SetActive (true);
		Camera.main.GetComponent<CameraMovement> ().CameraMoveForTrainDie = false;
		Camera.main.GetComponent<CameraMovement> ().CameraOverlapFlag = false;
		Camera.main.GetComponent<CameraMovement> ().MoveSideWiseFlag = false;
		Camera.main.GetComponent<CameraMovement> ().MoveCamera = false;
		GroundExplosion.SetActive (false);
		EagleFlag = false;
		// The helper that Forward moves 6 units per hop is found by name and put back at its
		// start.
		GameObject.Find ("ObjectsToMoveStraightOnlyWidPlayer").transform.localPosition = new Vector3 (182.5634f, -256.2253f, 187.4809f);


		GasLeak.SetActive (false);
		// The touch layer goes back to waiting for the first touch.
		TouchGUI.GetComponent<FirstTouch>().enabled = true;
		TouchGUI.GetComponent<FirstTouch> ().flag = false;	//to getting movement input
		TouchGUI.GetComponent<TouchArea> ().FirstTouch = true;
		ScoreManager.instance.ScoreCount = 0;
		ScoreManager.instance.ShowScore ();
		CurrentScore.text = "0";
		ScoreManager.instance.ResetMax ();

		ForwardStop = false;
		BackwardStop = false;
		LeftStop = false;
		RightStop = false;
		// The grey screen covers the reset; RestartLateJob hides it again 1.5 seconds later.
		GreyScreen.SetActive (true);
		GreyScreen.GetComponent<Animator> ().enabled = true;

		Rocket.transform.localPosition = RocketInitial;
		Rocket.SetActive (true);
		WaterSplash.SetActive (false);
		FixedBoat = false;
		Player.transform.localScale = PlayerScale;
		FrameCount = 1;
		// Runs the delayed steps while the code below reactivates the player and starts play right
		// away.
		StartCoroutine (RestartLateJob ());
		Player.SetActive (true);
		StartPlay ();
	}


	IEnumerator RestartLateJob() {
		// Timeline after restart: at 0.5 s the mother's first child is reset again, at 1 s camera
		// movement is stopped, and at 1.5 s the grey screen goes away and the player is set back
		// in place.
		yield return new WaitForSeconds (0.5f);

		PlayerMother.transform.GetChild(0).transform.localPosition = new Vector3 (0f, -1.4f, 0f);

		yield return new WaitForSeconds (0.5f);
		Camera.main.GetComponent<CameraMovement> ().MoveCamera = false;
		yield return new WaitForSeconds (0.5f);
		GreyScreen.gameObject.SetActive (false);
		
		GreyScreen.GetComponent<Animator> ().enabled = false;
		Player.GetComponent<Animator> ().SetBool ("Alive", false);
		Player.transform.localPosition =  new Vector3 (-0.1428415f, -6.65f, -0.9902474f);



	}

	void Update () {

		if(Input.GetKey(KeyCode.Escape)) {		//Back button revoked so that the app is not unneccessarily exited without a proper exit window
		}

		if (SmoothMove && CurrentWindowName != "GUI") {
			// Lerp by deltaTime * 10 covers a share of the remaining gap each frame, so the player
			// eases in fast and only gets ever closer to newPos; in the "GUI" state it freezes.
			PlayerParent.transform.localPosition = Vector3.Lerp(PlayerParent.transform.localPosition,newPos,Time.deltaTime * 10f);
		}

		if (EagleFlag) {
			EagleInAction ();
		}

	}


	public void StartPlay() {
		Player.GetComponent<Player>().Initialize();
	}
		
	public void PlayerCollided(GameObject CollidedWith) { 
		// Switching to "GUI" stops hops and easing; the menu comes up 1.5 seconds later.
		CurrentWindowName = "GUI";	
		TouchGUI.SetActive (false);
		StartCoroutine (WaitForPlayerDie(1.5f));
	}

	public void PlayerDieForCameraOverlap() {
		Debug.Log("So its here");
		Transform RePar = GroundExplosion.transform.parent;
		// Parenting to the player, zeroing the local position and parenting back puts the
		// explosion at the player's world position while keeping its old parent.
		GroundExplosion.transform.parent = Player.transform;
		GroundExplosion.transform.localPosition = Vector3.zero;
		GroundExplosion.transform.parent = RePar;
		Debug.Log ("Explo: " + GroundExplosion.transform.position);
		Eagle.SetActive (true);
		SoundManager.instance.PlayMissileSound ();
		// From here Update drives EagleInAction each frame until the eagle reaches the player.
		EagleFlag = true;
	}

	public void PlayerDieForBoatOverlap() {
		CurrentWindowName = "GUI";
		SoundManager.instance.PlayFlirtSound ();
		TouchGUI.SetActive (false);
	}

	void EagleInAction () {
		FrameCount++;
		// The lerp share grows with FrameCount, so the eagle speeds up: at about 0.0167 s per
		// frame and FrameCount 100, it covers 0.25 of the gap that frame.
		Eagle.transform.position = Vector3.Lerp(Eagle.transform.position,Player.transform.position,Time.smoothDeltaTime * 0.15f * FrameCount);	//Found by hit and trial
		// Both checks compare signed gaps, so the hit also counts once the eagle is below or
		// behind the player.
		if (Eagle.transform.position.z - Player.transform.position.z <= 2f) {
			if (Eagle.transform.position.y - Player.transform.position.y <= 2f) {
				EagleFlag = false;
				Player.SetActive (false);
				Shadow.SetActive (false);
				Eagle.SetActive (false);
				GroundExplosion.SetActive (true);
				CurrentWindowName = "GUI";
				TouchGUI.SetActive (false);
				// Hides the player, eagle and shadow, sets off the explosion, and shows the menu
				// 1.2 seconds later.
				StartCoroutine (WaitForPlayerDie (1.2f));
			}
		}
	}

	public void MissileComplete() {
		

	}

	IEnumerator WaitForPlayerDie(float timer) {
		// The player is put back at once; after the delay the menu window, its controller and the
		// GUI camera are brought up.
		Player.transform.localPosition =  new Vector3 (-0.1428415f, -6.65f, -0.9902474f);
		yield return new WaitForSeconds (timer);
		Eagle.SetActive (false);
		GUIWindow.SetActive (true);
		MenuCanvasController.Instance.Start ();
		GUICamera.gameObject.SetActive (true);
	}
}
