using UnityEngine;

public class LevelLoader : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		//move to main menu after delay to giv expalin screen time to have assets ready
		Invoke("LoadMainMenu", 1f);
	}

	void LoadMainMenu()
	{
		// This scene name must be present in the build settings.
		Application.LoadLevel("MainMenu");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
