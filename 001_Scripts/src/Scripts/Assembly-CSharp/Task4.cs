/*
 * Runs a placement task in which the scene object named protoKey must end up inside a fixed
 * position box with near-zero rotation while neither hand is selecting. Each frame, Update first
 * tests that goal through isTaskOver. On success it sets the shared pause and end flags, which
 * OnGUI and the save step then read. Update then nudges protoKey from the keyboard, keeps the
 * configured scene loaded, starts the timer once the interface is ready, and writes results after
 * the task ends. In controlled mode it also snaps a held object onto the matching hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class Task4 : Task {

    public Color[] colors;

    bool startRight;
    DateTime _tsStartLeft;
    DateTime _tsStartRight;
    private bool oldCatchButtonState = false;
    private Vector3 oldHandRotState = new Vector3();
    private Vector3 oldKeyRotState = new Vector3();

    /// <summary>
    /// Lower and upper corners of the goal box in world units; isTaskOver compares strictly, so a
    /// position exactly on either corner does not count.
    /// </summary>
    public Vector3 targetPosS = new Vector3(0.0035f, 0.088f, 0.17f);
    public Vector3 targetPosE = new Vector3(0.0092f, 0.102f, 0.243f);
    /// <summary>
    /// Rotation bounds in degrees: eulerAngles lie in 0 to 360, so an axis passes when it is above
    /// 355 or below 5, that is, within 5 degrees of zero; 358 passes and 10 fails.
    /// </summary>
    public Vector3 targetRotS = new Vector3(355, 355, 355);
    public Vector3 targetRotE = new Vector3(5, 5, 5);

    private bool thisFrame = true;	

    void Start()
    {
        InitTask();
    }

    /// <summary>
    /// State 0 and any unknown state give opaque Bumped Specular, and state 1 switches to a
    /// transparent shader at alpha 0.5; the current RGB is kept in both cases, and the
    /// three-argument Color resets alpha to 1.
    /// </summary>
    public override void ChangeColor(GameObject goObject, int iEtat)
    {
        switch (iEtat)
        {
            case 0 :
                goObject.renderer.material.shader = Shader.Find ("Bumped Specular");
                goObject.renderer.material.color = new Color (goObject.renderer.material.color.r, goObject.renderer.material.color.g, goObject.renderer.material.color.b);
                break;
            case 1 :
                goObject.renderer.material.shader = Shader.Find ("Transparent/Diffuse with Shadow");
                goObject.renderer.material.color = new Color (goObject.renderer.material.color.r, goObject.renderer.material.color.g, goObject.renderer.material.color.b, 0.5f);
                break;
            default :
                goObject.renderer.material.shader = Shader.Find ("Bumped Specular");
                goObject.renderer.material.color = new Color (goObject.renderer.material.color.r, goObject.renderer.material.color.g, goObject.renderer.material.color.b);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
		// The goal test runs before this frame's key input is applied, so a nudge made now is only
		// judged on the next frame.
		base.Update();
        if(isTaskOver())
        {
            Task.setPause(true);
            Task.setEndTask(true);
        }

		//TEST POUR LE DEPLACEMENT AVEC LES TOUCHES
		GameObject protoKeyObj = GameObject.Find("protoKey");

        // Each held key moves protoKey 0.003 units per frame: Z and S change z, while Q and D
        // change x.
        if(Input.GetKey(KeyCode.Z))
        {
            protoKeyObj.transform.position = new Vector3(protoKeyObj.transform.position.x, protoKeyObj.transform.position.y, protoKeyObj.transform.position.z + 0.003f);
        }

		if(Input.GetKey(KeyCode.Q))
        {
            protoKeyObj.transform.position = new Vector3(protoKeyObj.transform.position.x - 0.003f, protoKeyObj.transform.position.y, protoKeyObj.transform.position.z);
        }

        if (Input.GetKey (KeyCode.D))
        {
            protoKeyObj.transform.position = new Vector3(protoKeyObj.transform.position.x + 0.003f, protoKeyObj.transform.position.y, protoKeyObj.transform.position.z);
        }
		
		if(Input.GetKey(KeyCode.S))
		{
            protoKeyObj.transform.position = new Vector3(protoKeyObj.transform.position.x, protoKeyObj.transform.position.y, protoKeyObj.transform.position.z - 0.003f);
		}

        if (Input.GetKey(KeyCode.A))
        {
            // Rotates protoKey by 0.1 degree per frame about its local x axis.
            protoKeyObj.transform.Rotate(new Vector3(.1f, 0, 0));
        }

        // Reloads VariablesManipulation.sSceneName whenever a different level is active.
        if (Application.loadedLevelName != VariablesManipulation.sSceneName)
        {
            Application.LoadLevel(VariablesManipulation.sSceneName);
        }

        // Check if timer should start
        if (Interface.getInterfaceInit() && !_timerActive)
        {
            this.StartTimer();
        }
    
        // Collects the position writer of every direct child of the avatar; each child is expected
        // to carry a SavePosition component.
        List<StreamWriter> tabSWs = new List<StreamWriter>();
        foreach (Transform objectTransform in _avatar.transform)
        {
            tabSWs.Add(objectTransform.gameObject.GetComponent<SavePosition>().sw);
        }
        // A closed StreamWriter reports a null BaseStream, so saving is allowed only once every
        // writer is null or closed.
        bool bCanSave = true;
        foreach (StreamWriter sw in tabSWs)
        {
            if (sw != null && sw.BaseStream != null)
            {
                bCanSave = false;
            }
        }

        // The AlreadySave check keeps this block from repeating while it reports true; rows are
        // added in the order object count, task time, interface time, position data, and then Save
        // is called.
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
        switch (VariablesManipulation.objectAttachementType)
        {
            case VariablesManipulation.autoOrControlled.auto:
                break;
            case VariablesManipulation.autoOrControlled.controlled:
                if (Collision.goRightCollider && Interface.getSelectingRight())
                {
                    // Moves the parent of the touched collider, so the whole object follows the
                    // right hand; the rotation is copied only when bRotation is set.
                    Collision.goRightCollider.transform.parent.position = GameObject.FindWithTag("RightHand").transform.position;
                    if (VariablesManipulation.bRotation)
                    {
                        Collision.goRightCollider.transform.parent.eulerAngles = GameObject.FindWithTag("RightHand").transform.eulerAngles;
                    }
                    oldCatchButtonState = true; //Avec but control, une fois qu'on attrape l'objet, il faut le lacher EXPLICITEMENT avec le but control

                }
                // The left hand snaps the same way but leaves oldCatchButtonState untouched.
                if (Collision.goLeftCollider && Interface.getSelectingLeft())
                {
                    Collision.goLeftCollider.transform.parent.position = GameObject.FindWithTag("LeftHand").transform.position;
                    if (VariablesManipulation.bRotation)
                    {
                        Collision.goLeftCollider.transform.parent.eulerAngles = GameObject.FindWithTag("LeftHand").transform.eulerAngles;
                    }
                }
                break;
            default:
                break;

        }
        //Gestion de la désélection de l'objet
        if (!Interface.getValidateRight())
        {
            // A hand's selection lasts only while its validate input stays on.
            _bSelectingRight = false;
        }
        if (!Interface.getValidateLeft())
        {
            _bSelectingLeft = false;
        }

    }

    bool isTaskOver()
    {
        // The goal counts only after the object is released, and then all six bounds must hold;
        // the first one that fails returns false.
        GameObject protoKeyObj = GameObject.Find("protoKey");
        if(!Interface.getSelectingRight() && !Interface.getSelectingLeft())
        {
            if (protoKeyObj.transform.position.x > targetPosS.x && protoKeyObj.transform.position.x < targetPosE.x) //POSITION X
            {
                if (protoKeyObj.transform.position.y > targetPosS.y && protoKeyObj.transform.position.y < targetPosE.y) //POSITION Y
                {
                    if (protoKeyObj.transform.position.z > targetPosS.z && protoKeyObj.transform.position.z < targetPosE.z) //POSITION Z
                    {
                        if (protoKeyObj.transform.eulerAngles.x > targetRotS.x || protoKeyObj.transform.eulerAngles.x < targetRotE.x) //ROTATION X
                        {
                            if (protoKeyObj.transform.eulerAngles.y > targetRotS.y || protoKeyObj.transform.eulerAngles.y < targetRotE.y) //ROTATION Y
                            {
                                if (protoKeyObj.transform.eulerAngles.z > targetRotS.z || protoKeyObj.transform.eulerAngles.z < targetRotE.z) //ROTATION Z
                                {
                                    Debug.Log("You Won !");
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Draws the init status and the timer on every GUI pass, plus the end banner while the shared
    /// pause flag is set.
    /// </summary>
    private void OnGUI()
    {
        this.ShowInitStatus();

        this.ShowTimer();

        if (Task.getPause())
        {
            GUI.Box(new Rect(Screen.width / 2 - 100, 150, 200, 25), "FIN DE LA TACHE 1");
        }
    }

}
