using UnityEngine;

/// <summary>
/// Keeps the wash steps. Each tool calls its method on every drag frame; once the tool's Count has
/// fallen to 0 its step is over and the next tool is switched on.
/// </summary>
public class TouchOnCollider : MonoBehaviour {
	public GameObject[] Tools;
	public GameObject[] MakeOn;

	public void Sponge () { StepOver("sponge"); }
	public void Rag () { StepOver("rag"); }
	public void Dryer () { StepOver("dryer"); }
	public void PaintSpray () { StepOver("paint-spray"); }
	public void PolishSponge () { StepOver("polish-sponge"); }
	public void PolishBrush () { StepOver("polish-brush"); }

	void StepOver (string tool)
	{
		int i = System.Array.FindIndex(Tools, t => t.tag == tool);
		CleaningStaff staff = Tools[i].GetComponent<CleaningStaff>();
		if (staff.Count > 0)
		{
			return;
		}
		staff.RePosition();
		// The next tool's own Start lights it and shows its Star; after the last tool, MakeOn comes on.
		if (i + 1 < Tools.Length)
		{
			Tools[i + 1].GetComponent<BoxCollider2D>().enabled = true;
			Tools[i + 1].GetComponent<CleaningStaff>().enabled = true;
		}
		else
		{
			foreach (GameObject g in MakeOn)
			{
				g.SetActive (true);
			}
		}
	}
}
