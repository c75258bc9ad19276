/*
 * Forwards a press to the car pool: an object named "Back" steps backward and one named "Next"
 * steps forward, while other names do nothing.
 */
using UnityEngine;

public class SelectionButton : MonoBehaviour {
	public GameObject carPool;
	
	void OnMouseDown()
	{
		if (this.gameObject.name == "Back")
		{
			carPool.GetComponent<CarPool>().ChangeCarDecrease();	
		}
		else if ( this.gameObject.name == "Next")
		{
			carPool.GetComponent<CarPool>().ChangeCarIncrease();		
		}
	}
	
}
