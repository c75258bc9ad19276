/*
 * Deactivates its object, rather than destroying it, WaitingTime seconds after Start; reactivating
 * the object later does not run Start again.
 */
using UnityEngine;
using System.Collections;

public class DeleteAfterFixedTime : MonoBehaviour {
	public float WaitingTime;
	// Use this for initialization
	void Start () {
		StartCoroutine(Wait(WaitingTime));
	}

	IEnumerator Wait ( float timer )
	{
		yield return new WaitForSeconds(timer);
		this.gameObject.SetActive(false);
	}
}
