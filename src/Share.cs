/*
 * Captures the screen into a photo and saves it as a PNG under persistentDataPath, each time the
 * component is enabled or its object is clicked. ShareScreenshot hides ObjectsToDisable and waits
 * for the end of the frame. It then reads the pixels, restores the hidden objects and shows the
 * capture in Photo. After 1.2 s it turns on the photo frame's animator and disables itself, so the
 * next enable captures again.
 */
using UnityEngine;
using System.Collections;
using System;


public class Share : MonoBehaviour {

	private bool isProcessing;
	public GameObject[] ObjectsToDisable;
    public GUITexture Photo;




	void OnEnable()
	{
		StartCoroutine (ShareScreenshot ());
	}

	void OnMouseDown()
	{
		StartCoroutine(ShareScreenshot());
	}

	public IEnumerator ShareScreenshot()
	{
        isProcessing = true;
        foreach (GameObject item in ObjectsToDisable)
        {
            item.SetActive(false);
        }
        yield return new WaitForEndOfFrame();
        
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        // Reads only the lower 80% of the screen height into the texture's bottom rows.
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height*0.8f), 0, 0);
        screenTexture.Apply();
        
        byte[] dataToSave = screenTexture.EncodeToPNG();

        foreach (GameObject item in ObjectsToDisable)
        {
            item.SetActive(true);
        }
        string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        System.IO.File.WriteAllBytes(destination, dataToSave);
        // Frees the previous capture's texture before replacing it.
        Destroy(Photo.texture);
        Photo.texture = screenTexture;
        Photo.transform.parent.gameObject.SetActive(true);

        isProcessing = false;
        
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1.2f);
        Photo.transform.parent.gameObject.GetComponent<Animator>().enabled = true;
        this.enabled = false;
    }
}
