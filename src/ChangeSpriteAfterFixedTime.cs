/*
 * Start runs as a coroutine: after waittime seconds it replaces this object's sprite with sprt.
 */
using UnityEngine;
using System.Collections;

public class ChangeSpriteAfterFixedTime : MonoBehaviour {
	public Sprite sprt;
	public float waittime;
	// Use this for initialization
	IEnumerator Start () 
	{
		yield return new WaitForSeconds(waittime);
		this.gameObject.GetComponent<SpriteRenderer>().sprite = sprt;
	}
}
