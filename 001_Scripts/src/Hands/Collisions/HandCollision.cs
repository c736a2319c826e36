using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Check a collision using the capsule of the hands
/// </summary>
public class HandCollision : Collision
{
	public HandCollision() {} 

	/// <summary>
	/// Static, so all HandCollision instances share these lists; the hand's tag picks which one it
	/// writes to.
	/// </summary>
	private static List<Transform> _lRightCollider = new List<Transform>();
	private static List<Transform> _lLeftCollider = new List<Transform>();

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		//Check if the right hand is not on an object
		if(_lRightCollider.Count == 0)
			goRightCollider = null;

		//Check if the left hand is not on an object
		if(_lLeftCollider.Count == 0) 
			goLeftCollider = null;
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="collider">The collider which enter in the trigger.</param>
	void OnTriggerEnter(Collider collider)
	{
		//Verif this is the right tag
		if(collider.tag == "ElementSpawn")
		{
			//Set in the right list the good element
			if(tag == "RightHand") _lRightCollider.Add(collider.gameObject.transform);
			// Add does not check for duplicates, and the later Remove drops only one occurrence.
			if(tag == "LeftHand") _lLeftCollider.Add(collider.gameObject.transform);
		}
		else Debug.Log("hand entered " + collider.tag);
	}

	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name="collider">The collider which exit the trigger.</param>
	void OnTriggerExit(Collider collider)
	{
		//Verify this is the right tag
		if(collider.tag == "ElementSpawn")
		{
			//Change back the color
			Camera.main.GetComponent<Task>().ChangeColor(collider.gameObject, 0);

			//Remove this object from the right list
			if(tag == "RightHand") _lRightCollider.Remove(collider.gameObject.transform);
			// The selection fields are not cleared here; Update clears them only once the matching
			// list is empty.
			if(tag == "LeftHand") _lLeftCollider.Remove(collider.gameObject.transform);
		}
	}

	/// <summary>
	/// Raises the trigger stay event.
	/// </summary>
	/// <param name="collider">The collider which stay in the trigger.</param>
	void OnTriggerStay(Collider collider)
	{
		//Verif this is the right tag
		if(collider.tag == "ElementSpawn")
		{	
			//Check if this element was already affected by this hand
			int iRender = RenderObject(gameObject, collider.gameObject);
			// Runs every frame the element stays in the trigger, so its colour follows the current
			// closest/not-closest result. A value of -1, from a hand with neither tag, is passed
			// on as is.
			Camera.main.GetComponent<Task>().ChangeColor(collider.gameObject, iRender);

			//Verif if this is the closest element
			//0 = not closest
			//1 = closest
			if(iRender == 1)
			{
				//Set the global variable
				if(gameObject.tag == "LeftHand")goLeftCollider = collider.gameObject;
				// The selection can keep pointing at an element that has left the trigger while
				// other elements remain in the list.
				if(gameObject.tag == "RightHand")goRightCollider = collider.gameObject;
			}	
		}
	}

	/// <summary>
	/// Renders the object.
	/// </summary>
	/// <returns>The object.</returns>
	/// <param name="goInterface">The hand.</param>
	/// <param name="goElementCollided">The object in collision.</param>
	private int RenderObject(GameObject goInterface, GameObject goElementCollided)
	{
		// Squared distances are compared throughout, which keeps the same order as real distances.
		float fDist = CalculDistance(goInterface, goElementCollided);
		
		//Right hand
		if(goInterface.tag == "RightHand")
		{
			foreach(Transform collider in _lRightCollider) 
			{
				// A destroyed object compares equal to null in Unity, so entries for it are
				// skipped.
				if(collider != null)
				{
					//Another element is closer
					float fTmpDist = CalculDistance(goInterface, collider.gameObject);
					// The comparison is strict, so elements at equal distance each return 1. The
					// last one handled in OnTriggerStay then becomes the selection.
					if (fTmpDist < fDist)
					{
						return 0;
					}
				}
			}

			//This is the closest element
			return 1;
		}

		//Left hand
		if(goInterface.tag == "LeftHand")
		{
			foreach(Transform collider in _lLeftCollider) 
			{
				if(collider != null)
				{
					//Another element is closer
					float fTmpDist = CalculDistance(goInterface, collider.gameObject);
					if (fTmpDist < fDist)
					{
						return 0;
					}
				}
			}		
			
			//This is the closest element
			return 1;
		}

		//Error
		return -1;
	}

	/// <summary>
	/// Calculs the squared distance.
	/// </summary>
	/// <returns>The squared distance.</returns>
	/// <param name="goObject1">Go object1.</param>
	/// <param name="goObject2">Go object2.</param>
	private float CalculDistance(GameObject goObject1, GameObject goObject2)
	{
		// For offsets (1,2,2) this returns 9, not 3. There is no square root, since only
		// comparisons use it.
		float dx = goObject1.transform.position.x-goObject2.transform.position.x;
		float dy = goObject1.transform.position.y-goObject2.transform.position.y;
		float dz = goObject1.transform.position.z-goObject2.transform.position.z;
		return (dx*dx+dy*dy+dz*dz);
	}

	/// <summary>
	/// Removes the current right element from the right list.
	/// </summary>
	public static void RemoveObjectRightList()
	{
		//This is another method to destroy object because it causes problem with the hand's kit
		_lRightCollider.Remove(goRightCollider.transform);
	}

	/// <summary>
	/// Removes the current left element from the left list.
	/// </summary>
	public static void RemoveObjectLeftList()
	{
		//This is another method to destroy object because it causes problem with the hand's kit
		_lLeftCollider.Remove(goLeftCollider.transform);
	}
}
