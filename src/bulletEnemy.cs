/*
 * On any collision, spawns explosionPrefab at the first contact point with its up axis along the
 * surface normal. When a Player-tagged object is hit, it takes 2 health from the "God" object's
 * dortatecUIHolder, then destroys itself.
 */
using UnityEngine;

public class bulletEnemy : MonoBehaviour {
	public GameObject godObj;
	public dortatecUIHolder god;
	public Transform explosionPrefab;
	
	// Use this for initialization
	void Start () {
		godObj = GameObject.Find("God");
	}
	
	void OnCollisionEnter(Collision collision) {
		ContactPoint contact = collision.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Vector3 position = contact.point;
		Instantiate(explosionPrefab, position, rotation);
		if(collision.gameObject.tag == "Player")
		{
			god = godObj.GetComponent<dortatecUIHolder>();
			god.health -= 2;
		}
		Destroy(gameObject);
	}
}
