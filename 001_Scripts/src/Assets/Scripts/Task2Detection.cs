/*
 * Finds the destination that matches the object this component sits on. Candidates tagged
 * ElementDestination qualify only if three things match this object: their world X and Z scale
 * rounded to hundredths, their collider type, and their exact material RGB. Among the qualifying
 * destinations, the one nearest in the horizontal XZ plane wins. Start removes the component from
 * destination objects, so only objects being placed keep it.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Classe qui gere les collisions des objets soumis a la tache 2
/// </summary>
public class Task2Detection : MonoBehaviour
{

	/// <summary>
	/// Returns null and logs an error when no destination qualifies.
	/// </summary>
	public GameObject findNearestDestinationObject()
	{
		List<GameObject> listObject=new List<GameObject>();
		
		GameObject[] goArray = GameObject.FindGameObjectsWithTag ("ElementDestination");
		
		for(int i=0;i<goArray.Length;i++)
		{
			// Scales are compared as hundredths, so 0.503 and 0.498 both round to 50 and match.
			// This object's scale is the product of its ancestors' local scales and its own.
			if(Mathf.RoundToInt(goArray[i].transform.lossyScale.x*100)==Mathf.RoundToInt(GetParentScale().x*transform.localScale.x*100))
			{
				if(Mathf.RoundToInt(goArray[i].transform.lossyScale.z*100)==Mathf.RoundToInt(GetParentScale().z*transform.localScale.z*100))
				{
					if(goArray[i].GetComponent<Collider>().GetType()==this.GetComponent<Collider>().GetType())
					{
						// Exact float comparison of red, green and blue; alpha is ignored, so a
						// half-transparent object can still match an opaque destination.
						if(goArray[i].renderer.material.color.r==this.renderer.material.color.r)
						{
							if(goArray[i].renderer.material.color.g==this.renderer.material.color.g)
							{
								if(goArray[i].renderer.material.color.b==this.renderer.material.color.b)
								{
									listObject.Add(goArray[i]);			
								}
							}
						}
					}
				}
			}
		}
		
		if(listObject.Count==0)
		{
			Debug.LogError("No object destination found");
			return null;
		}
		else
		{
			GameObject goNearest=listObject[0];
			
			// Seeded with the first candidate; the strict comparison below keeps the earliest
			// candidate on ties, and height (Y) is ignored.
			float deltaX=Mathf.Abs (this.transform.position.x - listObject[0].transform.position.x);
			float deltaZ=Mathf.Abs (this.transform.position.z - listObject[0].transform.position.z);
			
			float distance=Mathf.Sqrt (deltaX * deltaX + deltaZ * deltaZ);
			
			for(int i=0;i<listObject.Count;i++)
			{
				
				deltaX=Mathf.Abs (this.transform.position.x - listObject[i].transform.position.x);
				deltaZ=Mathf.Abs (this.transform.position.z - listObject[i].transform.position.z);
				
				if(Mathf.Sqrt (deltaX * deltaX + deltaZ * deltaZ)<distance)
				{
					distance=Mathf.Sqrt (deltaX * deltaX + deltaZ * deltaZ);
					goNearest=listObject[i];
				}
			}
			
			return goNearest;
		}
	}



	// Use this for initialization
	void Start ()
	{
		// Destination objects drop this component at start.
		if(this.tag=="ElementDestination")
		{
			DestroyImmediate(this.GetComponent<Task2Detection>());
		}
	}
	/// <summary>
	/// Multiplies the local scales of all ancestors, e.g. a parent of 2 under a grandparent of 0.5
	/// gives 1 on that axis; with no parent the result is Vector3.one.
	/// </summary>
	Vector3 GetParentScale()
	{
		Vector3 result=Vector3.one;
		Transform parent=null;
		if(transform.parent)
		{
			parent=transform.parent;
		}
		while(parent)
		{
			result.x*=parent.localScale.x;
			result.y*=parent.localScale.y;
			result.z*=parent.localScale.z;
			parent = parent.parent;
		}
		return result;
	}
}
