/*
 * Moves a ball in a random direction in the XY plane, bouncing off colliders it raycasts into.
 * Once hit, a ball leaves GameLogic's shared list, adds a point, grows towards newScale and then
 * polls the remaining balls, hitting any it touches so hits spread in a chain. Two seconds later
 * it shrinks to zero, and a second after that it stops polling and leaves the totalInflated count.
 */
using UnityEngine;
using System.Collections.Generic;

public class NeonBallController : MonoBehaviour
{
	private Vector3 directionOfMovement;
	
	private float myScale;
	[HideInInspector]
	public Transform myTransform;
	
	public bool doScale;
	
	public static int totalInflated = 0;
	
	private Vector3 targetScale;
	private float targetScaleSpeed;
	
	void Start ()
	{
		directionOfMovement = Random.onUnitSphere;
		// z is zeroed without renormalising, so each ball's speed varies with the XY length that
		// is left.
		directionOfMovement.z = 0;
		
		myScale = transform.localScale.x;
		myTransform = transform;
		doScale = false;
		
	}
	
	public void Hitted()
	{
		totalInflated++;
		doScale = true;
		GameLogic.instance.allNeonBallControllers.Remove(this);
		GameLogic.instance.currentScore++;
		targetScale = Vector3.one * GameLogic.instance.newScale;
		targetScaleSpeed = 3;
		Invoke("Squeeze",2f);
		// A zero-delay Invoke runs Check on the next frame, not inside the caller's loop.
		Invoke("Check", 0.0f);
		
	}
	
	public void Squeeze()
	{
		targetScale = Vector3.zero;
		targetScaleSpeed = 10;
		Invoke("DisableMe",1f);
	}
	
	void DisableMe()
	{
		CancelInvoke("Check");
		totalInflated--;
	}
	
	void Check()
	{
		List<NeonBallController> allNeonBallControllers = GameLogic.instance.allNeonBallControllers;
		
		Vector3 lPos = myTransform.position;
		
		for (int i = 0; i < allNeonBallControllers.Count; i++)
		{
			Vector3 rPos = allNeonBallControllers[i].myTransform.position;
			
			// Squared 2D distance is compared with the squared sum of half scales: scales 2 and 1
			// touch within 1.5, which is 2.25 squared.
			float sqrDistance = Mathf.Pow (rPos.x - lPos.x, 2f) + Mathf.Pow (rPos.y - lPos.y, 2f);
			
			float sqrTouchDistance = Mathf.Pow ((myTransform.localScale.x +allNeonBallControllers[i].myTransform.localScale.x) * 0.5f, 2f);
			
			if (sqrDistance <= sqrTouchDistance)
			{
				allNeonBallControllers[i].Hitted();
				// Hitted removes that ball from the list, so the next one now sits at i.
				i--;
			}
			
		}
		
		Invoke("Check", Random.Range(0f, 0.05f));
	}
	
	void Update ()
	{
		if (!GameLogic.instance)
				return;
		
		if (!doScale)
		{
			myTransform.Translate(directionOfMovement * Time.deltaTime * GameLogic.instance.ballsSpeed);
			
			RaycastHit hit;
			if (Physics.Raycast(myTransform.position, directionOfMovement, out hit, myScale))
			{
				directionOfMovement = Vector3.Reflect(directionOfMovement, hit.normal);
			}
			
		}
		else
		{
			myTransform.localScale = Vector3.Slerp(myTransform.localScale, targetScale, Time.deltaTime * targetScaleSpeed);
		}
	}
	
}
