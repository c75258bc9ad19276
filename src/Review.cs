/*
 * Runs a star-rating prompt, and pressing this object opens a fixed market link. TouchedOnStar
 * takes a touched element's name and redraws the stars so that the first star and all stars up to
 * the touched one are open. It shows the rate sprite for four or five stars and the contact sprite
 * otherwise. "rate" and "Cross" close the prompt through RateFunc or Cross.
 */
using UnityEngine;

public class Review : MonoBehaviour {
	private string email = "Enter Email ID";
	public string subject = "Enter Subject";
	public string body = "body";
	public Sprite StarClose;
	public Sprite StarOpen;
	public GameObject[] Stars;
	public GameObject Rate;
	string LastTouched;
	public GameObject[] ObjectsToDisable;
	public string BundleId ;
	public Sprite Contact;
	public Sprite RateB;
	void OnMouseDown()
	{
		Application.OpenURL("market://details?id=com.zennetec.carwash");
	}
	void TouchedOnStar(string name)
	{
		// Touching the same name again is ignored, except "Cross". "rate" is never stored, so
		// LastTouched keeps the last star touched.
		if(name != LastTouched || name == "Cross")
		{
			Debug.Log(": " + name);
			if(name != "rate")
			{
				LastTouched = name;
			}
			foreach (GameObject g in Stars)
			{
				g.GetComponent<SpriteRenderer>().sprite = StarClose;
			}
			// Star 1 is always open, so the cases below only add stars from Stars[1] upward.
			Stars[0].GetComponent<SpriteRenderer>().sprite = StarOpen;
			// This follows the stored star, so touching "rate" or "Cross" keeps the sprite of the
			// previous choice.
			if(LastTouched == "Star5" || LastTouched == "Star4")
			{
				Rate.gameObject.GetComponent<SpriteRenderer>().sprite = RateB;
			}
			else
			{
				Rate.gameObject.GetComponent<SpriteRenderer>().sprite = Contact;
			}
			switch (name)
			{
			case "Star1":
				Stars[0].GetComponent<SpriteRenderer>().sprite = StarOpen;
				break;
			case "Star2":
				Stars[1].GetComponent<SpriteRenderer>().sprite = StarOpen;
				break;
			case "Star3":
				Stars[1].GetComponent<SpriteRenderer>().sprite = StarOpen;
				Stars[2].GetComponent<SpriteRenderer>().sprite = StarOpen;
				break;
			case "Star4":
				Stars[1].GetComponent<SpriteRenderer>().sprite = StarOpen;
				Stars[2].GetComponent<SpriteRenderer>().sprite = StarOpen;
				Stars[3].GetComponent<SpriteRenderer>().sprite = StarOpen;
				break;
			case "Star5":
				Stars[1].GetComponent<SpriteRenderer>().sprite = StarOpen;
				Stars[2].GetComponent<SpriteRenderer>().sprite = StarOpen;
				Stars[3].GetComponent<SpriteRenderer>().sprite = StarOpen;
				Stars[4].GetComponent<SpriteRenderer>().sprite = StarOpen;
				break;
			case "rate":
				RateFunc();
				break;
			case "Cross":
				Cross();
				break;
			}
		}
	}

	void RateFunc()
	{
		// Four or five stars open a fixed link, while lower ratings open a mail draft built from
		// email, subject and body.
		if(LastTouched == "Star5" || LastTouched == "Star4")
		{
			Application.OpenURL("Enter App URL");
		}
		else
		{
			Debug.Log("Rate");
			Application.OpenURL("mailto:"+email+"?subject=" + subject + "&body=" + body);
		}
		// As in Cross, this hides the first child, starts the animator and reactivates
		// ObjectsToDisable.
		transform.GetChild(0).transform.gameObject.SetActive(false);
		GetComponent<Animator>().enabled = true;
		foreach (GameObject g in ObjectsToDisable)
		{
			g.SetActive (true);
		}
	}
	void Cross()
	{
		transform.GetChild(0).transform.gameObject.SetActive(false);
		GetComponent<Animator>().enabled = true;
		foreach (GameObject g in ObjectsToDisable)
		{
			g.SetActive (true);
		}
	}

}
