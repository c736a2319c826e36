/*
 * Runs a one-axis transfer task. Start places the Start marker and the Object at minus d on x and
 * the End marker at plus d, with d scaled from VariablesManipulation.task5Distance. In controlled
 * mode the right hand is pinned to y 0.05 and z 0, and a held collider follows only the hand's x,
 * which keeps motion on a line. The task is over once objectArrived, written only through
 * acknowledgeCollision, is true and neither hand is selecting. Update then sets the pause and end
 * flags and runs the same guarded save as Task4.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class Task5 : Task {

    public Color[] colors;

	bool startRight;
	DateTime _tsStartLeft;
	DateTime _tsStartRight;
	private bool oldCatchButtonState = false;
	private Vector3 oldHandRotState = new Vector3();
	private Vector3 oldKeyRotState = new Vector3();
	private bool objectArrived = false;

	/// <summary>
	/// These goal bounds are declared, but isTaskOver here checks only objectArrived.
	/// </summary>
	public Vector3 targetPosS = new Vector3(0.0035f, 0.088f, 0.17f);
	public Vector3 targetPosE = new Vector3(0.0092f, 0.102f, 0.243f);
	public Vector3 targetRotS = new Vector3(355, 355, 355);
	public Vector3 targetRotE = new Vector3(5, 5, 5);
	
	private bool thisFrame = true;	

	void Start()
    {
		InitTask();

        // Example: task5Distance 10 gives d = 0.04, so Object starts at (-0.04, 0.1, 0.09) and End
        // sits at (0.04, 0.1, 0.09), 0.08 apart.
        float iLocDistance = 0.004f * VariablesManipulation.task5Distance;
        GameObject goStart = GameObject.Find("Start");
        goStart.transform.position = new Vector3(-iLocDistance,0.1f,0.09f);
        GameObject goObject = GameObject.Find("Object");
        goObject.transform.position = new Vector3(-iLocDistance, 0.1f, 0.09f);
        GameObject goEnd = GameObject.Find("End");
        goEnd.transform.position = new Vector3(iLocDistance, 0.1f, 0.09f);
	}

	/// <summary>
	/// Uses the same state mapping as Task4, but the transparent state has alpha 0.8 and the opaque
	/// states set alpha 1 explicitly.
	/// </summary>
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
		
		// This runs before the save step, so an end flag set here is seen by that step in the same
		// frame.
		if(isTaskOver())
		{
			Task.setPause(true);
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

        // Saving proceeds only once every avatar child's SavePosition writer is null or has no
        // base stream.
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
                break;
            case VariablesManipulation.autoOrControlled.controlled:
                //La main gauche de la cage de mercator suit le point le plus haut du curseur
                Vector3 leftHandVect = GameObject.FindWithTag("RightHand").transform.position;
                // Overwrites the tracked hand position each frame and drops its y and z, so only x
                // carries input.
                GameObject.FindWithTag("RightHand").transform.position = new Vector3(leftHandVect.x, 0.05f, 0);
                //Le cursor suit la cage de mercator, est il à gauche ou à droite ?
                Debug.Log(Interface.getSelectingRight());
		        // Only x is copied, so the held object's y and z stay where Start put them.
		        if (Collision.goRightCollider && Interface.getSelectingRight() )
                {
                    Collision.goRightCollider.transform.position = new Vector3(GameObject.FindWithTag("RightHand").transform.position.x, Collision.goRightCollider.transform.position.y, Collision.goRightCollider.transform.position.z);
                }
		        if (Collision.goLeftCollider && Interface.getSelectingLeft() )
                {
                    // The left collider follows the LeftHand x, which is not flattened the way the
                    // right hand is.
                    Collision.goLeftCollider.transform.position = new Vector3(GameObject.FindWithTag("LeftHand").transform.position.x, Collision.goLeftCollider.transform.position.y, Collision.goLeftCollider.transform.position.z);
                }
                break;
            default:
                break;
            
		}
        //Gestion de la désélection de l'objet
		if(!Interface.getValidateRight())
		{
			// Selection is cleared whenever validation for that hand is off.
			_bSelectingRight = false;
		}
		if(!Interface.getValidateLeft())
		{
			_bSelectingLeft = false;
		}

	}

	bool isTaskOver()
	{
        Debug.Log("Collision : "+objectArrived + Interface.getSelectingRight() + Interface.getSelectingLeft());
		// Arrival alone is not enough: both hands must also have released the object.
		if(objectArrived && !Interface.getSelectingRight() && !Interface.getSelectingLeft())
		{
            Debug.Log("You Won !");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stores the latest collision state; a false call clears arrival, so the task no longer counts
	/// as complete.
	/// </summary>
	private void acknowledgeCollision(bool collision)
	{
		objectArrived = collision;
	}
}
