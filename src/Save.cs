/*
 * Takes a photo when pressed. It hides the tools and the listed objects, captures the screen at
 * end of frame into a PNG named by the current time in the persistent data folder, and then
 * restores them. In parallel, PhotoOn tilts and zooms the main camera and shows the flash after
 * 0.5 s, and PhotoOff undoes this 1 s later, restores the objects and saves the photo count to
 * PhotoFrame.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Save : MonoBehaviour {
	public GameObject Strip;
	public GameObject CleaningStaff;
	public int count;
	public Transform MainCamera;
	public GameObject FlashLight;

	public GameObject[] ObjectsToDisable;
	GameObject Sound;
	public Sprite sprt;
	public GameObject GarageText;
	void Start()
	{
		// A missing pref reads as 0, and the count is saved back only in PhotoOff.
		count = PlayerPrefs.GetInt ("PhotoFrame");
		
	}
	void OnMouseDown()
	{
		TakeSnap();
	}

	void TakeSnap()
	{
		count ++;

		this.CleaningStaff.SetActive(false);
		Sound = GameObject.Find("Sound");
		foreach (GameObject g in ObjectsToDisable)
		{
			g.SetActive(false);
		}
		// Clears this button's own sprite so it is left out of the capture; the sprite is restored
		// afterward.
		this.gameObject.GetComponent<SpriteRenderer>().sprite = null;
		StartCoroutine (ShareScreenshot ());

		if(PlayerPrefs.GetInt("OnOffToggle") == 1)
		this.GetComponent<AudioSource>().Play();

		StartCoroutine(PhotoOn(0.5f));
	}
	public IEnumerator ShareScreenshot()
	{
		foreach (GameObject g in ObjectsToDisable)
		{
			g.SetActive(false);
		}
		
		// Waiting for end of frame lets rendering finish, so ReadPixels copies a frame that lacks
		// the hidden objects.
		yield return new WaitForEndOfFrame();
		
		// Create a texture the size of the screen, RGB24 format
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		
		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);
		
		foreach (GameObject g in ObjectsToDisable)
		{
			g.SetActive(true);
		}
		this.gameObject.GetComponent<SpriteRenderer>().sprite = sprt;
		// Names have one-second resolution, so two shots in the same second write to the same
		// file.
		string FilePath = System.IO.Path.Combine( Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        Debug.Log(FilePath);
		File.WriteAllBytes(FilePath, dataToSave);

	}
	IEnumerator PhotoOn(float timer)
	{
		yield return new WaitForSeconds(timer);
		GarageText.SetActive(false);
		// The -18.1 degree tilt here is undone by the +18.1 in PhotoOff.
		this.MainCamera.Rotate(new Vector3(0,0,-18.1f));
		this.MainCamera.GetComponent<Camera>().orthographicSize = 7.5f;
		FlashLight.SetActive(true);
		StartCoroutine(PhotoOff(1f));
	}
	
	IEnumerator PhotoOff(float timer)
	{
		yield return new WaitForSeconds(timer);
		this.MainCamera.Rotate(new Vector3(0,0,18.1f));
		this.MainCamera.GetComponent<Camera>().orthographicSize = 5f;
		
		this.CleaningStaff.SetActive(true);
		this.Strip.SetActive(false);
		GarageText.SetActive(true);
		foreach(GameObject g in ObjectsToDisable)
		{
			g.SetActive(true);
		}
		this.gameObject.GetComponent<SpriteRenderer>().sprite = sprt;
		PlayerPrefs.SetInt ("PhotoFrame" , count);
		FlashLight.SetActive(false);
	}
}
