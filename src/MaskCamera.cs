using UnityEngine;

/// <summary>
/// The camera over the car's dirt. Mask is the dirt layer now shown: opaque where dirt still shows,
/// clear where a tool has wiped.
/// </summary>
public class MaskCamera : MonoBehaviour {
	public static bool Wipe;
	public bool firstFrame;
	public GameObject CleaningStaffPresent;
	public Texture2D Mask;
	public int Radius;

	void Update ()
	{
		// A tool's first drag starts its new layer whole.
		if (firstFrame)
		{
			for (int x = 0; x < Mask.width; x++)
				for (int y = 0; y < Mask.height; y++)
					Mask.SetPixel(x, y, Color.white);
			firstFrame = false;
		}
		// CleaningStaff sets Wipe on each drag frame above the car's lowest point, so wiping happens
		// on drag frames only.
		if (Wipe)
		{
			Vector3 spot = GetComponent<Camera>().WorldToViewportPoint(CleaningStaffPresent.transform.position);
			int cx = (int)(spot.x * Mask.width);
			int cy = (int)(spot.y * Mask.height);
			for (int x = Mathf.Max(cx - Radius, 0); x <= cx + Radius && x < Mask.width; x++)
				for (int y = Mathf.Max(cy - Radius, 0); y <= cy + Radius && y < Mask.height; y++)
					if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= Radius * Radius)
						Mask.SetPixel(x, y, Color.clear);
			Mask.Apply();
			Wipe = false;
		}
	}
}
