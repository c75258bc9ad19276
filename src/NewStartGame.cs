/*
 * Drives the start menu. At start, the stored VOLUME pref (default 1) sets the listener volume and
 * the button sprite, and btnVolume toggles the pref between 1 and 0 and saves it. Escape quits,
 * and btnNewGame opens car selection.
 */
using UnityEngine;

public class NewStartGame : MonoBehaviour {
	public Sprite imgSoundOn;
	public Sprite imgSoundOff;
	public UnityEngine.UI.Image btnVolumeObj;
	// Use this for initialization
	void Start () 
	{
		// Any stored value other than exactly 1 shows the off sprite.
		if(PlayerPrefs.GetFloat("VOLUME" , 1.0f) == 1.0)
			btnVolumeObj.sprite = imgSoundOn;
		else
			btnVolumeObj.sprite=imgSoundOff;
		
		AudioListener.volume = PlayerPrefs.GetFloat("VOLUME" , 1.0f);
		
	}
	
	void Update () 
	{
	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	public void btnNewGame()
	{
		Application.LoadLevel("Select_Car");
	}
	
	public void btnVolume()
	{
		if(PlayerPrefs.GetFloat("VOLUME" , 1.0f) == 1.0)
		{			
			PlayerPrefs.SetFloat("VOLUME" , 0);
			btnVolumeObj.sprite = imgSoundOff;		
		}
		else
		{
			PlayerPrefs.SetFloat("VOLUME" , 1);
			btnVolumeObj.sprite = imgSoundOn;
		}
		
		AudioListener.volume = PlayerPrefs.GetFloat("VOLUME" , 1.0f);
	}

}
