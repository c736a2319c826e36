using UnityEngine;

/// <summary>
/// Check the right and left raycasting
/// </summary>
public class Raycasting : Collision
{
	bool _bSelectingRight;
	bool _bSelectingLeft;
	/// <summary>
	/// Kept as a field and overwritten by every Raycast.
	/// </summary>
	RaycastHit _rhHit;

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		//Check if the raycast is colliding witch something
		if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out _rhHit) && _rhHit.collider.tag == "ElementSpawn")
		{
			//Change the color of the object when the ray is on
			if(_rhHit.collider.tag == "ElementSpawn")
			{
				//Check if the right ray is not on an object yet
				if(tag == "RightHand" && _rhHit.collider.gameObject != goRightCollider)
				{
					//Change the color
					if(goRightCollider)
					{
						//Change the color of the previous one
						goRightCollider.renderer.material.color = new Color(goRightCollider.renderer.material.color.r,
							goRightCollider.renderer.material.color.g,goRightCollider.renderer.material.color.b, 1f);	                                                                                                                           goRightCollider.renderer.material.shader = Shader.Find("Bumped Specular");
					}	

					//The object under the ray is the new right one
					goRightCollider = _rhHit.collider.gameObject;

					//Change color of tne new element
					_rhHit.collider.renderer.material.color = new Color(goRightCollider.renderer.material.color.r,
						goRightCollider.renderer.material.color.g,goRightCollider.renderer.material.color.b, 0.75f);
					
					// The colour is read from goRightCollider after it was set to the hit object,
					// so the RGB is kept and only the alpha drops to 0.75. The previous object was
					// restored first, because its reference is lost once the field is overwritten.
					_rhHit.collider.renderer.material.shader = Shader.Find("Transparent/Diffuse with Shadow");

					//Set this because the object is already have been change color
					//This is to change the coor back
					_bSelectingRight = true;
				}

				//Check if the left ray is not on an object yet
				else if(tag == "LeftHand" && _rhHit.collider.gameObject != goLeftCollider)
				{
					//Change the color
					if(goLeftCollider)
					{
						//Change the color of the previous one
						goLeftCollider.renderer.material.color = new Color(goLeftCollider.renderer.material.color.r,
							goLeftCollider.renderer.material.color.g,goLeftCollider.renderer.material.color.b, 1f);
						// This restores alpha 1 and the "Bumped Specular" shader that the spawn
						// scripts give every object.
						goLeftCollider.renderer.material.shader = Shader.Find("Bumped Specular");
					}	

					//The object under the ray is the new left one
					goLeftCollider = _rhHit.collider.gameObject;

					//Change color of tne new element
					_rhHit.collider.renderer.material.color = new Color(goLeftCollider.renderer.material.color.r,
						goLeftCollider.renderer.material.color.g,goLeftCollider.renderer.material.color.b, 0.75f);
					
					// The same order as the right hand applies: restore the old object, then
					// reassign, then tint the new one.
					_rhHit.collider.renderer.material.shader = Shader.Find("Transparent/Diffuse with Shadow");

					//Set this because the object is already have been change color
					//This is to change the coor back
					_bSelectingLeft = true;
				}
			}
		}
		//Change color to normal
		else
		{			
			//When the right ray stop to collide with an element
			if(tag == "RightHand" && goRightCollider)
			{
				//Change color with different properties
				goRightCollider.renderer.material.color = new Color(goRightCollider.renderer.material.color.r,
					goRightCollider.renderer.material.color.g,goRightCollider.renderer.material.color.b, 1f);
				// Reached when the ray hits nothing or hits a non-ElementSpawn object. Nulling the
				// static field also clears any selection that HandCollision set for this hand.
				goRightCollider.renderer.material.shader = Shader.Find("Bumped Specular");

				//Set to null because the object is colored with color and custom shader
				goRightCollider = null;
			}	  

			//When the left ray stop to collide with an element
			if(tag == "LeftHand" && goLeftCollider)
			{	
				//Change color with different properties
				goLeftCollider.renderer.material.color = new Color(goLeftCollider.renderer.material.color.r,
					goLeftCollider.renderer.material.color.g,goLeftCollider.renderer.material.color.b, 1f);
				goLeftCollider.renderer.material.shader = Shader.Find("Bumped Specular");

				//Set to null because the object is colored with color and custom shader
				goLeftCollider = null;
			}

			//Notify that there are no more element selected
			if(tag == "RightHand") _bSelectingRight = false;
			if(tag == "LeftHand") _bSelectingLeft = false;
		}
	}
}
