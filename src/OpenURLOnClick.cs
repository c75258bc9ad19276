/*
 * On press, this opens the address formed by appending Extra1 to URL.
 */
using UnityEngine;

public class OpenURLOnClick : MonoBehaviour {
	public string URL;
	public string Extra1;
	void OnMouseDown()
	{
		Application.OpenURL(URL + Extra1);
	}
}
