/*
 * On the first Escape press, this removes the "Car Pool" object. It then quits if no scene name is
 * set, or otherwise loads that scene asynchronously.
 */
using UnityEngine;

public class BackOnPress : MonoBehaviour
{
    public string LeveltoLoadOnBack;
    public bool flag;
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape) && flag == false)
        {
            // GetKey stays true while the key is held, and this flag makes the block run only
            // once.
            flag = true;
            if (GameObject.Find("Car Pool"))
            {
                Destroy(GameObject.Find("Car Pool"));
            }
            if (LeveltoLoadOnBack == "")
            {
                Application.Quit();
                return;
            }
            Application.LoadLevelAsync(LeveltoLoadOnBack);
        }
    }
}
