/*
 * Menu button handlers that load the "Demo" scene or quit the application.
 */
using UnityEngine;

public class menuUI : MonoBehaviour {
	
	public void Level1()
	{
		Application.LoadLevel("Demo");
	}

	
	public void Quit()
	{
		Application.Quit();
	}
}
