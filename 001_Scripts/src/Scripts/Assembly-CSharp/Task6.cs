/*
 * Runs a sequential touch task on a ring of target spheres. Start clones the Object into
 * task6NbSpheres spheres on a circle around it and marks one random sphere as the target. It then
 * turns the original into the draggable piece, constrained to its plane. In controlled mode,
 * Update drags a held collider with the hand in x and y. When objectArrived is true while the
 * Object is held, the target sphere is destroyed and the next surviving sphere across the ring
 * becomes the target. isTaskOver ends the task once no sphere remains, and the end flag then
 * triggers the same guarded save as the other tasks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class Task6 : Task {

	public Color[] colors;

    bool startRight;
    DateTime _tsStartLeft;
    DateTime _tsStartRight;
    private bool oldCatchButtonState = false;
    private Vector3 oldHandRotState = new Vector3();
    private Vector3 oldKeyRotState = new Vector3();
	/// <summary>
	/// Ring of clones; entries read as null after Destroy, and both the target search and
	/// isTaskOver rely on that.
	/// </summary>
	private GameObject[] tabSpheres;
	/// <summary>
	/// x and y only hold ring coordinates while Start builds the ring.
	/// </summary>
	private double x;
	private double y = 0.6f;
	private double pi = 3.14159;
	private int currentSphere;
	private bool objectArrived = false;

	void Start()
    {
        InitTask();
		tabSpheres = new GameObject[VariablesManipulation.task6NbSpheres];
		GameObject goObject = GameObject.Find("Object");
		// Uniform scale from a percentage: task6SizeSpheres 100 gives 0.05 and 50 gives 0.025; it
		// is set before cloning, so every sphere shares it.
		goObject.transform.localScale = new Vector3 (0.05f*VariablesManipulation.task6SizeSpheres/100,0.05f*VariablesManipulation.task6SizeSpheres/100,0.05f*VariablesManipulation.task6SizeSpheres/100);
		for(int i = 0 ; i < VariablesManipulation.task6NbSpheres ; i++)
		{
			// Sphere i sits at angle 2πi/n on a circle of radius 0.125 around Object; with n = 4
			// the spheres land at 0, 90, 180 and 270 degrees.
			x = goObject.transform.position.x + Math.Cos(2.0 * pi * i / VariablesManipulation.task6NbSpheres)*0.125;
			y = goObject.transform.position.y + Math.Sin(2.0 * pi * i / VariablesManipulation.task6NbSpheres)*0.125;
			Debug.Log("i" + i + " = (" + x + " ; " + y + ") -" + (360 * i/VariablesManipulation.task6NbSpheres) + " degres-");
            // Clones are made before the tag, colour and constraints below are applied to the
            // original, so the spheres keep the original's earlier tag.
            tabSpheres[i] = (GameObject)Instantiate(goObject, new Vector3((float)x, (float)y, 0.1f), Quaternion.identity);
			tabSpheres[i].AddComponent<collisionTask6>();
			tabSpheres[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f);
		}
		goObject.transform.tag = ("ElementSpawn");
		goObject.renderer.material.color = new Color(0.06666667f, 0.8235294f, 0.8235294f, 0.7372549f);
		// Locking rotation and z keeps the dragged piece on the plane of the ring.
		goObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		// Random.Range with int bounds excludes the upper bound, so any index from 0 to n-1 can be
		// picked.
		currentSphere = UnityEngine.Random.Range(0, tabSpheres.Length);
		tabSpheres [currentSphere].renderer.material.color = new Color (0.47058824f, 0.0f, 0.0f);
	}
	
	public override void ChangeColor(GameObject goObject, int iEtat)
	{
		switch (iEtat)
		{
		case 0 :
			goObject.renderer.material.shader = Shader.Find ("Bumped Specular");
			goObject.renderer.material.color = new Color (goObject.renderer.material.color.r, goObject.renderer.material.color.g, goObject.renderer.material.color.b, 1f);
			break;
		case 1 :
			goObject.renderer.material.shader = Shader.Find ("Transparent/Diffuse with Shadow");
			goObject.renderer.material.color = new Color (goObject.renderer.material.color.r, goObject.renderer.material.color.g, goObject.renderer.material.color.b, 0.8f);
			break;
		default :
			goObject.renderer.material.shader = Shader.Find ("Bumped Specular");
			goObject.renderer.material.color = new Color (goObject.renderer.material.color.r, goObject.renderer.material.color.g, goObject.renderer.material.color.b, 1f);
			break;
		}
	}
	
	
	// Update is called once per frame
	void Update()
	{
		base.Update();
		if(isTaskOver())
		{
			// Unlike Task4 and Task5, only the end flag is set here; pause is left unchanged.
			Task.setEndTask(true);
		}
		
		if (Application.loadedLevelName != VariablesManipulation.sSceneName)
		{
			Application.LoadLevel(VariablesManipulation.sSceneName);
		}
		
		// Check if timer should start
		if (Interface.getInterfaceInit() && !_timerActive)
		{
			this.StartTimer();
		}
		
		List<StreamWriter> tabSWs = new List<StreamWriter>();
		foreach (Transform objectTransform in _avatar.transform)
		{
			tabSWs.Add(objectTransform.gameObject.GetComponent<SavePosition>().sw);
		}
		bool bCanSave = true;
		foreach (StreamWriter sw in tabSWs)
		{
			if (sw != null && sw.BaseStream != null)
			{
				bCanSave = false;
			}
		}
		
		if (Task.getEndTask() && !VariablesManipulation.AlreadySave() && bCanSave)
		{
			
			StartCoroutine(VariablesManipulation.WaitSeconds(5, "Configuration"));
			VariablesManipulation.AddData("Number Of Objects In Scene;" + VariablesManipulation.iNbObjects);
			VariablesManipulation.AddData("Time Before End Of Task;" + sTime);
			VariablesManipulation.AddData("Time;" + Interface.sTime);
			SavePositionData();
			VariablesManipulation.Save();
		}
		
		//Gestion de la fixation de l'objet à l'avatar (fixation sur la main par exemple)
		switch(VariablesManipulation.objectAttachementType)
        {
            case VariablesManipulation.autoOrControlled.auto:
                Debug.Log("auto");
                // In auto mode, every frame that has a touched collider runs the matching
                // HandCollision removal.
                if (Collision.goRightCollider)
                {
                    HandCollision.RemoveObjectRightList();
                }
                if (Collision.goLeftCollider)
                {
                    HandCollision.RemoveObjectLeftList();
                }
                break;
            case VariablesManipulation.autoOrControlled.controlled:
                bool bIsControlled = false;
		        // The right hand takes precedence, and the left collider moves only when the right
		        // is not holding; z is fixed at 0.1, the ring's depth.
		        if (Collision.goRightCollider && Interface.getSelectingRight())
                {
                    Collision.goRightCollider.transform.position = new Vector3(GameObject.FindWithTag("RightHand").transform.position.x, GameObject.FindWithTag("RightHand").transform.position.y, 0.1f);
                    bIsControlled = true;
                } 
                else if (Collision.goLeftCollider && Interface.getSelectingLeft() )
                {
                    Collision.goLeftCollider.transform.position = new Vector3(GameObject.FindWithTag("LeftHand").transform.position.x, GameObject.FindWithTag("LeftHand").transform.position.y, 0.1f);
                    bIsControlled = true;
                }
                // The target advances only when arrival was reported while a selecting hand holds
                // the collider named Object.
                if(objectArrived && ((Collision.goRightCollider != null && Collision.goRightCollider.name == "Object" && Interface.getSelectingRight())
                    || (Collision.goLeftCollider != null && Collision.goLeftCollider.name == "Object" && Interface.getSelectingLeft()) ))
                {
                    Destroy(tabSpheres[currentSphere]);
                    do
                    {
                        // Steps n/2+1 indices, plus one more when n mod 4 is 2, and skips
                        // destroyed entries. For n = 8 the step is 5, giving 0,5,2,7,4,1,6,3; for
                        // n = 6 it is also 5, giving 0,5,4,3,2,1.
                        currentSphere = (currentSphere + tabSpheres.Length / 2+ 1 + (tabSpheres.Length % 4 == 2 ? 1 : 0)) % tabSpheres.Length;
                    } while (tabSpheres[currentSphere] == null); //on change de sphére cible
                    tabSpheres[currentSphere].renderer.material.color = new Color(0.47058824f, 0.0f, 0.0f);
                    // Cleared so that the next target needs a fresh collision report.
                    objectArrived = false;
                }
                
                break;
            default:
                break;

        }
		//Gestion de la désélection de l'objet
		if(!Interface.getValidateRight())
		{
			_bSelectingRight = false;
		}
		if(!Interface.getValidateLeft())
		{
			_bSelectingLeft = false;
		}
		
	}
	
	/// <summary>
	/// Sets the flag that Update reads when deciding whether to advance the target.
	/// </summary>
	private void acknowledgeCollision(bool collision)
	{
		objectArrived = collision;
	}

	bool isTaskOver()
	{
		// Counts surviving spheres; Unity's == treats destroyed objects as null, so the count
		// drops once the Destroy from Update takes effect at frame end.
		int iNbSpheres = 0;
		foreach(GameObject go in tabSpheres)
		{
			if(go != null)
			{
                iNbSpheres++;
			}
		}
		if(iNbSpheres == 0)
		{
            Debug.Log("You Won !");
			return true;
		}
		return false;
	}
}
