/*
 * Handles the player's collisions. The first hit by anything not tagged DontCollideWithPlayer ends
 * the run: it stops the camera, disables the box collider, picks a death effect from the
 * collider's tag or the object's name, and reports to GameManager. Objects tagged
 * DontCollideWithPlayer instead set GameManager's stop flags by name on enter and clear them on
 * exit. After a side hit, LateUpdate carries the player along with the vehicle until Initialize
 * resets that motion and restores the parent position saved in Start.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    #region Private Variable
    /// <summary>
    /// Parent's local position captured in Start; Initialize moves the parent back here.
    /// </summary>
    private Vector3 pos;

    #endregion Private Variable
    #region Public Variables
    public GameObject WaterSplash;
    public GameObject Shadow;
    public GameObject SideCollisionEffect;
    /// <summary>
    /// Set on the first deadly collision; while true, OnCollisionEnter ignores every further
    /// contact, including the stop-flag branch.
    /// </summary>
    public bool flag;
    private string Dir;
	public GameObject GasLeak;
	public GameObject PlayerMother;

    #endregion Public Variables
	#region Private Variables
	/// <summary>
	/// Direction and speed taken from the vehicle on a side hit; LateUpdate uses them only while
	/// _Die is true.
	/// </summary>
	private Vector3 _Dir;
	private float _Speed;
	private bool _Die;

	#endregion Private Variables

	#region Callback Methods
    void Start()
    {
        pos = transform.parent.gameObject.transform.localPosition;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Moves the player each frame along the vehicle's forward axis. For example, a speed of 10
        // at 60 fps moves it about 0.17 units per frame, and a negative speed moves it backwards.
        if(_Die && Mathf.Abs(_Speed) > 0)
        {
			transform.position += _Dir * _Speed * Time.deltaTime;
        }
    }
    void OnCollisionEnter(Collision coll)
    {
        if (!flag)
        {
            if (coll.gameObject.tag != "DontCollideWithPlayer")
            {
                flag = true;
                Camera.main.GetComponent<CameraMovement>().MoveCamera = false;
                gameObject.GetComponent<BoxCollider>().enabled = false;

				if (coll.collider.gameObject.tag == "SideCollider")
                {
                    Debug.Log("SideCollision");
                    SoundManager.instance.PlayFlirtSound();
                    gameObject.GetComponent<Animator>().enabled = false;
                    transform.localScale = new Vector3(4, 2.5f, 0.1f);

                    Camera.main.GetComponent<CameraMovement>().CameraMoveForTrainDieSpeed = 20;
                    Camera.main.GetComponent<CameraMovement>().CameraMoveForTrainDie = true;

                    Shadow.SetActive(false);

					// Get direction and speed by vehicle
					CarController cc = coll.transform.parent.parent.gameObject.GetComponent<CarController> ();
					// The vehicle's CarController is looked up two levels above the hit collider;
					// if none is found, the player is flattened but not carried along.
					if (cc != null) 
					{
                        
						_Dir = coll.transform.forward;
						_Speed = cc.Speed;
						_Die = true;
                        
					}
					
                }
                else if ( coll.collider.gameObject.tag == "MidCollider" || coll.gameObject.name == "Train")
                {
                    
                    SoundManager.instance.PlayFlirtSound();
                    Debug.Log("MidCollision");

                    gameObject.GetComponent<Animator>().enabled = true;
                    gameObject.GetComponent<Animator>().SetBool("Die", true);
                    Shadow.SetActive(false);

                    StartCoroutine(GasLeakWait());
                }

                // Reported for every deadly collision, whichever branch above ran, so GameManager
                // hears of side, middle, water and other hits alike.
                GameManager.instance.PlayerCollided(coll.gameObject);

                // Water deaths are handled after the report; detaching the camera keeps it from
                // following the hidden player object.
                if (coll.gameObject.name == "Water" || coll.gameObject.name == "CFX_Ripple")
                {
                    Camera.main.transform.parent = null;
                    GameManager.instance.PlayerDieForBoatOverlap();
                    GameManager.instance.iSTravellingWater = false;
                    SoundManager.instance.PlayWaterSplashSound();
                    WaterSplash.SetActive(true);
                    PlayerMother.SetActive(false);
                    Shadow.SetActive(false);
                }

            }
            else
            {
                // Each name sets one GameManager stop flag, which OnCollisionExit clears with the
                // same mapping; note that TreeLeft sets RightStop and TreeRight sets LeftStop.
                switch (coll.gameObject.name)
                {
                    case "TreeFront":
                        GameManager.instance.ForwardStop = true;
                        break;

                    case "TreeBack":
                        GameManager.instance.BackwardStop = true;
                        break;

                    case "TreeLeft":
                        GameManager.instance.RightStop = true;
                        // On the WaterBoat window, a side tree whose parent is
                        // ObjectsToMoveStraightOnlyWidPlayer ends the run as a boat overlap and
                        // hides the player.
                        if (coll.transform.parent.name == "ObjectsToMoveStraightOnlyWidPlayer" && GameManager.instance.CurrentWindowName == "WaterBoat")
                        {
                            Debug.LogError("Error");
                            Camera.main.transform.parent = null;
                            GameManager.instance.PlayerDieForBoatOverlap();
                            gameObject.SetActive(false);
                        }
                        break;

                    case "TreeRight":
                        GameManager.instance.LeftStop = true;
                        if (coll.transform.parent.name == "ObjectsToMoveStraightOnlyWidPlayer" && GameManager.instance.CurrentWindowName == "WaterBoat")
                        {

                            Camera.main.transform.parent = null;
                            GameManager.instance.PlayerDieForBoatOverlap();
                            gameObject.SetActive(false);
                        }
                        break;

                    case "Train Traffic Lights":
                        GameManager.instance.ForwardStop = true;
                        break;


                    default:
                        break;

                }
            }

        }
    }

    /// <summary>
    /// Waits 0.5 s and sets Die again, then after another 0.4 s (0.9 s from the hit) plays the
    /// squeeze sound and shows the gas leak effect.
    /// </summary>
    IEnumerator GasLeakWait()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<Animator>().SetBool("Die", true);
       
        yield return new WaitForSeconds(0.4f);
        SoundManager.instance.PlaySqueezeSound();
        GasLeak.SetActive(true);
    }

    /// <summary>
    /// Not gated by flag, so stop flags set on enter are still cleared after the player has died.
    /// </summary>
    void OnCollisionExit(Collision coll)
    {
        switch (coll.gameObject.name)
        {
            case "TreeFront":
                GameManager.instance.ForwardStop = false;
                break;

            case "TreeBack":
                GameManager.instance.BackwardStop = false;
                break;

            case "TreeLeft":
                GameManager.instance.RightStop = false;
                break;

            case "TreeRight":
                GameManager.instance.LeftStop = false;
                break;

            case "Train Traffic Lights":
                GameManager.instance.ForwardStop = false;
                break;

            default:
                break;

        }

    }

    void OnCollisionStay(Collision coll)
    {

    }
	#endregion Callback Methods
	#region Public Methods
	/// <summary>
	/// Prepares a new run: stops the LateUpdate drift, returns the parent to the position saved in
	/// Start and clears the Die animation bool.
	/// </summary>
	public void Initialize()
	{
		_Die = false;
		_Speed = 0;
        transform.parent.gameObject.transform.localPosition = pos;
		GetComponent<Animator>().SetBool("Die", false);
	}
	#endregion Public Methods
	#region Coroutine

	#endregion Coroutine

	#region Method

	#endregion Method
	#region Private Methods
	#endregion Private Methods
	IEnumerator SideCollisionEffectStop()
    {
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
    }
}
