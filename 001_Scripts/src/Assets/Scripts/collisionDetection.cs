/*
 * Trigger relay: when a collider named "Object" enters or leaves this object's trigger, it sends
 * acknowledgeCollision with true or false to the "Main Camera" object.
 */
using UnityEngine;

public class collisionDetection : MonoBehaviour
{
	void Start()
	{
	
	}

	void Update()
	{
	}

	void OnTriggerEnter( Collider collider )
	{
        Debug.Log("collIN");

		if(collider.name == "Object")
			GameObject.Find("Main Camera").SendMessage("acknowledgeCollision", true);

	}

	void OnTriggerExit( Collider collider )
	{
		Debug.Log("collOUT");

		if(collider.name == "Object")
			GameObject.Find("Main Camera").SendMessage("acknowledgeCollision", false);
	}


}
