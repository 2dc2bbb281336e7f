using UnityEngine;

/// <summary>
/// Start menu; the play button swaps it for the level screen.
/// </summary>
public class MainScreen : MonoBehaviour
{
	public GameObject levelScreen;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void Action_BtnPlay()
	{
		levelScreen.SetActive(true);
		gameObject.SetActive(false);
	}
}
