/*
 * Cycles the main car through the Alto sprites on each press, wrapping around, and plays a click
 * when the sound pref is on. At start it hides "Polish CarMask", and a zero-delay coroutine shows
 * Socials and retires the polish brush.
 */
using UnityEngine;
using System.Collections;

public class Paint : MonoBehaviour 
{
	
	public Sprite[] Alto;
	public GameObject MainCar;
	int count;
	int AltoLength;
	public GameObject BackGroundStar;
	bool firstTime;
	public GameObject PolishBrush;
	public GameObject Socials;

	void Start () 
	{
        GameObject.Find("Polish CarMask").SetActive(false);
		BackGroundStar.SetActive(true);
		AltoLength = Alto.Length;
		StartCoroutine(WaitForSocial(0f));
	}

	void OnMouseDown ()
	{
		// Here a missing OnOffToggle counts as on, since the default is 1.
		if(PlayerPrefs.GetInt("OnOffToggle" ,1) == 1)
		this.GetComponent<AudioSource>().Play();
		Socials.SetActive(true);
		if(firstTime == false)
		{
			PolishBrush.GetComponent<CleaningStaff>().RePosition();
			firstTime = true;
		}

		// With three sprites, count goes 1, 2, 0, so the first press shows index 1 rather than 0.
		count++;
		if (count >= AltoLength)
		{
			count = 0;
		}
		MainCar.GetComponent<SpriteRenderer>().sprite = Alto[count];
	}
	IEnumerator WaitForSocial(float timer)
	{
		yield return new WaitForSeconds(timer);
		Socials.SetActive(true);
		PolishBrush.GetComponent<CleaningStaff>().RePosition();
	}
	
}
