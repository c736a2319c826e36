/*
 * A Task in which the hands remove objects from the scene. Start builds the scene with InitTask
 * and gives the colour palette to a PopObjectTask1 on the area. Each frame Update keeps the
 * configured scene loaded, starts the shared timer once Interface is initialised, and destroys a
 * hand's collided object either at once or on that hand's validate action. When the task ends,
 * results are saved once, only after every hand's position writer is closed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Task1 : Task 
{
    /// <summary>
    /// Inspector palette passed on to PopObjectTask1 in Start.
    /// </summary>
    public Color[] colors;

	// Use this for initialization
    /// <summary>
    /// Initialise all variables
    /// </summary>
    private void Start()
    {
        // InitTask must come first, because it replaces AreaGlobal with the scene instance that
        // receives PopObjectTask1.
        InitTask();

        PopObjectTask1 popObjectTask = AreaGlobal.AddComponent<PopObjectTask1>();
        popObjectTask.colors = colors;
    }


    /// <summary>
    /// Changes the color of an object
    /// </summary>
    /// <param name="goObject"></param>
    /// <param name="iEtat">0 : reset, 1 : select</param>
    public override void ChangeColor(GameObject goObject, int iEtat)
    {
        // State 1 makes the object translucent (alpha 0.5, transparent shader), while state 0 and
        // any other value restore it to opaque; the RGB values are always kept.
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

    // Update is called once per frame
    void Update () 
    {
        // Runs the base handling of Escape and of the TrackIR pause.
        base.Update();
        //Force l'affichage de la scene configuree.
        if (Application.loadedLevelName != VariablesManipulation.sSceneName)
        {
            Application.LoadLevel(VariablesManipulation.sSceneName);
        }

        // _timerActive makes this start the timer only once.
        if (Interface.getInterfaceInit() && !_timerActive)
        {
            StartTimer();
        }

        // bSWClose stays true only if every hand's writer is null or has a null BaseStream, which
        // is how a closed StreamWriter reports; every avatar child needs a SavePosition here.
        List<StreamWriter> lTemps = new List<StreamWriter>();
        foreach (Transform tChild in _avatar.transform)
        {
            lTemps.Add(tChild.gameObject.GetComponent<SavePosition>().sw);
        }

        bool bSWClose = true;
        foreach(StreamWriter sw in lTemps)
        {
            if(sw != null && sw.BaseStream != null)
                bSWClose = false;
        }
        // AlreadySave keeps this from running twice. The summary rows are added before the
        // position rows, and Save is called last.
        if (Task.getEndTask() && !VariablesManipulation.AlreadySave() && bSWClose)
        {
            StartCoroutine(VariablesManipulation.WaitSeconds(5, "Configuration"));
            VariablesManipulation.AddData("Number Of Objects In Scene;" + VariablesManipulation.iNbObjects);
            VariablesManipulation.AddData("Time Before End Of Task;" + sTime);
            VariablesManipulation.AddData("Time;" + Interface.sTime);
            SavePositionData();
            VariablesManipulation.Save();
        }

        // In auto mode a hand's collided object is destroyed as soon as it exists. In controlled
        // mode it also needs that hand's validate action and a cleared latch.
        switch(VariablesManipulation.objectAttachementType)
        {
            case VariablesManipulation.autoOrControlled.auto:
            if (Collision.goRightCollider)
            {
                HandCollision.RemoveObjectRightList();
                PopObjectTask1.DestroyListObject(Collision.goRightCollider);
            }
            if (Collision.goLeftCollider)
            {
                HandCollision.RemoveObjectLeftList();
                PopObjectTask1.DestroyListObject(Collision.goLeftCollider);
            }
            break;
            case VariablesManipulation.autoOrControlled.controlled:
            if (Collision.goRightCollider && Interface.getValidateRight() && !_bSelectingRight)
            {
                print("Main Droite fermée");
                HandCollision.RemoveObjectRightList();
                PopObjectTask1.DestroyListObject(Collision.goRightCollider);
                _bSelectingRight = true;
            }
            if (Collision.goLeftCollider && Interface.getValidateLeft() && !_bSelectingLeft)
            {
                print("Main Gauche fermée");
                HandCollision.RemoveObjectLeftList();
                PopObjectTask1.DestroyListObject(Collision.goLeftCollider);
                _bSelectingLeft = true;
            }
            break;
        }
        // Releasing validate clears the latch, so each press selects at most one object.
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
    /// Draws the prompt and timer like the base class, plus a banner while the shared pause flag is
    /// set.
    /// </summary>
    void OnGUI()
    {
        ShowInitStatus();
        ShowTimer();
        if(Task.getPause())
        {
            GUI.Box(new Rect(Screen.width/2 - 100, 150, 200, 25), "FIN DE LA TACHE 1");
        }
    }
}
