/*
 * Abstract MonoBehaviour base for the tasks. InitTask builds the scene from the static settings in
 * VariablesManipulation (background, viewpoint, avatar, selection mode, input devices) and
 * publishes the shape prefabs through static fields. Once a subclass calls StartTimer, a coroutine
 * asks each avatar child's SavePosition to record every 0.1 s and advances the task clock until
 * the shared end flag is set. OnGUI draws the start prompt, the clock and the banners, and
 * ShowTimer can itself set the end flag. SavePositionData then moves the per-hand position files
 * into VariablesManipulation's data rows. InitTask must run before anything that reads _avatar or
 * AreaGlobal.
 */
using UnityEngine;
using System.Collections;

public abstract class Task : MonoBehaviour 
{

    #region Variables
    public Color backgroundColor = Color.black;
    public bool autoriser;

    #region Objects
    public GameObject AreaGlobal;
    /// <summary>
    /// Static shape prefabs shared with other code without needing an instance; they stay null
    /// until InitTask copies the matching nonStatic inspector fields into them.
    /// </summary>
    public static GameObject Cube = null;
    public static GameObject Cylindre;
    public static GameObject Pentagone;
    public static GameObject Rectangle;
    public static GameObject Sphere;
    /// <summary>
    /// Inspector-assigned prefabs that InitTask copies into the static fields above;
    /// nonStaticSphere is also the template for each hand's shadow.
    /// </summary>
    public GameObject nonStaticCube;
    public GameObject nonStaticCylindre;
    public GameObject nonStaticPentagone;
    public GameObject nonStaticRectangle;
    public GameObject nonStaticSphere;
    /// <summary>
    /// Static, so every Task instance shares one pause flag and one end flag; InitVariableTask
    /// resets both, and _bEndTask also ends the timer coroutine.
    /// </summary>
    private static bool _bPause;
    private static bool _bEndTask;
    #endregion

    #region Backgrounds
    /// <summary>
    /// Prefab references; InitTask overwrites plane and grid with their instantiated copies, so
    /// after setup these two point at scene objects, while table stays the prefab.
    /// </summary>
    public GameObject plane;
    public GameObject table;
    public GameObject grid;
    #endregion

    #region ViewPoint
    public GameObject trackIR;
    #endregion

    #region Avatar
    public GameObject hand;
    public GameObject goAvatarPointeur;
    public GameObject laser;
    #endregion

    #region Timer
    /// <summary>
    /// _dtDateTime is the task clock: it starts at DateTime's default (midnight) and gains 100 ms
    /// per coroutine tick, so its time-of-day fields read as elapsed time; _dtEndTime is that start
    /// plus iTime seconds.
    /// </summary>
    protected System.DateTime _dtDateTime;
    protected System.DateTime _dtEndTime;
    /// <summary>
    /// Last time string produced by ShowTimer, either remaining time (countdown) or elapsed time;
    /// subclasses write it into the saved results.
    /// </summary>
    public string sTime = string.Empty;
    protected System.TimeSpan _dtCurrentTime;
    protected bool _timerActive;
    #endregion

    protected GameObject _avatar;

    /// <summary>
    /// Per-hand latches for subclasses, so that one held validate action selects only one object.
    /// </summary>
    protected bool _bSelectingLeft;
    protected bool _bSelectingRight;

    #endregion

    /// <summary>
    /// Implemented by each task to show an object's selection state through its material; iEtat is
    /// the state code.
    /// </summary>
    public abstract void ChangeColor(GameObject goObject, int iEtat);

    public static bool getPause(){
        return _bPause;
    }
    public static void setPause(bool bPause){
        _bPause = bPause;
    }
    public static bool getEndTask()
    {
        return _bEndTask;
    }
    public static void setEndTask(bool bEndTask)
    {
        _bEndTask = bEndTask;
    }

    /// <summary>
    /// Clears the shared pause and end flags and resets Interface; static, so it also works without
    /// a Task instance.
    /// </summary>
    public static void InitVariableTask()
    {
        _bEndTask = false;
        _bPause = false;
        Interface.InitInterface();
    }

	/// <summary>
	/// Before the begin of the program, all variables are initialized (static and non-satic)
	/// </summary>
    public void InitTask()
    {
        // The static prefab fields must be filled before any other code looks them up.
        Cube = nonStaticCube;
        Cylindre = nonStaticCylindre;
        Pentagone = nonStaticPentagone;
        Rectangle = nonStaticRectangle;
        Sphere = nonStaticSphere;
        InitVariableTask();
        // None uses the inspector colour and a plane, Grid sets texture tiling from the configured
        // interval on a black background, Realistic uses a fixed colour and a table; other values
        // add no background.
        switch(VariablesManipulation.backgroundType)
        {
            case VariablesManipulation.backgroundTypes.None:
            camera.backgroundColor = backgroundColor;
            plane = (GameObject)Instantiate(plane);
            plane.transform.parent = GameObject.Find("Scene").transform;
            break;
            case VariablesManipulation.backgroundTypes.Grid:
            grid = (GameObject)Instantiate(grid);
            grid.transform.parent = GameObject.Find("Scene").transform;
            camera.backgroundColor = Color.black;
            float scale = 0;
            foreach (Transform transformGrid in grid.transform)
            {
                 foreach(Material mat in transformGrid.renderer.materials)
                    {
                            // The tiling is computed once as 100 / fInterval and applied to every
                            // material of every grid child; for example fInterval 5 gives a 20 by
                            // 20 repeat.
                            if(scale == 0)
                            {
                                scale = 100/VariablesManipulation.fInterval;
                            }
                            mat.mainTextureScale = new Vector2(scale, scale);
                        
                    }
            }
            break;
            case VariablesManipulation.backgroundTypes.Realistic:
            camera.backgroundColor = new Color(49.0f/255.0f,77.0f/255.0f,121.0f/255.0f);
            Instantiate(table);
            break;
        }
   
        // The TrackIRCamera component goes on this object and drives this object's camera; its
        // projectionScreen is the trackIR field itself, since the instantiated copy is not kept.
        if (VariablesManipulation.viewPointType == VariablesManipulation.viewPointTypes.TrackIR) 
        {
            Instantiate(trackIR);
            TrackIRCamera trackIRCameraComponent = gameObject.AddComponent<TrackIRCamera>();
            trackIRCameraComponent.positionReductionFactor = 0.0001f;
            trackIRCameraComponent.rotationReductionFactor = 0.0001f;
            trackIRCameraComponent.trackIRCamera = camera;
            trackIRCameraComponent.projectionScreen = trackIR;
            trackIRCameraComponent.estimateViewFrustum = false;
        }

        // Only the pointer avatar is scaled, uniformly, by avatarSize; the hand prefab keeps its
        // own scale.
        if (VariablesManipulation.avatarType == VariablesManipulation.avatarTypes.NaturalistHand) 
        {
            _avatar = (GameObject)Instantiate(hand);
        }
        else 
        {
            _avatar = (GameObject)Instantiate(goAvatarPointeur);
            _avatar.transform.localScale = new Vector3(VariablesManipulation.avatarSize, VariablesManipulation.avatarSize, VariablesManipulation.avatarSize);
        }

        // Removes the avatar's hand children that the configuration disables. Destroy takes effect
        // only at the end of the frame, so the loops below still visit those children during this
        // call.
        if (!VariablesManipulation.bLeftHand || !VariablesManipulation.bRightHand)
        {
            foreach (Transform child in _avatar.transform)
            {
                if (child.tag == "RightHand" && !VariablesManipulation.bRightHand)
                {
                    Destroy(child.gameObject);
                }
                if (child.tag == "LeftHand" && !VariablesManipulation.bLeftHand)
                {
                    Destroy(child.gameObject);
                }
            }
        }

        // Every RightHand or LeftHand child gets a shadow and a SavePosition. CounterMilliseconds
        // and Task1.Update call SavePosition on every direct avatar child, so the avatar prefab's
        // children must all be tagged hands.
        foreach (Transform child in _avatar.transform)
        {
            if (child.tag == "RightHand" || child.tag == "LeftHand")
            {
                GameObject shadow = (GameObject)GameObject.Instantiate(nonStaticSphere);
                // Without its collider the shadow cannot be hit by collisions or raycasts.
                Destroy(shadow.GetComponent<Collider>());
                shadow.name = "Shadow_" + child.tag;
                shadow.tag = "Untagged";
                shadow.renderer.material.color = new Color(0.5f, 0.5f, 0.5f,0.75f);
                shadow.renderer.material.shader = Shader.Find("Transparent/Diffuse with Shadow");
                shadow.transform.parent = child;
                // The shadow is flattened to 0.001 in height; the hand avatar gets a smaller
                // footprint (0.2) than the pointer avatar (1).
                if (VariablesManipulation.avatarType == VariablesManipulation.avatarTypes.NaturalistHand)
                {
                    shadow.transform.localScale = new Vector3(0.2f, 0.001f, 0.2f);
                }
                else
                {
                    shadow.transform.localScale = new Vector3(1f, 0.001f, 1f);
                }
                shadow.AddComponent<MoveChild>();
                child.gameObject.AddComponent<SavePosition>();
            }
        }

        // Naturalistic gives each hand a HandCollision. Raycasting gives each hand a Raycasting
        // component, plus a laser child at the hand's position when bWithLigthRay is set. Other
        // values add no selection component.
        switch(VariablesManipulation.selectionType)
        {
            case VariablesManipulation.selectionTypes.Naturalistic:
            foreach (Transform child in _avatar.transform)
            {
                if (child.tag == "RightHand")
                {
                    child.gameObject.AddComponent<HandCollision>();
                }
                if (child.tag == "LeftHand")
                {
                    child.gameObject.AddComponent<HandCollision>();
                }
            }
            break;
            case VariablesManipulation.selectionTypes.Raycasting:
            if (VariablesManipulation.bWithLigthRay)
            {
                foreach (Transform child in _avatar.transform)
                {
                    if (child.tag == "RightHand")
                    {
                        GameObject lightRay = (GameObject)Instantiate(laser, child.transform.position, Quaternion.identity);
                        lightRay.transform.parent = child.transform;
                    }
                    if (child.tag == "LeftHand")
                    {
                        GameObject lightRay = (GameObject)Instantiate(laser, child.transform.position, Quaternion.identity);
                        lightRay.transform.parent = child.transform;
                    }
                }
            }
            foreach (Transform child in _avatar.transform)
            {
                if (child.tag == "RightHand")
                {
                    child.gameObject.AddComponent<Raycasting>();
                }
                if (child.tag == "LeftHand")
                {
                    child.gameObject.AddComponent<Raycasting>();
                }
            }
            break;
        }
        // AreaGlobal is swapped for its scene instance under "Scene"; SplitArea measures and
        // parents to this instance.
        AreaGlobal = (GameObject)Instantiate(AreaGlobal);
        AreaGlobal.transform.parent = GameObject.Find("Scene").transform;
        Debug.Log("Task : try Hydra");
        Debug.Log("Task : hydra is " + VariablesManipulation.bRazerHydra);
        // Sensitivity is fSensitivity divided by 1000 (500 gives 0.5). Each hand gets a
        // HandController bound to its side, and a separate SixenseInput object is created.
        if (VariablesManipulation.bRazerHydra)
        {
            Debug.Log("Task : Hydra");
            RazerController razerController = _avatar.AddComponent<RazerController>();
            razerController.Sensitivity = VariablesManipulation.fSensitivity / 1000;
            razerController.DebugEnable = false;

            foreach (Transform child in _avatar.transform)
            {
                if (child.tag == "RightHand")
                {
                    HandController handControllerComponent = child.gameObject.AddComponent<HandController>();
                    handControllerComponent.Hand = SixenseHands.RIGHT;
                }
                if (child.tag == "LeftHand")
                {
                    HandController handControllerComponent = child.gameObject.AddComponent<HandController>();
                    handControllerComponent.Hand = SixenseHands.LEFT;
                }
            }

            GameObject sixenseManager = new GameObject("SixenseInput");
            sixenseManager.AddComponent<SixenseInput>();
        }

        // Adds the KinectController component by type name to a new GOKinect object.
        if (VariablesManipulation.bOptitrack)
        {
			// new set up of controller
			GameObject gokinect = new GameObject ("GOKinect");
			gokinect.AddComponent ("KinectController");
        }
        
        if (VariablesManipulation.bLeapMotion)
        {
            _avatar.AddComponent<LeapObjectInHierarchy>();
        }
        
        // The clock starts at DateTime's default; for iTime 60 the end time is 00:01:00 on that
        // day.
        _dtDateTime = new System.DateTime();
        _dtEndTime = _dtDateTime.AddSeconds(VariablesManipulation.iTime);

    }

    /// <summary>
    /// Splits AreaGlobal into two half-size boxes, Origin and Destination, creates them anew on
    /// each call, and returns the layout. splitArea 4 picks 0 to 3 at random (the integer Range
    /// excludes 4), 0 and 1 map to layouts 1 and 0, 2 and 3 map to themselves, and any other value
    /// gives 0. Task2 never gets layout 1 and Task3 never gets layout 0.
    /// </summary>
    public int SplitArea()
    {
        int iSplitArea = 0;
        if(VariablesManipulation.splitArea == 4)
        {
            iSplitArea = Random.Range(0,4);
        }
        else if(VariablesManipulation.splitArea == 1)
        {
            iSplitArea = 0;
        }
        else if(VariablesManipulation.splitArea == 0)
        {
            iSplitArea = 1;
        }
        else if(VariablesManipulation.splitArea == 2)
        {
            iSplitArea = 2;
        }
        else if(VariablesManipulation.splitArea == 3)
        {
            iSplitArea = 3;
        }
        GameObject Origin = new GameObject("Origin");
        GameObject Destination = new GameObject("Destination");
        if(VariablesManipulation.sTaskName == "Task2" && iSplitArea == 1)
        {
            iSplitArea = 0;
        }

        if(VariablesManipulation.sTaskName == "Task3" && iSplitArea == 0)
        {
            iSplitArea = 1;
        }
        switch(iSplitArea)
        {
            case 0:
            // Layout 0 halves the depth, with Origin on the +z half and Destination on the -z
            // half; for an area at z 0 with depth 10, both get depth 5, Origin sits at 2.5 and
            // Destination at -2.5. Layout 1 swaps the two sides.
            Origin.transform.localScale = new Vector3(AreaGlobal.gameObject.transform.localScale.x, AreaGlobal.gameObject.transform.localScale.y, AreaGlobal.gameObject.transform.localScale.z / 2);
            Origin.transform.position = new Vector3(AreaGlobal.gameObject.transform.position.x, AreaGlobal.gameObject.transform.position.y, AreaGlobal.gameObject.transform.position.z + Origin.transform.localScale.z/2);
            Destination.transform.localScale = Origin.transform.localScale;
            Destination.transform.position = new Vector3(AreaGlobal.gameObject.transform.position.x, AreaGlobal.gameObject.transform.position.y, AreaGlobal.gameObject.transform.position.z - Destination.transform.localScale.z/2);
            break;
            case 1:
            Origin.transform.localScale = new Vector3(AreaGlobal.gameObject.transform.localScale.x, AreaGlobal.gameObject.transform.localScale.y, AreaGlobal.gameObject.transform.localScale.z / 2);
            Origin.transform.position = new Vector3(AreaGlobal.gameObject.transform.position.x, AreaGlobal.gameObject.transform.position.y, AreaGlobal.gameObject.transform.position.z - Origin.transform.localScale.z/2);
            Destination.transform.localScale = Origin.transform.localScale;
            Destination.transform.position = new Vector3(AreaGlobal.gameObject.transform.position.x, AreaGlobal.gameObject.transform.position.y, AreaGlobal.gameObject.transform.position.z + Destination.transform.localScale.z/2);
            break;
            case 2:
            // Layout 2 halves the width, with Origin on the -x half and Destination on the +x
            // half; layout 3 swaps them.
            Origin.transform.localScale = new Vector3(AreaGlobal.gameObject.transform.localScale.x / 2, AreaGlobal.gameObject.transform.localScale.y, AreaGlobal.gameObject.transform.localScale.z);
            Origin.transform.position = new Vector3(AreaGlobal.gameObject.transform.position.x - Origin.transform.localScale.x/2, AreaGlobal.gameObject.transform.position.y, AreaGlobal.gameObject.transform.position.z);
            Destination.transform.localScale = Origin.transform.localScale;
            Destination.transform.position = new Vector3(AreaGlobal.gameObject.transform.position.x + Origin.transform.localScale.x/2, AreaGlobal.gameObject.transform.position.y, AreaGlobal.gameObject.transform.position.z);
            break;
            case 3:
            Origin.transform.localScale = new Vector3(AreaGlobal.gameObject.transform.localScale.x / 2, AreaGlobal.gameObject.transform.localScale.y, AreaGlobal.gameObject.transform.localScale.z);
            Origin.transform.position = new Vector3(AreaGlobal.gameObject.transform.position.x + Origin.transform.localScale.x/2, AreaGlobal.gameObject.transform.position.y, AreaGlobal.gameObject.transform.position.z);
            Destination.transform.localScale = Origin.transform.localScale;
            Destination.transform.position = new Vector3(AreaGlobal.gameObject.transform.position.x - Origin.transform.localScale.x/2, AreaGlobal.gameObject.transform.position.y, AreaGlobal.gameObject.transform.position.z);
            break;
        }
        // Parenting keeps the world position and size set above, so those values are in world
        // units.
        Origin.transform.parent = AreaGlobal.gameObject.transform;
        Destination.transform.parent = AreaGlobal.gameObject.transform;
        return iSplitArea;
    }

    /// <summary>
    /// _timerActive is what Task1.Update checks so that it starts the timer only once.
    /// </summary>
    protected void StartTimer()
    {
        _timerActive = true;
        Camera.main.audio.Play();
        StartCoroutine(CounterMilliseconds());
    }

    /// <summary>
    /// Each tick passes the current clock to every avatar child's SavePosition and only then
    /// advances the clock by 100 ms. The first reading is therefore 0, and the loop ends once
    /// _bEndTask is set.
    /// </summary>
    IEnumerator CounterMilliseconds() {
        while (!_bEndTask) { 
            foreach (Transform tChild in _avatar.transform)
            {
                tChild.gameObject.GetComponent<SavePosition>().EventTimer(_dtDateTime);
            }
            _dtDateTime = _dtDateTime.AddMilliseconds(100);
            yield return new WaitForSeconds(0.1f);
        }
    }

    protected void ShowInitStatus()
    {
        // The prompt shows until Interface reports initialisation and names the enabled hands; if
        // neither hand is enabled, nothing is drawn.
        if (!Interface.getInterfaceInit())
        {
            if (VariablesManipulation.bLeftHand && VariablesManipulation.bRightHand)
            {
                GUI.Box(new Rect(Screen.width/2 - 150, 25, 300, 25), "Do action with both hand to begin...");
            }
            else if (VariablesManipulation.bRightHand)
            {
                GUI.Box(new Rect(Screen.width/2 - 150, 25, 300, 25), "Do action with right hand to begin...");
            }
            else if (VariablesManipulation.bLeftHand)
            {
                GUI.Box(new Rect(Screen.width/2 - 150, 25, 300, 25), "Do action with left hand to begin...");
            }
        }
    }

    protected void ShowTimer()
    {
        // Countdown mode. Remaining time is end minus clock, and the task ends once it equals
        // zero. With iTime 60 after 150 ticks it shows 00:00:45:0, where the last field is tenths
        // of a second.
        if (VariablesManipulation.iTime > 0)
        {
            _dtCurrentTime = _dtEndTime - _dtDateTime;
            sTime = _dtCurrentTime.ToString();
            if(_dtCurrentTime.Equals(new System.TimeSpan(0, 0, 0)))
            {
                _bEndTask = true;
            }
            else
            {
                GUI.Label(new Rect(Screen.width/2 - 50, 50, 200, 25), "Time:" + _dtCurrentTime.Hours.ToString("D2")+ ":" + _dtCurrentTime.Minutes.ToString("D2")+ ":" + _dtCurrentTime.Seconds.ToString("D2")+ ":" + _dtCurrentTime.Milliseconds / 100);
            }
        }
        else
        {
            // Elapsed mode reads the clock's time of day; sTime uses h/m/s separators while the
            // label uses colons, so 125 ticks gives 00h00m12s5.
            sTime = _dtDateTime.Hour.ToString("D2")+ "h" + _dtDateTime.Minute.ToString("D2")+ "m" + _dtDateTime.Second.ToString("D2")+ "s" + _dtDateTime.Millisecond / 100;
            GUI.Label(new Rect(Screen.width/2 - 50, 50, 200, 25), "Time:" + _dtDateTime.Hour.ToString("D2")+ ":" + _dtDateTime.Minute.ToString("D2")+ ":" + _dtDateTime.Second.ToString("D2")+ ":" + _dtDateTime.Millisecond / 100);
        }
    }

    /// <summary>
    /// Writes a header row, then one row per line of LeftHandPosition.txt, prefixed with a time of
    /// i/1000 seconds where i grows by 100 per line (0, 0.1, 0.2 and so on). A blank row and the
    /// same steps follow for the right hand. If a file is not ready and the hand object exists, its
    /// SavePosition is asked to close the file first. Each file is deleted afterwards, even when it
    /// was not read, and deleting a missing file does not throw.
    /// </summary>
    protected void SavePositionData()
    {
        VariablesManipulation.AddData("Time(s);X;Y;Z;");
        int i = 0;
        //autoriser is false when we want data to recorded
        autoriser = false;

        if (!IsFileReady("LeftHandPosition.txt") && GameObject.Find("Left Hand"))
        {
            GameObject.Find("Left Hand").GetComponent<SavePosition>().verifFermSauvg();
        }

        if (VariablesManipulation.bLeftHand && System.IO.File.Exists("LeftHandPosition.txt")) using (System.IO.StreamReader sr = new System.IO.StreamReader("LeftHandPosition.txt"))
        {
            string line;
            

            // Read lines from the file until the end of the file is reached.
            while ((line = sr.ReadLine()) != null && autoriser == false)
            {
                VariablesManipulation.AddData((((float)(i) / 1000) + ";" + line));
                i += 100;
            }
        }

        System.IO.File.Delete("LeftHandPosition.txt");

        i = 0;
        VariablesManipulation.AddData(string.Empty);
        VariablesManipulation.AddData("Time(s);X;Y;Z;");

        if (!IsFileReady("RightHandPosition.txt") && GameObject.Find("Right Hand"))
        {
            GameObject.Find("Right Hand").GetComponent<SavePosition>().verifFermSauvg();
        }

        if (VariablesManipulation.bRightHand && System.IO.File.Exists("RightHandPosition.txt")) using (System.IO.StreamReader sr = new System.IO.StreamReader("RightHandPosition.txt"))
        {
            string line;
            // Read lines from the file until the end of the file is reached.
            while ((line = sr.ReadLine()) != null && autoriser == false)
            {
                VariablesManipulation.AddData((((float)(i) / 1000) + ";" + line));
                i += 100;
            }
        }
        System.IO.File.Delete("RightHandPosition.txt");
    }

    /// <summary>
    /// Testing if the fileName is not being used by other mean and holds data
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static bool IsFileReady(string fileName)
    {
        // Opening with FileShare.None fails while any other handle is open. A missing, locked or
        // empty file returns false because every exception is caught, and only a readable,
        // non-empty file returns true.
        try
        {
            // If the file can be opened for exclusive access it means that the file
            // is no longer locked by another process.
            using (System.IO.FileStream inputStream = System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None))
            {
                if (inputStream.Length > 0)
                {
                    return true;
                }
                return false;
            }
        }

        catch (System.Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Banners are drawn while the shared pause flag is set and once the task has ended.
    /// </summary>
    void OnGUI()
    {
        ShowInitStatus();
        ShowTimer();
        if (getPause())
        {
            GUI.Box(new Rect(Screen.width/2 - 100, 180, 200, 25), "JOUEUR NON DETECTE");
        }
        if(getEndTask())
        {
            GUI.Box(new Rect(Screen.width/2 - 100, 150, 200, 25), "FIN DE LA TACHE");
        }
    }

    /// <summary>
    /// Protected so that subclasses can call it from their own Update; Escape quits, and while
    /// paused in the TrackIR viewpoint the camera is stopped every frame.
    /// </summary>
    protected void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
        if (_bPause && VariablesManipulation.viewPointType == VariablesManipulation.viewPointTypes.TrackIR) 
        {
            GetComponent<TrackIRCamera>().StopCamera();
        }
    }
}
