/*
 * When created, credits a kill to the "God" object's dortatecUIHolder and rolls an int from 0 to
 * 9. Item spawns on 8 or 9 and Item2 on 9, so a roll of 9 drops both.
 */
using UnityEngine;

public class ragdollUI : MonoBehaviour {
	public GameObject Item;
	public GameObject Item2;
	public GameObject godObj;
	public dortatecUIHolder god;
	public float willIDrop;
	
	private Transform clone2;
	
	private Transform clone;
	
	// Use this for initialization
	void Start () {
		willIDrop = Random.Range(0,10);
		godObj = GameObject.Find("God");
		god = godObj.GetComponent<dortatecUIHolder>();
		god.killshot();
		if(willIDrop >= 8 && willIDrop <= 9)
		{
			clone = Instantiate (Item, transform.position, transform.rotation) as Transform;
		}
		if(willIDrop >= 9 && willIDrop <= 10)
		{
			clone2 = Instantiate (Item2, transform.position, transform.rotation) as Transform;
		}
	}
	

}
