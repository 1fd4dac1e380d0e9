/*
 * Loads build scene 1 asynchronously and fills the slider by elapsed time over wait seconds, so 15
 * seconds of 30 gives 0.5, not by real load progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {

	[SerializeField] private Slider progressBar;
	private AsyncOperation async;
	[SerializeField] private float wait = 30f;

	// Use this for initialization
	void Start () {
		StartCoroutine (StartLoad());
	}

	IEnumerator StartLoad() {
		async = SceneManager.LoadSceneAsync (1);
		while (!async.isDone) {
			progressBar.value = Time.timeSinceLevelLoad/wait;
			yield return new WaitForSeconds (0.05f);
		}
	}
}
