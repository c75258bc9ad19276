/*
 * Keeps one music player that survives scene loads, plus a toggle button. The on/off state is
 * saved in PlayerPrefs as 1 or 0, so it persists across restarts. Clicks change the state, the
 * playback and the sprite together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public Sprite On;
	public Sprite Off;
	private int OnOffToggle = 1;
	public AudioClip PhotoSnap;
    public AudioClip MenuSound;
    // Use this for initialization
    void Start () {
        DontDestroyOnLoad(gameObject);
        OnOffToggle = PlayerPrefs.GetInt("OnOffToggle",1);//Player will get Toggle On by default
        // Writing the value back stores the default of 1 on the first run.
        PlayerPrefs.SetInt("OnOffToggle", OnOffToggle);
        Debug.Log("Sound " + PlayerPrefs.GetInt("OnOffToggle", 1));
        if(OnOffToggle != 0){
            GetComponent<AudioSource>().clip = MenuSound;
            // Playback starts one second after Start.
            StartCoroutine(wait(1));
        }
		ChangeSprite();
	}
	 IEnumerator wait (float timer) {
         yield return new WaitForSeconds(timer);
        GetComponent<AudioSource>().Play();
     }

    void OnLevelWasLoaded()
    {
        // These two scenes play at full volume and every other scene plays at half.
        if (Application.loadedLevelName == "StartScene" || Application.loadedLevelName == "Select_Car")
        {
            GetComponent<AudioSource>().volume = 1f;
        }
        else
        {
            GetComponent<AudioSource>().volume = 0.5f;
        }
    }
	void OnMouseDown(){
		if(OnOffToggle == 0){
			OnOffToggle = 1;
			GetComponent<AudioSource>().Play();
		}else{
			OnOffToggle = 0;
			GetComponent<AudioSource>().Stop();
		}
		
		Debug.Log("Sound " + OnOffToggle);
		PlayerPrefs.SetInt("OnOffToggle", OnOffToggle);
		ChangeSprite();
	}
	void ChangeSprite(){
		// Values other than 1 or 0 leave the sprite unchanged.
		if(OnOffToggle == 1){
			GetComponent<SpriteRenderer>().sprite = On;
		}else if(OnOffToggle == 0){
			GetComponent<SpriteRenderer>().sprite = Off;
		}
	}
}
