using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        Time.timeScale = 1;
	         // Invoke uses scaled time, so timeScale is reset first; at 0 the delay would never
	         // end.
	         Invoke ("loadMainMenu",2);
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    void loadMainMenu()
    {
        SceneManager.LoadScene("mainmenu");
    }
    //end of class
}
