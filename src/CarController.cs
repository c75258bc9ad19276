/*
 * On Awake, this activates each MakeOn object and then deactivates each MakeOff object, so an
 * object listed in both ends up inactive.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	public GameObject[] MakeOn;
	public GameObject[] MakeOff;

	// Use this for initialization
	void Awake () 
	{
		foreach(GameObject g in MakeOn)
		{
			g.SetActive (true);
		}
		
		foreach(GameObject d in MakeOff)
		{
			d.SetActive (false);
		}
	}
}
