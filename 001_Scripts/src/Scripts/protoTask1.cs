/*
 * Prototype task built on Task. It initializes through InitTask, lets the keyboard move and tilt
 * the "protoKey" object, and removes an object from a hand when that hand's collider is validated.
 * The inherited _bSelectingRight and _bSelectingLeft flags keep selection to one pass per hand.
 */
using UnityEngine;

public class protoTask1 : Task {

	GameObject key;

	// Use this for initialization
	void Start () {
		InitTask();
	
		Debug.Log("Task4 : hydra is " + VariablesManipulation.bRazerHydra);
	}
	
	// Update is called once per frame
	void Update () {
		// Looked up by name every frame; if no "protoKey" object exists, goKey is null and
		// pressing any of the keys below throws.
		GameObject goKey = GameObject.Find("protoKey");
		
		base.Update();
		
		// Moves 0.003 units per frame, not per second, so speed scales with frame rate. The z and
		// s keys step along z, q and d along x, and a tilts 0.1 degrees about x.
		if(Input.GetKey("z")){
			goKey.transform.position = new Vector3(goKey.transform.position.x, goKey.transform.position.y, goKey.transform.position.z +0.003f);
		}
		if(Input.GetKey("q")){
			goKey.transform.position = new Vector3(goKey.transform.position.x -0.003f, goKey.transform.position.y, goKey.transform.position.z);
		}
		if(Input.GetKey("d")){
			goKey.transform.position = new Vector3(goKey.transform.position.x +0.003f, goKey.transform.position.y, goKey.transform.position.z);
		}
		if(Input.GetKey("s")){
			goKey.transform.position = new Vector3(goKey.transform.position.x, goKey.transform.position.y, goKey.transform.position.z -0.003f);
		}
		if(Input.GetKey("a")){
			goKey.transform.Rotate(new Vector3(0.1f,0,0));
		}
		
		//Si on trouve la bonne clé
		if(Collision.goRightCollider && Interface.getValidateRight() && !_bSelectingRight)
		{
			// Drops the object from the right hand's collision list, then destroys it through
			// PopObjectTask1. Setting the flag stops this from repeating on later frames while the
			// flag stays true.
			HandCollision.RemoveObjectRightList();
			PopObjectTask1.DestroyListObject(Collision.goRightCollider);
			_bSelectingRight = true;
		}
		if(Collision.goLeftCollider && Interface.getValidateLeft() && !_bSelectingLeft)
		{
			HandCollision.RemoveObjectLeftList();
			PopObjectTask1.DestroyListObject(Collision.goLeftCollider);
			_bSelectingLeft = true;
		}
	}
	
	
	/// <summary>
	/// State 1 makes the object half transparent with alpha 0.5. States 0 and any other value
	/// restore the opaque shader with alpha 1, and RGB is always kept.
	/// </summary>
	public override void ChangeColor(GameObject goObject, int iEtat)
	{
		switch(iEtat)
		{
			case 0:
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.renderer.material.color = new Color(goObject.renderer.material.color.r, goObject.renderer.material.color.g, goObject.renderer.material.color.b, 1);
			break;
			case 1:
				goObject.renderer.material.shader = Shader.Find("Transparent/Diffuse with Shadow");
				goObject.renderer.material.color = new Color(goObject.renderer.material.color.r, goObject.renderer.material.color.g, goObject.renderer.material.color.b, 0.5f);
			break;
			default:
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.renderer.material.color = new Color(goObject.renderer.material.color.r, goObject.renderer.material.color.g, goObject.renderer.material.color.b, 1);
			break;
		}
	}
}
