/*
 * Three seconds after start, this swaps the attached SpriteRenderer's sprite to sprt.
 */
using UnityEngine;
using System.Collections;

public class ChangeDustSprite : MonoBehaviour {
	public Sprite sprt;

	IEnumerator Start ()
	{
		yield return new WaitForSeconds(3f);
		GetComponent<SpriteRenderer>().sprite = sprt;
	}
}
