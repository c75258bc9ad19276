/*
 * Turns an object into a draggable cleaning tool. Pressing it registers it as the MaskCamera's
 * active tool, clears the one-shot sound flag and pauses its animator. Dragging follows the
 * pointer; once the tool is above CarLowestPos it turns on the static MaskCamera.Wipe and
 * schedules one sound per press, and the tag picks which TouchOnCollider method runs on each drag
 * frame. Releasing snaps the tool back to InitialPos, and RePosition takes it out of use. Each
 * collider it touches is retagged to the tool's tag, and Count drops for every change.
 */
using UnityEngine;
using System.Collections;

public class CleaningStaff: MonoBehaviour
{
	public GameObject Obj;
	/// <summary>
	/// The local y the tool must exceed before wiping starts and a sound is scheduled.
	/// </summary>
	public float CarLowestPos;
	/// <summary>
	/// Dragging moves this transform but reads this object's own position for the lerp start and
	/// the height check.
	/// </summary>
	public Transform ObjectTransform;
	/// <summary>
	/// Set on the first drag frame and never cleared, so the MakeOn/MakeOff toggling and the
	/// firstFrame flag happen once per component lifetime.
	/// </summary>
	bool Dragged ;
	bool TouchDragChecker;
	Vector2 CleaningClampLeftDown;
	Vector2 CleaningClampRightUp;
	public Vector2 InitialPosition;
	public GameObject[] MakeOn;
	public GameObject[] MakeOff;
	TouchOnCollider touchOnCollider;
	public Vector3 InitialPos;
	public GameObject Star;
	public GameObject MaskCamera1;
	/// <summary>
	/// Decremented once for each collider that is newly retagged, starting from the inspector
	/// value.
	/// </summary>
	public int Count;
	GameObject Dryer;
	/// <summary>
	/// Cleared on each press and set after the first scheduled sound, so a press plays at most one
	/// sound.
	/// </summary>
	bool OneShot;
	void Start () 
	{
		
		Star.SetActive (true);
		// Raises alpha by 0.66; for example, 0.33 becomes 0.99.
		this.gameObject.GetComponent <SpriteRenderer> ().color +=  new Color(0,0,0,0.66f);
		CleaningClampLeftDown = new Vector2(-6f , -5.1f);
		CleaningClampRightUp = new Vector2(5.5f , 10f);
		// Takes the first TouchOnCollider in the scene, and Dragging calls it for the known tags,
		// so one must exist.
		touchOnCollider = FindObjectOfType(typeof(TouchOnCollider)) as TouchOnCollider;
		// The rest position, restored on release and by RePosition.
		InitialPos = this.transform.localPosition;
		
		if(this.GetComponent<Animator>())
		{
		    this.GetComponent<Animator>().enabled = true;
		}

		// Only a dryer-tagged tool caches its first child, which is shown while pressed and hidden
		// on release.
		switch (this.gameObject.tag)
		{
		    case "dryer":
                Dryer = this.transform.GetChild(0).gameObject;
			break;
		}
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		// Parentless colliders are skipped, and so are children of "Cleaning Staff".
		if(coll.gameObject.transform.parent)
		{
			if(coll.gameObject.transform.parent.gameObject.name != "Cleaning Staff")
			{
				if(coll.gameObject.tag != this.gameObject.tag)
				{
					// Because the collider now carries this tag, touching it again with the same
					// tool does not decrement Count a second time.
					coll.gameObject.tag = this.gameObject.tag;
					Count--;
				}
			}
			
		}
		
	}

	public void RePosition()
	{
		this.transform.localPosition = InitialPos ;
		// Dragging checks this collider, so after this the tool stops following the pointer.
		GetComponent<BoxCollider2D>().enabled = false;
		this.enabled = false;
		if(this.GetComponent<Animator>())
		{
			this.GetComponent<Animator>().enabled = false;
		}
		
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.33f);
	}

	void OnMouseDown ()
	{
		if (GetComponent<AudioSource>() != null)
		{
		    GetComponent<AudioSource>().enabled = true;
		}
		
		MaskCamera1.GetComponent<MaskCamera>().CleaningStaffPresent = this.gameObject;
		OneShot = false;
		Debug.Log("Mouse Down");
		if(this.GetComponent<Animator>())
		{
			this.GetComponent<Animator>().enabled = false;
		}

		switch (this.gameObject.tag)
		{
		    case "dryer":
                Dryer.SetActive(true);
			break;
		}
	}
	

	void OnMouseUp()
	{
		// Release always returns the tool to its rest position, wherever the drag ended.
		this.transform.localPosition = InitialPos;

		
		if(GetComponent<AudioSource>() != null)
		{
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().enabled = false;
		}
		
		if(this.GetComponent<Animator>())
		{
			this.GetComponent<Animator>().enabled = true;
		}

		switch (this.gameObject.tag)
		{
		    case "dryer":
                if(Dryer != null)
                    Dryer.SetActive(false);
			break;
		}
	}	
	
	void OnMouseDrag ()
	{
		if(Dragged == false)
		{
			foreach(GameObject g in MakeOn)
			{
				g.SetActive (true);
			}
			
			foreach(GameObject d in MakeOff)
			{
				d.SetActive (false);
			}
			
			MaskCamera1.GetComponent<MaskCamera>().firstFrame = true;
			Dragged = true;
		}
		Dragging();
	}
	
	void Dragging ()
	{
		if ( GetComponent<BoxCollider2D>().enabled  == true)
		{
			Vector2 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Each frame moves the tool 80% of the way toward the pointer offset by (+1.5, -0.6).
			// For example, from x 0 with the pointer at x 2, x becomes 0.8 * 3.5 = 2.8.
			this.ObjectTransform.localPosition = new Vector2 (Mathf.Lerp(this.transform.localPosition.x , mouse.x + 1.5f , 0.8f) , Mathf.Lerp(this.transform.localPosition.y , mouse.y - 0.6f , 0.8f));
			// A WaitForSound coroutine starts on every frame above the line, but OneShot lets only
			// the first one play.
			if (this.transform.localPosition.y > CarLowestPos)
			{
				Star.SetActive(false);
				MaskCamera.Wipe = true;
				StartCoroutine(WaitForSound(0.25f));
			}
			// Tags without a case still drag but call no TouchOnCollider method.
			switch (this.gameObject.tag)
			{
			    case "rag":
                    touchOnCollider.Rag();
				break;
                
                case "sponge":
                    touchOnCollider.Sponge();
				break;
                
                case "dryer":
                    touchOnCollider.Dryer();
				break;
                
                case "polish-sponge":
                    touchOnCollider.PolishSponge();
				break;
                
                case "polish-brush":
                    touchOnCollider.PolishBrush();
				break;
                
                case "paint-spray":
                    touchOnCollider.PaintSpray();
				break;
			}
		}
	}
	
	
	
	/// <summary>
	/// This plays only if no sound has played since the last press and OnOffToggle is 1. A missing
	/// pref reads as 0, which means silence.
	/// </summary>
	public IEnumerator WaitForSound(float timer)
	{
		yield return new WaitForSeconds (timer);
		if(OneShot == false)
		{
			if (PlayerPrefs.GetInt("OnOffToggle") == 1 && GetComponent<AudioSource>() != null)
			{
			    this.GetComponent<AudioSource>().Play();
			}
			OneShot = true;
		}
	}
}
