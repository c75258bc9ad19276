/*
 * Clicking the object captures the screen as a PNG with the listed objects hidden, saves it under
 * the app's persistent data folder, and, outside the editor, passes it to an Android send intent.
 * OnMouseDown clears the button's own sprite so the button stays out of the shot, then starts the
 * coroutine, which later restores the sprite from sprt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class Share : MonoBehaviour {
    private bool isProcessing;
	public GameObject[] ObjectsToDisable;
	public Sprite sprt;
    public GameObject Strip;
    public GameObject CleaningStaff;

	void OnMouseDown(){
		gameObject.GetComponent<SpriteRenderer>().sprite = null;
		StartCoroutine(ShareScreenshot());
	}

	public IEnumerator ShareScreenshot() {
		foreach (GameObject item in ObjectsToDisable)
		{
			item.SetActive(false);
		}
		// Waiting for the end of the frame lets the frame render without the hidden objects before
		// ReadPixels copies it.
		yield return new WaitForEndOfFrame();

		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		tex.Apply();
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);
		foreach (GameObject item in ObjectsToDisable)
		{
			item.SetActive(true);
		}
		gameObject.GetComponent<SpriteRenderer>().sprite = sprt;
    
		// The name comes from the current time to the second, so two captures in the same second
		// write to the same file.
		var filename = System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png";
		string FilePath = System.IO.Path.Combine(Application.persistentDataPath, filename);

		Debug.Log(FilePath);
		File.WriteAllBytes(FilePath, bytes);

		// In the editor the file is still written, but no send intent is started.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + FilePath);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
		}

        isProcessing = false;
	}
}
