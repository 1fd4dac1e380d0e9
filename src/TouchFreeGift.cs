/*
 * Shows a gift box that switches between two idle animator states every second until it is first
 * released. A release triggers a vibrate state; two seconds later the box is hidden, coin prefabs
 * are scattered around Coin's position and the text object appears.
 */
using UnityEngine;
using System.Collections;

public class TouchFreeGift : MonoBehaviour {
	public GameObject GiftBox;
	public Transform Coin;
	public Transform CoinPrefab;
	Animator anim;
	private bool flag = true;
	public GameObject Text;
	bool OneTouch = true;

	void Start()
	{
		anim = GiftBox.GetComponent<Animator> ();
		StartCoroutine (IdleAnimRotate ());
	}
	/// <summary>
	/// Restarts itself every second while OneTouch holds, toggling flag; after the release the
	/// chain stops once its current wait ends.
	/// </summary>
	IEnumerator IdleAnimRotate()
	{
		yield return new WaitForSeconds (1f);
		if (OneTouch) {
			if (flag) {
				anim.SetBool ("GiftBoxIdle", true);
				anim.SetBool ("GiftBoxNone", false);
				flag = false;
			} else {
				anim.SetBool ("GiftBoxNone", true);
				anim.SetBool ("GiftBoxIdle", false);
				flag = true;
			}
			StartCoroutine (IdleAnimRotate ());
		}
	}
	void OnMouseUp()
	{
		if (OneTouch) {
			OneTouch = false;
			anim.SetBool ("GiftBoxVibrate", true);
			anim.SetBool ("GiftBoxNone", false);
			anim.SetBool ("GiftBoxIdle", false);
			StartCoroutine (GiftBoxBlast ());
		}

	}
	IEnumerator GiftBoxBlast()
	{
		yield return new WaitForSeconds (2f);
		GiftBox.SetActive (false);
		// i runs from 0 to 30 inclusive, making 31 coins, each offset up to 2 units in x and y.
		for (int i = 0; i<= 30; i++) {
			Instantiate (CoinPrefab, new Vector3 (Coin.position.x + Random.Range (-2f, 2f), Coin.position.y + Random.Range (-2f, 2f), Coin.position.z), Coin.transform.rotation);
		}
		Text.SetActive (true);
	}

}
