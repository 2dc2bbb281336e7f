/*
 * When created, credits a headshot to the "God" object's dortatecUIHolder and rolls for a drop.
 * The int Random.Range(0,10) gives 0 to 9, so Item and Item2 both spawn on rolls 5 to 9, which is
 * half the time.
 */
using UnityEngine;

public class headlessRagDollUI : MonoBehaviour {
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
		god.Headshot();
		
		if(willIDrop >= 5 && willIDrop <= 10)
		{
			clone = Instantiate (Item, transform.position, transform.rotation) as Transform;
		}
		if(willIDrop >= 5 && willIDrop <= 10)
		{
			clone2 = Instantiate (Item2, transform.position, transform.rotation) as Transform;
		}
	}
	

}
