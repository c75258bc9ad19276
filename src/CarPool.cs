/*
 * Holds the car selection and survives scene loads. Cars and CarsBack are paired front and back
 * views indexed by Count, so CarsBack must be at least as long as Cars. ChangeCarIncrease and
 * ChangeCarDecrease start delayed coroutines that animate the current pair away, hide both views
 * 0.2 s later, step Count with wrap-around, pick a sprite through CarColorChecker and show the
 * next car. CurrentSprite keeps the chosen sprite for the wash scene, and LoadLevel opens the
 * scene that matches the selected car's name.
 */
using UnityEngine;
using System.Collections;

public class CarPool : MonoBehaviour {
	public GameObject[] Cars;
	public Sprite[] Car0Color;
	public Sprite[] Car1Color;
	public Sprite[] Car2Color;
	public Sprite[] Car3Color;
	/// <summary>
	/// Index of the shown car in Cars and CarsBack, kept in 0..Cars.Length-1 by the wrap checks.
	/// </summary>
	public int Count;
	public GameObject[] CarsBack;
	/// <summary>
	/// Grows by one on every step in either direction, and CarColorChecker folds it into a colour
	/// index.
	/// </summary>
	public int SubCount;
	public Sprite CurrentSprite;
	Animator anim;
	Animator anim1;
	/// <summary>
	/// Direction of the last change: reversing direction waits 0.7 s, while continuing waits only
	/// 0.05 s.
	/// </summary>
	bool IncreaseDir;
	void Start()
	{
        DontDestroyOnLoad(this.gameObject);
		// Default sprite until the first change, which needs Car0Color to have at least one entry.
		CurrentSprite = Car0Color[0];
        
    }
	
	public void ChangeCarIncrease()
	{
		if (IncreaseDir == false)
		{
			StartCoroutine(DirChangeWaitIncrease(0.7f));
		}
		else
		{
            StartCoroutine(DirChangeWaitIncrease(0.05f));
		}
	}
	
	IEnumerator DirChangeWaitIncrease(float timer)
	{
		IncreaseDir = true;
		yield return new WaitForSeconds(timer);
		// The back view plays the wrong-way animation while the front view moves forward.
		anim1 = CarsBack[Count].transform.parent.gameObject.GetComponent<Animator>();
		anim1.SetBool ("MoveWrongBack", true);
		StartCoroutine(InactiveCarBack(0.2f,Count));
		anim = Cars[Count].transform.parent.gameObject.GetComponent<Animator>();
		anim.SetBool ("ForwardMove", true);
		StartCoroutine(InactiveCar(0.2f,Count));
		Debug.Log ("isBack: " + anim.GetBool ("isBack").ToString ());
		// Count is stepped only after both inactivation coroutines have captured the old index, so
		// they hide the car that left, not the one arriving.
		Count++;
		SubCount++;
		// With four cars, a Count of 3 becomes 4 and wraps to 0.
		if (Count >= Cars.Length)
		{
			Count = 0;
		}
		Debug.Log ("Count: Sub: " + Count + " " + SubCount);
		// The colour is set before activation, so the car appears already recoloured.
		CarColorChecker(Cars[Count]);
		Cars[Count].transform.parent.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// After the delay, this clears this car's front-animator flags and hides both of its views,
	/// using the index passed in rather than the current Count.
	/// </summary>
	IEnumerator InactiveCar(float timer , int count)
	{
		yield return new WaitForSeconds(timer);
		// The field anim may point at another car by now, so the front view's own animator is reset.
		Animator front = Cars[count].transform.parent.gameObject.GetComponent<Animator>();
		front.SetBool ("ForwardMove", false);
		front.SetBool ("BackAway", false);
		CarsBack[count].transform.parent.gameObject.SetActive(false);
		Cars[count].transform.parent.gameObject.SetActive(false);
	}
	
	IEnumerator InactiveCarBack(float timer , int count)
	{
		yield return new WaitForSeconds(timer);
		Animator back = CarsBack[count].transform.parent.gameObject.GetComponent<Animator>();
		back.SetBool ("BackMove", false);
		back.SetBool ("MoveWrongBack", false);	
		CarsBack[count].transform.parent.gameObject.SetActive(false);
		Cars[count].transform.parent.gameObject.SetActive(false);
	}
	
	public void ChangeCarDecrease()
	{
		if(IncreaseDir == true)
		{
			StartCoroutine(DirChangeWaitDecrease(0.7f));
		}
		else 
		{
            StartCoroutine(DirChangeWaitDecrease(0.05f));
		}
	}
	
	IEnumerator DirChangeWaitDecrease(float timer)
	{
		IncreaseDir = false;
		yield return new WaitForSeconds(timer);
		anim1 = Cars[Count].transform.parent.gameObject.GetComponent<Animator>();
		anim1.SetBool ("BackAway", true);
		StartCoroutine(InactiveCar(0.2f,Count));
		anim = CarsBack[Count].transform.parent.gameObject.GetComponent<Animator>();
		anim.SetBool ("BackMove", true);
		StartCoroutine(InactiveCarBack(0.2f,Count));
		Count--;
		SubCount++;
		if (SubCount < 0)
		{
			SubCount = SubCount *-1;
		}
		if (Count < 0)
		{
			// Stepping back from 0 wraps to the last car.
			Count = Cars.Length -1;
		}
		CarColorChecker(CarsBack[Count]);
		CarsBack[Count].transform.parent.gameObject.SetActive(true);
	}
	
	void CarColorChecker(GameObject Car)
	{
		// SubCount never passes 15 here, so Colour stays in 0..3 and each ColorN array needs four
		// entries. For example, a SubCount of 16 resets to 1 and gives 0, and a SubCount of 7
		// gives 7/4 = 1.
		if(SubCount >= 16)
		{
			SubCount = 1;
		}
		int Colour = SubCount / 4;
		
		// Only indices 0 to 3 set a sprite, so any other Count leaves both the car and
		// CurrentSprite unchanged.
		if (Count == 0)
		{
			Car.GetComponent<SpriteRenderer>().sprite = Car0Color[Colour];
			CurrentSprite = Car0Color[Colour];
		}
		
		else if (Count == 1)
		{
			Car.GetComponent<SpriteRenderer>().sprite = Car1Color[Colour];
			CurrentSprite = Car1Color[Colour];
		}
		
		else if (Count == 2)
		{
			Car.GetComponent<SpriteRenderer>().sprite = Car2Color[Colour];
			CurrentSprite = Car2Color[Colour];
		}
		
		else if (Count == 3)
		{
			Car.GetComponent<SpriteRenderer>().sprite = Car3Color[Colour];
			CurrentSprite = Car3Color[Colour];
		}
	}
	public void LoadLevel()
	{
		// A car name other than these four loads no scene.
		switch (Cars[Count].gameObject.name)
		{
		    case "Alto Car":
                Application.LoadLevel("AltoWash");
			break;
            
            case "Maruti Car":
                Application.LoadLevel("MarutiWash");
			break;
            
            case "Big Car":
                Application.LoadLevel("BigWash");
			break;
            
            case "Hood Car":
                Application.LoadLevel("HoodWash");
			break;
		}

	}
}
