using UnityEngine;

public class ReviewButton : MonoBehaviour {
	
	void OnMouseDown()
	{
		// Review acts on this object's own name: Star1 to Star5, rate or Cross.
		SendMessageUpwards("TouchedOnStar", this.gameObject.name);
	}
}
