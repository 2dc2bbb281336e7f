/*
 * Places the Left and Right markers at the screen edges, with half-width aspect × 5 (16:9 gives
 * ±8.89), and passes the ±width and fixed ±5 height limits to GameLogic.
 */
using UnityEngine;

public class BoundsResize : MonoBehaviour {

	public Transform Left;
	public Transform Right;
	
	public void FindBounds(){
		float aspect = (float)Screen.width / Screen.height;
		float w = 0.5f * aspect * 10;
		Left.transform.localPosition = new Vector3(-w,0,0);
		Right.transform.localPosition = new Vector3(w,0,0);
		GameLogic.instance.minMaxHorizontal = new Vector2(-w,w);
		GameLogic.instance.minMaxVertical = new Vector2(-5 , 5);
	}
}
