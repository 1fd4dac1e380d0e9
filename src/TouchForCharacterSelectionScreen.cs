/*
 * Drives a carousel of characters on a selection screen. A horizontal mouse drag adds up pixel
 * distance in OnMouseDrag, and once it passes 60 pixels LeftSwipe or RightSwipe moves the index
 * count by one, shifts every character sideways, lifts and animates the newly centred one and
 * restores the previous one. Each swipe runs CheckLock, which reads PlayerPrefs to decide whether
 * the current character is open, toggles the lock, play-button texture and price labels, and
 * passes the lock state and coin cost to PlayButtonCharacterSelect. CharacterUnlockedSuccess and
 * CharacterUnlockedFailed are public entry points reached through the static instance. Update
 * grows the current character toward BigSize and shifts GUIText font sizes by 12 when the screen
 * orientation flips.
 */
using UnityEngine;
using System.Collections;

public class TouchForCharacterSelectionScreen : MonoBehaviour {

	Vector3 mouseStore;
	bool DragFlag;
	string DirectionStore;
	string LastDirection = string.Empty;
	bool MouseForwardChecker = true;
	bool FirstTouch = true;
	CameraMovement CamMov;
	float LastTouchtime;
	/// <summary>
	/// Ordered carousel: index 0 is shown first, and count indexes into it.
	/// </summary>
	public GameObject[] AllCharacters;
	/// <summary>
	/// Index of the centred character; the swipes clamp it back into 0..Length-1 after stepping
	/// past either end.
	/// </summary>
	public int count;
	public Vector3 BigSize;
	public Vector3 NormalSize;
	public GUIText Name;
	public GameObject Lock;
	/// <summary>
	/// lastpos is the mouse x from the previous drag frame; PosStore sums horizontal movement in
	/// pixels since the last swipe or release.
	/// </summary>
	private float lastpos;
	private float PosStore;
	public GameObject PlayButton;
	Vector3 TotalPosDiffInOneTouch = Vector3.zero;
	bool isTouchCount = true;
	public GUIText UnlockText;
	public GUIText UnlockText1;
	public GUIText NotEnoughCoin;
	public GUITexture PlayButtonTex;
	public Texture PlayButtonTextureOn;
	public Texture PlayButtonTextureOff;
	private bool firstDragFrame = true;
	public GUIText[] FontsToResize;
	public float fontSize;
	/// <summary>
	/// Set in Start, these record whether the font shift for the starting orientation is still
	/// pending; Update flips them so each orientation change applies the 12-point shift only once.
	/// </summary>
	public bool LandScapeResizeFlag;
	public bool PortraitResizeFlag;
	public GameObject TopScore;
	public GameObject SwipeSound;
	bool isPortrait;
    /// <summary>
    /// Assigned in Start so other scripts can reach the unlock callbacks.
    /// </summary>
    public static TouchForCharacterSelectionScreen instance;

	/// <summary>
	/// Character 0 gets the same (0,-0.04,0.05) lift that swipes give the centred character and
	/// remove from the one leaving. A screen wider than tall selects the isPortrait branch in
	/// Update.
	/// </summary>
	IEnumerator Start () {
		instance = this;
		foreach(GUIText f in FontsToResize)
		{
			f.gameObject.SetActive(false);
		}
		Name.gameObject.SetActive(true);
        SelectionProcess ();
		if (Screen.width > Screen.height) {
			PortraitResizeFlag = true;
			isPortrait = true;
		} else {
			LandScapeResizeFlag = true;
			isPortrait = false;
		}
		CamMov = Camera.main.gameObject.GetComponent<CameraMovement> ();
		AllCharacters [0].transform.localScale = BigSize;
		AllCharacters [0].transform.localPosition += new Vector3 (0f, -0.04f, 0.05f);
		yield return new WaitForSeconds (0.3f);
	}
	void OnEnable()
	{
		TopScore.SetActive (false);
	}

	void OnMouseDown()
	{
		// A press within 0.2 s of the last accepted one sets isTouchCount false and keeps the old
		// start position and time.
		if (Time.timeSinceLevelLoad - LastTouchtime >= 0.2f) {
			isTouchCount = true;
			LastTouchtime = Time.timeSinceLevelLoad;
			mouseStore = Input.mousePosition;
			MouseForwardChecker = true;
			TotalPosDiffInOneTouch = Vector3.zero;
		} else {
			isTouchCount = false;
		}
	}

	void OnMouseUp()
	{
		// Resets drag state so the next drag's first frame reseeds lastpos instead of measuring
		// from an old position.
		firstDragFrame = true;
		PosStore = 0;
		lastpos = 0;
	}
	/// <summary>
	/// Example: with 5 characters and count 4, count becomes 5, fails the bound check and is set
	/// back to 4, so nothing moves, but the swipe sound still plays.
	/// </summary>
	void LeftSwipe()
	{
		firstDragFrame = true;
		PosStore = 0;
		lastpos = 0;
		count ++;
        Instantiate (SwipeSound,Vector3.zero,Quaternion.identity);
		if (this.count <= AllCharacters.Length-1) {
			// Runs after count changes so the lock UI and name describe the new character.
			CheckLock ();
            SelectionProcess ();
			foreach (GameObject character in AllCharacters) {
				character.transform.localPosition += new Vector3 (0.05f, 0f, 0f);
			}
			AllCharacters [count].transform.localPosition += new Vector3 (0f, -0.04f, 0.05f);
			AllCharacters [count].GetComponent<Animator> ().enabled = true;
			AllCharacters [count-1].transform.localScale = NormalSize;
			AllCharacters [count-1].transform.localPosition -= new Vector3 (0f, -0.04f, 0.05f);
			AllCharacters [count-1].GetComponent<Animator> ().enabled = false;
		}
		else
		{
			count = AllCharacters.Length - 1;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A factor of 17.5 × frame time makes the scale close in on BigSize quickly; the leaving
		// character was set to NormalSize directly in the swipe.
		AllCharacters [count].transform.localScale = Vector3.Lerp (AllCharacters [count].transform.localScale, BigSize, Time.smoothDeltaTime * 17.5f);

		// A screen that starts wide shrinks fonts by 12 when it turns tall and restores them when
		// wide again; one that starts tall grows them by 12 when wide, so sizes always return to
		// their starting values.
		if (isPortrait == true) {
			if (Screen.height > Screen.width && PortraitResizeFlag) {
				Debug.LogError ("HereLa");
				PortraitResizeFlag = false;
				foreach (GUIText f in FontsToResize) {
					f.fontSize -= 12;
				}
			} else if (Screen.width > Screen.height && !PortraitResizeFlag) {
				Debug.LogError ("HereLa1");
				PortraitResizeFlag = true;
				foreach (GUIText f in FontsToResize) {
					f.fontSize += 12;
				}
			}	
		} else {
			if (Screen.width > Screen.height && LandScapeResizeFlag) {
				Debug.LogError ("HereLa2");
				LandScapeResizeFlag = false;
				foreach (GUIText f in FontsToResize) {
					f.fontSize += 12;
				}
			} else if (Screen.height > Screen.width && !LandScapeResizeFlag) {
				Debug.LogError ("HereLa3");
				LandScapeResizeFlag = true;
				foreach (GUIText f in FontsToResize) {
					f.fontSize -= 12;
				}
			}
		}
	}
	/// <summary>
	/// Mirror of LeftSwipe: characters slide -0.05 in x, and at count 0 the decrement to -1 is
	/// reset to 0.
	/// </summary>
	void RightSwipe()
	{
		firstDragFrame = true;
        Instantiate (SwipeSound,Vector3.zero,Quaternion.identity);
		PosStore = 0;
		lastpos = 0;
		count --;
		if (this.count >= 0) {
			CheckLock ();
            SelectionProcess ();
			foreach (GameObject character in AllCharacters) {
				character.transform.localPosition -= new Vector3 (0.05f, 0f, 0f);
			}
			AllCharacters [count].transform.localPosition += new Vector3 (0f, -0.04f, 0.05f);
			AllCharacters [count].GetComponent<Animator> ().enabled = true;
			if(count <= AllCharacters.Length)
			{
			AllCharacters [count+1].transform.localScale = NormalSize;
			AllCharacters [count+1].transform.localPosition -= new Vector3 (0f, -0.04f, 0.05f);
			AllCharacters [count+1].GetComponent<Animator> ().enabled = false;
			}
		}
		else 
		{
			count = 0;
		}
	}
	bool flag = true;
	/// <summary>
	/// Shows the current character's GameObject name in the Name label.
	/// </summary>
	void SelectionProcess()
	{
		if (flag) {
		}
		Name.text = this.AllCharacters[count].gameObject.name;
	}
	void CheckLock ()
	{
		NotEnoughCoin.gameObject.SetActive (false);
		// Index 0 is always open, whatever PlayerPrefs holds.
		if (PlayerPrefs.GetString (AllCharacters [count].name) == "Open" || count == 0) {
			flag = true;
			Lock.SetActive (false);
            PlayButtonTex.GetComponent<GUITexture>().texture = PlayButtonTextureOn;
			UnlockText.gameObject.SetActive (false);
			UnlockText1.gameObject.SetActive (false);
			PlayButton.GetComponent<PlayButtonCharacterSelect> ().flag = true;
		} else {
			flag = false;
			Lock.SetActive (true);
            PlayButtonTex.GetComponent<GUITexture>().texture = PlayButtonTextureOff;
            // Prices grow with the index: count 3 gives 3 × 0.99 + 2 × 0.01 for the money label
            // and 300 coins, the same amount set as CoinNeeded and deducted in
            // CharacterUnlockedSuccess.
            UnlockText.text = count * 0.99 + (count - 1) * 0.01 + " $ /";
			UnlockText1.text = count*100 + " Coin";
			UnlockText.gameObject.SetActive (true);
			UnlockText1.gameObject.SetActive (true);
			PlayButton.GetComponent<PlayButtonCharacterSelect> ().flag = false;
			PlayButton.GetComponent<PlayButtonCharacterSelect>().CoinNeeded = count*100;
		}
	}
	void OnMouseDrag()
	{
		// Example: moving left 25 pixels a frame gives PosStore -25, -50, -75; on the third frame
		// LeftSwipe runs, zeroes PosStore and sets firstDragFrame, so a continued drag needs
		// another 60 pixels for the next step.
		float mouseX = Input.mousePosition.x;
		if (firstDragFrame) {	
			lastpos = mouseX;
			firstDragFrame = false;
		}
		float deltaX = mouseX - lastpos;
		PosStore += deltaX;
		lastpos = mouseX;
		if (Mathf.Abs (PosStore) > 60) {
			if (PosStore < -60) {
				LeftSwipe ();
                
			} else if(PosStore > 60){
				RightSwipe ();
			}
		}
	}

	/// <summary>
	/// When isCoin is false, no coins are deducted. Storing "Open" under the character's name makes
	/// later CheckLock calls treat it as unlocked.
	/// </summary>
	public void CharacterUnlockedSuccess (bool isCoin)
	{
        Lock.SetActive (false);
		NotEnoughCoin.text = "Successfully Unlocked";
		this.NotEnoughCoin.gameObject.SetActive (true);
		if (isCoin) {
			int a = PlayerPrefs.GetInt ("TotalCoins");
			a = a - (count * 100);
			PrizeAndCoinManager.instance.TotalCoins = a;
			PlayerPrefs.SetInt ("TotalCoins", a);
		}
		UnlockText.gameObject.SetActive (false);
		UnlockText1.gameObject.SetActive (false);
		PlayButtonTex.GetComponent<GUITexture> ().texture = PlayButtonTextureOn;
		PlayerPrefs.SetString (this.AllCharacters [count].name, "Open");
		PrizeAndCoinManager.instance.CoinNumberModified ();
		GameObject.Find ("PlayButtonChar").GetComponent<PlayButtonCharacterSelect> ().flag = true;
	}
	/// <summary>
	/// Only shows the message; the lock state stays as it was, and the next CheckLock hides the
	/// label again.
	/// </summary>
	public void CharacterUnlockedFailed ()
	{
		this.NotEnoughCoin.gameObject.SetActive (true);
		NotEnoughCoin.text = "Not Enough Coin";
		
	}
}
