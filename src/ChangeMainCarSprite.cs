/*
 * On start, this copies the sprite chosen in the persistent "Car Pool" onto this object, and the
 * object tagged Mask then destroys that pool.
 */
using UnityEngine;

public class ChangeMainCarSprite : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		GameObject Carpool = GameObject.Find("Car Pool");
		this.gameObject.GetComponent<SpriteRenderer>().sprite = Carpool.GetComponent<CarPool>().CurrentSprite;
		if(this.gameObject.tag == "Mask")
		{
			Destroy(Carpool.gameObject);
		}
	}
}
