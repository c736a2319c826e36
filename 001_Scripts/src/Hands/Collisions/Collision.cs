/*
 * Static slots, shared by every subclass instance, hold each hand's currently selected object.
 */
using UnityEngine;

public abstract class Collision : MonoBehaviour 
{
	/// <summary>
	/// Subclasses reset it to null once the right hand touches or points at nothing.
	/// </summary>
	public static GameObject goRightCollider = null; 
	public static GameObject goLeftCollider = null;
}
