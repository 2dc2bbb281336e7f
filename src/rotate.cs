using UnityEngine;

public class rotate : MonoBehaviour {
	public int speed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.up * speed * Time.deltaTime);
		Quaternion temp = transform.rotation;
		// Zeroing a quaternion component without normalising leaves a scaled rotation, so the tilt
		// only looks flattened.
		temp.x = 0;
		transform.rotation = temp;
		
	}
	
	void LateUpdate()
	{
	}
}
