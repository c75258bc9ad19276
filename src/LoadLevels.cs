/*
 * Works as a scene button: a press loads LevelToLoad, except that the object named "CarSelect"
 * first makes sure a player name is stored. With no saved name it opens the touch keyboard. Update
 * then waits for the keyboard to finish, saves the name ("User" if left empty or unchanged) and
 * has the car pool load the wash scene.
 */
using UnityEngine;

public class LoadLevels : MonoBehaviour {
	string Text = "Enter Your Name";
	public string LevelToLoad;
	public GameObject carPool;
	TouchScreenKeyboard keyboard;
	bool askingName;
	void OnMouseDown()
	{
		if(this.gameObject.name == "CarSelect")
		{
			CarSelect();
		}
		else
		{
			Application.LoadLevel(LevelToLoad);
		}
	}
	void CarSelect()
	{
		askingName = true;
		// A PlayerName that was never set reads as an empty string.
		if(PlayerPrefs.GetString("PlayerName") == "")
		{
			keyboard = TouchScreenKeyboard.Open(Text , TouchScreenKeyboardType.Default);            
		}
		else
		{
			carPool.GetComponent<CarPool>().LoadLevel();
		}
	}
	void Update()
	{
		if(askingName == true)
		{
			if(keyboard != null && keyboard.done == true)
			{
				if(keyboard.text == Text || keyboard.text == "")
				{
					keyboard.text = "User";
				}
				PlayerPrefs.SetString("PlayerName" , keyboard.text);
				carPool.GetComponent<CarPool>().LoadLevel();
				askingName = false;
			}
		}
	}
}
