/*
 * Builds the scrolling level under a generated "Env" parent. OnRestart disables spawned objects,
 * destroys old parts, places the fixed pieces at set spots, then stacks random part groups along z
 * in steps of 6 from -210. The length of that stack goes to ObjectPooling as zFactor, which pushes
 * any object touching its trigger forward by that much. OnRestart finishes by resetting
 * GameManager, so it needs Start to have made the parent first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainEnvironment : MonoBehaviour {

	public GameObject[] FixEnvironments;
	public Vector3[] FixPosition;
	private int count;	//The number of  the environment next part
	private int InitialCount;
	public static MainEnvironment instance;
	private int FixCount;

	[Space(2)]
	[Header("New version")]
	[SerializeField] private EnvironmentPart[] parts;
	[SerializeField] private EnvironmentPart[] restParts;
	private GameObject partsParent;
	private float ZExtra = 6f;
	private float initialZ = -210f;
	[SerializeField] private int partsCount = 15;

	void Start() {
		instance = this;

		partsParent = new GameObject ("Env");
		partsParent.transform.position = transform.position;
	}

	IEnumerator StartGame() {
		yield return new WaitForSeconds (1f);
		OnRestart ();
	}

	public void OnRestart() {	//To restart the game in case of player death etc
		Debug.Log("Restart");
		if (SpawnerController.Instance != null) {
			SpawnerController.Instance.DisableAll ();
		}
		InitialCount = 0;
		count = 0;
		initialZ = -210f;
		FixCount = 0;

		ClearParts ();
		for (int i = 0; i < FixEnvironments.Length; i++) {
			// FixPosition needs an entry for each FixEnvironments element, matched by index.
			SpawnPart (FixEnvironments [i], FixPosition [i]);
		}
		SpawnEnvironment ();
		GameManager.instance.OnRestart ();

	}

	private void ClearParts() {
		// childCount is read once; Destroy takes effect at the end of the frame, so the indices
		// stay valid through the loop.
		int count = partsParent.transform.childCount;
		for (int i = 0; i < count; i++) {
			GameObject part = partsParent.transform.GetChild (i).gameObject;
			if (part != null) {
				Destroy (part);
			}
		}
	}

	private void SpawnEnvironment() {
		float z = initialZ;
		for (int i = 0; i < partsCount; i++) {
			int rand = Random.Range (0, parts.Length);
			foreach (GameObject part in parts [rand].Parts) {
				SpawnPart (part, ref z);
			}
			rand = Random.Range (0, restParts.Length);
			// With partsCount 15 the half is 7, so rest groups follow i = 0 to 6 and the even i =
			// 8, 10, 12 and 14; i = 7 and the odd values above it get none.
			if (i < (partsCount / 2) || (i > (partsCount / 2) && (i % 2) == 0)) {
				foreach (GameObject part in restParts [rand].Parts) {
					SpawnPart (part, ref z);
				}
			}
		}
		// The span of the stack: 26 single-object groups at 6 units each give a zFactor of 156.
		ObjectPooling.Instance.zFactor = (int)(z - initialZ);
	}

	private void SpawnPart(GameObject part, ref float z) {
		GameObject newPart = Instantiate (part, partsParent.transform);
		Vector3 pos = new Vector3 (part.transform.localPosition.x, part.transform.localPosition.y, z);
		newPart.transform.localPosition = pos;
		z += ZExtra;
		newPart.SetActive (true);
	}

	private void SpawnPart(GameObject part, Vector3 position) {
		GameObject newPart = Instantiate (part, partsParent.transform);
		newPart.transform.localPosition = position;
		newPart.SetActive (true);
	}
}
