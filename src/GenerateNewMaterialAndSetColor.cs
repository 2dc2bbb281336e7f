using UnityEngine;

/// <summary>
/// Gives the renderer its own material copy through the material property and tints it.
/// </summary>
public class GenerateNewMaterialAndSetColor : MonoBehaviour {

	public Color colorToSet;
	// Use this for initialization
	void Start () 
	{
		renderer.material.color = colorToSet;
	}
}
