/*
 * Builds a Unity immediate-mode GUI menu where the operator picks the settings for an experiment
 * task before it starts, and writes each choice into the static VariablesManipulation store. Awake
 * loads the stored preferences and copies them into the text and toolbar fields. OnGUI redraws one
 * centred column of boxed groups on every GUI event, parses each edited text field straight back
 * into VariablesManipulation, and shows some groups only for certain values of sTaskName. Pressing
 * Return or the Play Scene button calls SaveData, which turns toolbar indices into enum values,
 * records every setting as a "Name;value" parameter, sets sSceneName and saves preferences. Update
 * then sees that the loaded scene differs from sSceneName and loads it.
 */
using System;
using UnityEngine;

public class Configuration : MonoBehaviour
{
    public GUIStyle style1;
    #region Variables

    // Paddings
    float _paddingWidth = Screen.width * 5 / 100;
    float _paddingHeight = Screen.height * 5 / 100;
    /// <summary>
    /// Left offset of every box: 30% of the screen width, so GetRect places the column starting at
    /// 35% of the width once the padding is added.
    /// </summary>
    float _CenterBox = Screen.width * 0.30f;
    float _paddingLeft = 10;
    float _paddingBetweenGUIObject = 10;
    float _paddingTop = 10;

    // Objects toolbars & toggle
    int _backgroundInt;
    /// <summary>
    /// The order of these labels must match the cases in the SaveData switch: index 0 maps to None,
    /// 1 to Grid and 2 to Realistic.
    /// </summary>
    string[] _backgroundStrings = new string[] { "None", "Grid", "Realistic" };

    int _DistanceInt;

    int _viewPointInt;
    /// <summary>
    /// Index 0 maps to viewPointTypes.Fixed and index 1 to TrackIR in SaveData, so reordering these
    /// labels changes which enum value is saved.
    /// </summary>
    string[] _viewPointStrings = new string[] { "Fixed", "TrackIR" };

    int _avatarInt;
    /// <summary>
    /// Index 0 is saved as avatarTypes.Pointer and index 1 as NaturalistHand.
    /// </summary>
    string[] _avatarStrings = new string[] { "3D Pointer (Sphere)", "Natural (Hand)" };
    string _sAvatarSize = "1";

    int _selectionInt;
    /// <summary>
    /// Awake replaces this array for every task except Task1 and Task6, so a stored index is only
    /// valid against the array currently in use.
    /// </summary>
    string[] _selectionStrings = new string[] { "Natural", "Raycasting" };

    int _autoControlledInt;
    /// <summary>
    /// SaveData reads the string at the chosen index rather than the index itself, because Awake
    /// can shrink this array to the single entry "Controlled".
    /// </summary>
    string[] _autoControlledStrings = new string[] { "Auto", "Controlled" };

    // variables for sizing
    float _heightGUIObject = 25;

    /// <summary>
    /// Text buffers such as this one keep exactly what the user typed between frames, while the
    /// parsed number is written to VariablesManipulation on each OnGUI pass.
    /// </summary>
    string _sInterval = "1";
    string _distance = "100";
    string _nbSpheres = "8";
    string _sizeSpheres = "100";

    /// <summary>
    /// Bottom edge of the last drawn box from the previous OnGUI pass, never less than the screen
    /// height; whenever it differs from Screen.height the whole menu is drawn inside a scroll view
    /// of this height.
    /// </summary>
    float _heightMax = Screen.height;
    Vector2 _scrollPosition = Vector2.zero;

    // For Task 3
    int _itoolBarSocle;
    /// <summary>
    /// Index 0 maps to socleType.random, 1 to square and 2 to circle in SaveData.
    /// </summary>
    string[] _toolbarStringSocle = new string[] { "Random", "Square", "Cercle" };

    // For Task2 and Task3
    string[] _toolbarStringSplit = new string[] { "Horizontal_Destination_Origin", "Horizontal_Origin_Destination", "Vertical_Destination_Origin", "Vertical_Origin_Destination", "Random" };

    string[] _toolbarStringDistance = new string[] { "Random", "Manual" };

    string _sLag = "0";
    string _sSensitivity = "0";

    string _sSizeObjects = "1";
    string _sNbCylindre = "0";
    string _sNbCube = "0";
    string _sNbPentagone = "0";
    string _sNbRectangle = "0";
    string _sNbSphere = "0";
    string _sTime = "0";

    #endregion

    #region Unity Functions

    /// <summary>
    /// Runs once before any OnGUI call, so the fields show the saved values on the very first
    /// frame.
    /// </summary>
    void Awake()
    {
        // Must run before the copies below, which read the static values that this call fills in.
        VariablesManipulation.GetPlayerPrefs();
        _backgroundInt = PlayerPrefs.GetInt("backgroundType");
        _viewPointInt = PlayerPrefs.GetInt("viewPointType");
        _avatarInt = PlayerPrefs.GetInt("avatarType");
        _sAvatarSize = VariablesManipulation.avatarSize.ToString();
        // The selection choice is not restored from preferences and always starts at its first
        // entry.
        _selectionInt = 0;

        _sInterval = VariablesManipulation.fInterval.ToString();
        _distance = VariablesManipulation.task5Distance.ToString();
        _nbSpheres = VariablesManipulation.task6NbSpheres.ToString();
        _sizeSpheres = VariablesManipulation.task6SizeSpheres.ToString();

        _sSizeObjects = VariablesManipulation.iSizeObjects.ToString();
        _sTime = VariablesManipulation.iTime.ToString();

        _sLag = VariablesManipulation.fLag.ToString();
        _sSensitivity = VariablesManipulation.fSensitivity.ToString();


        _itoolBarSocle = PlayerPrefs.GetInt("socle");
        _sNbCylindre = VariablesManipulation.iNbCylindre.ToString();
        _sNbCube = VariablesManipulation.iNbCube.ToString();
        _sNbPentagone = VariablesManipulation.iNbPentagone.ToString();
        _sNbRectangle = VariablesManipulation.iNbRectangle.ToString();
        _sNbSphere = VariablesManipulation.iNbSphere.ToString();

        _DistanceInt = VariablesManipulation.task5Distance;

        // Only Task1 and Task6 offer both selection modes and both attachment modes and restore
        // the stored attachment index. Every other task gets one-element arrays, which forces both
        // indices to 0.
        if (VariablesManipulation.sTaskName == "Task1" || VariablesManipulation.sTaskName == "Task6")
        {
            _autoControlledInt = PlayerPrefs.GetInt("objectAttachementType");
            _selectionStrings = new string[] { "Natural", "Raycasting" };
            _autoControlledStrings = new string[] { "Auto", "Controlled" };
        }
        else
        {
            _autoControlledInt = 0;
            _selectionStrings = new string[] { "Natural" };
            _autoControlledStrings = new string[] { "Controlled" };
        }
    }

    /// <summary>
    /// Checked once per frame: Escape quits the application, and any mismatch between the loaded
    /// scene and sSceneName triggers a load.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();

        // SaveData sets sSceneName to sTaskName, so after Play Scene the next frame loads the
        // chosen task scene.
        if (Application.loadedLevelName != VariablesManipulation.sSceneName)
        {
            Application.LoadLevel(VariablesManipulation.sSceneName);
        }
    }

    /// <summary>
    /// Called several times per frame, once per GUI event. Every control is re-created on each
    /// call, and boxes are stacked top to bottom by passing the previous box's yMax into GetRect.
    /// </summary>
    void OnGUI()
    {
        // Force change color of the Button
        GUI.skin.button.onNormal.textColor = Color.green;
        // GUI.skin is shared by every control drawn afterwards, so these style changes also affect
        // controls drawn later in this pass and on later passes.
        GUI.skin.button.onHover.textColor = Color.green;

        // alignment of the texfield
        GUI.skin.textField.alignment = TextAnchor.MiddleRight;

        // stock style of the box
        GUIStyle style = GUI.skin.box;

        // For title of Group added
        GUI.skin.label.fontStyle = FontStyle.Bold;
        // Group titles are bold and centred. Later groups switch the label style to normal and
        // left-aligned, so each title sets it back before drawing.
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;

        // Beginning of Scroll if needed
        if (_heightMax != Screen.height)
        {
            // The content width leaves 20 pixels for the vertical scrollbar, and the content
            // height is the bottom edge measured on the previous pass. EndScrollView at the end of
            // OnGUI tests the same unchanged condition, so begin and end always pair up.
            _scrollPosition = GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), _scrollPosition, new Rect(0, 0, Screen.width - 20, _heightMax));
        }

        #region Background

        // The first box starts _paddingHeight below the top edge and has room for three rows of 35
        // pixels (25 for the control plus 10 of spacing).
        Rect r = GetRect(3, _paddingHeight);

        // Reused as the title rectangle for most groups: 10 pixels in from the left and top of the
        // group's own coordinate space.
        Rect descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);

        // The whole zone
        GUI.BeginGroup(r, style);

        // description
        GUI.Label(descriptionBackground, "Background");

        // Get the value of the toolbar choice
        _backgroundInt = GUI.Toolbar(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, r.width - 20, _heightGUIObject), _backgroundInt, _backgroundStrings);

        // Choice of Task with interval
        if (_backgroundStrings[_backgroundInt] != "Grid")
        {
            // Greys out the interval label and field unless Grid is selected. The parse below
            // still runs, so the stored interval keeps updating even while the field is disabled.
            GUI.enabled = false;
        }
        GUI.Label(new Rect(_paddingLeft, (_heightGUIObject + _paddingBetweenGUIObject) * 2, (r.width - 20) / 2, _heightGUIObject), "Interval (cm)");
        // Label and field share one row. The field starts at half of the usable width, which is
        // the group width minus 20.
        _sInterval = GUI.TextField(new Rect((r.width - 20) / 2, (_heightGUIObject + _paddingBetweenGUIObject) * 2, (r.width - 20) / 2, _heightGUIObject), _sInterval);
        try
        {
            // Setting the fallback first means that when the parse throws, fInterval keeps 1. For
            // example, typing "abc" or emptying the field logs the exception, leaves fInterval at
            // 1 and puts "1" back in the field on the next pass.
            VariablesManipulation.fInterval = 1;
            VariablesManipulation.fInterval = float.Parse(_sInterval);
        }
        catch (Exception e)
        {
            Debug.Log(e);
            _sInterval = "1";
        }

        GUI.enabled = true;

        // End of the whole zone
        GUI.EndGroup();

        #endregion

        #region Interacteurs

        // Update Down Point for Box
        r = GetRect(4, r.yMax + _paddingBetweenGUIObject);

        // The whole zone
        GUI.BeginGroup(r, style);

        // This title sits at y 0 instead of _paddingTop, unlike the titles built from
        // descriptionBackground.
        GUI.Label(new Rect(_paddingLeft, 0, r.width, _heightGUIObject), "Interacteurs");

        // Checkbox for interactors
        bool[] bTmp = new bool[] { VariablesManipulation.bRazerHydra, VariablesManipulation.bLeapMotion, VariablesManipulation.bOptitrack };

        // Snapshot of the three device flags taken before any toggle is drawn, used below to undo
        // a change that would leave none of them selected.
        VariablesManipulation.bRazerHydra = GUI.Toggle(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, r.width, _heightGUIObject), VariablesManipulation.bRazerHydra, "Razer Hydra");
        // Each toggle that ends up checked clears the other two, so the one processed last wins.
        // For example, with Razer Hydra checked and the user clicking Leap motion, this block
        // first clears Leap, then the Leap toggle receives the click, flips to true and clears
        // Razer Hydra.
        if (VariablesManipulation.bRazerHydra)
        {
            VariablesManipulation.bLeapMotion = false;
            VariablesManipulation.bOptitrack = false;
        }

        VariablesManipulation.bLeapMotion = GUI.Toggle(new Rect(_paddingLeft, (_heightGUIObject + _paddingBetweenGUIObject) * 2, r.width, _heightGUIObject), VariablesManipulation.bLeapMotion, "Leap motion");
        if (VariablesManipulation.bLeapMotion)
        {
            VariablesManipulation.bRazerHydra = false;
            VariablesManipulation.bOptitrack = false;
        }

        // The label says "Kinect" but the value is stored in bOptitrack, which SaveData writes
        // under the "Optitrack" parameter name.
        VariablesManipulation.bOptitrack = GUI.Toggle(new Rect(_paddingLeft, (_heightGUIObject + _paddingBetweenGUIObject) * 3, r.width, _heightGUIObject), VariablesManipulation.bOptitrack, "Kinect");
        if (VariablesManipulation.bOptitrack)
        {
            VariablesManipulation.bRazerHydra = false;
            VariablesManipulation.bLeapMotion = false;
        }

        // Disable kinect if OS is too old
        if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version < new Version(6, 2, 9200, 0))
        {
            // Forces this option off on any platform other than Win32NT and on Windows versions
            // below 6.2.9200, whatever the user clicked.
            VariablesManipulation.bOptitrack = false;
        }

        // Check if there is almost one checkbox true
        if (!VariablesManipulation.bRazerHydra && !VariablesManipulation.bLeapMotion && !VariablesManipulation.bOptitrack)
        {
            // If the clicks left every device unchecked, the snapshot is restored. Unchecking the
            // only selected device therefore has no effect, so at least one stays selected
            // whenever one was selected at the start of the pass.
            VariablesManipulation.bRazerHydra = bTmp[0];
            VariablesManipulation.bLeapMotion = bTmp[1];
            VariablesManipulation.bOptitrack = bTmp[2];
        }

        // End of the whole zone
        GUI.EndGroup();


        if (VariablesManipulation.sTaskName == "Task5")
        {
            // Task5 only: adds a box below the device group, and the later boxes stack under it
            // through r.yMax.
            r = GetRect(3, r.yMax + _paddingBetweenGUIObject);

            descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);
            GUI.BeginGroup(r, style);

            GUI.Label(descriptionBackground, "Distance between Start and End  (%)");
            // Only the text field is drawn, at the third row; there is no label in the left half
            // of this row.
            _distance = GUI.TextField(new Rect((r.width - 20) / 2, (_heightGUIObject + _paddingBetweenGUIObject) * 2, (r.width - 20) / 2, _heightGUIObject), _distance);
            try
            {
                // On a parse failure the distance becomes 0 while the typed text is left
                // unchanged, unlike the fields that reset their text.
                VariablesManipulation.task5Distance = int.Parse(_distance);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                VariablesManipulation.task5Distance = 0;
            }


            GUI.enabled = true;

            // End of the whole zone
            GUI.EndGroup();
        }
        // Task6 only: two stacked boxes, one for the sphere count and one for the sphere size.
        if (VariablesManipulation.sTaskName == "Task6")
        {
            r = GetRect(3, r.yMax + _paddingBetweenGUIObject);

            descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);
            GUI.BeginGroup(r, style);

            GUI.Label(descriptionBackground, "Number of spheres");
            _nbSpheres = GUI.TextField(new Rect((r.width - 20) / 2, (_heightGUIObject + _paddingBetweenGUIObject) * 2, (r.width - 20) / 2, _heightGUIObject), _nbSpheres);
            try
            {
                VariablesManipulation.task6NbSpheres = int.Parse(_nbSpheres);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                // An invalid or empty count falls back to 8 spheres without changing the typed
                // text.
                VariablesManipulation.task6NbSpheres = 8;
            }

            GUI.enabled = true;

            // End of the whole zone
            GUI.EndGroup();

            r = GetRect(3, r.yMax + _paddingBetweenGUIObject);

            descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);
            GUI.BeginGroup(r, style);

            GUI.Label(descriptionBackground, "Size of spheres (%)");
            _sizeSpheres = GUI.TextField(new Rect((r.width - 20) / 2, (_heightGUIObject + _paddingBetweenGUIObject) * 2, (r.width - 20) / 2, _heightGUIObject), _sizeSpheres);
            try
            {
                VariablesManipulation.task6SizeSpheres = int.Parse(_sizeSpheres);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                // An invalid or empty size falls back to 100 percent without changing the typed
                // text.
                VariablesManipulation.task6SizeSpheres = 100;
            }

            GUI.enabled = true;

            // End of the whole zone
            GUI.EndGroup();
        }

        #endregion

        #region Light and Shadow

        r = GetRect(2, r.yMax + _paddingBetweenGUIObject);

        descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);

        GUI.BeginGroup(r, style);
        GUI.Label(descriptionBackground, "Light");

        // The toggle writes directly to the shared flag, so no local copy needs to be kept in
        // sync.
        VariablesManipulation.bShadows = GUI.Toggle(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, r.width - 20, _heightGUIObject), VariablesManipulation.bShadows, "Shadows");

        GUI.EndGroup();

        #endregion

        #region View Point

        // Update Down Point for Box
        r = GetRect(2, r.yMax + _paddingBetweenGUIObject);

        GUI.BeginGroup(r, style);

        // Uses the title rectangle left over from the Light group, which is identical since only
        // r's position changed.
        GUI.Label(descriptionBackground, "ViewPoint");
        _viewPointInt = GUI.Toolbar(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, r.width - 20, _heightGUIObject), _viewPointInt, _viewPointStrings);

        GUI.EndGroup();

        #endregion

        #region Avatar

        // The Avatar and Hands groups are neither drawn nor parsed while Leap motion is the
        // selected device, so avatarSize keeps its last value.
        if (!VariablesManipulation.bLeapMotion)
        {
            // Update Down Point for Box
            r = GetRect(3, r.yMax + _paddingBetweenGUIObject);

            descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);

            GUI.BeginGroup(r, style);

            GUI.Label(descriptionBackground, "Avatar");
            _avatarInt = GUI.Toolbar(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, r.width - 20, _heightGUIObject), _avatarInt, _avatarStrings);

            GUI.Label(new Rect(_paddingLeft, (_heightGUIObject + _paddingBetweenGUIObject) * 2, (r.width - 20) / 2, _heightGUIObject), "Avatar Size (cm)");
            _sAvatarSize = GUI.TextField(new Rect((r.width - 20) / 2, (_heightGUIObject + _paddingBetweenGUIObject) * 2, (r.width - 20) / 2, _heightGUIObject), _sAvatarSize);

            GUI.EndGroup();

            try
            {
                // Same fallback pattern as the interval: a failed parse leaves avatarSize at 1 and
                // resets the text to "1".
                VariablesManipulation.avatarSize = 1;
                VariablesManipulation.avatarSize = int.Parse(_sAvatarSize);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                _sAvatarSize = "1";
            }
        }

        #endregion

        #region Hand

        if (!VariablesManipulation.bLeapMotion)
        {
            // Update Down Point for Box
            r = GetRect(2, r.yMax + _paddingBetweenGUIObject);

            descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);

            GUI.BeginGroup(r, style);
            GUI.Label(descriptionBackground, "Hands");

            // Both hands are independent checkboxes, each half of the usable width, so both, one
            // or neither can be set.
            VariablesManipulation.bLeftHand = GUI.Toggle(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, (r.width - 20) / 2, _heightGUIObject), VariablesManipulation.bLeftHand, "Left Hand");
            VariablesManipulation.bRightHand = GUI.Toggle(new Rect(_paddingLeft + (r.width - 20) / 2, _heightGUIObject + _paddingBetweenGUIObject, (r.width - 20) / 2, _heightGUIObject), VariablesManipulation.bRightHand, "Right Hand");

            GUI.EndGroup();
        }

        #endregion

        #region Selection

        // Update Down Point for Box
        r = GetRect(3, r.yMax + _paddingBetweenGUIObject);

        // The whole zone
        descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);
        // The optional Light Ray toggle sits in this group's third row, which is why the box is
        // three rows tall.
        GUI.BeginGroup(r, style);

        GUI.Label(descriptionBackground, "Selection");

        // Get the value of the toolbar choice
        _selectionInt = GUI.Toolbar(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, r.width - 20, _heightGUIObject), _selectionInt, _selectionStrings);
        // Disable group if Naturalistic task is selected
        if (_selectionStrings[_selectionInt] != "Raycasting")
        {
            // Greys out the Light Ray toggle unless Raycasting is chosen; GUI.enabled goes back to
            // true just before the group ends.
            GUI.enabled = false;
        }
        else
        {
            // Raycasting resets the attachment choice to index 0, which is "Auto" when both
            // attachment modes are available.
            _autoControlledInt = 0;
        }

        // Choice of Task with Light
        if (VariablesManipulation.sTaskName == "Task1")
        {
            // Shown only for Task1. Its value is still saved as the Light Ray parameter for every
            // task.
            VariablesManipulation.bWithLigthRay = GUI.Toggle(new Rect(10, (_heightGUIObject + _paddingBetweenGUIObject) * 2, r.width - 20, _heightGUIObject), VariablesManipulation.bWithLigthRay, "Light Ray");
        }

        GUI.enabled = true;

        // End of the whole zone
        GUI.EndGroup();

        #endregion

        #region ObjectAttachement

        // Update Down Point for Box
        r = GetRect(2, r.yMax + _paddingBetweenGUIObject);

        // Add background, title
        descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);
        GUI.BeginGroup(r, style);

        GUI.Label(descriptionBackground, "Object attachement");

        // Get the value of the toolbar choice
        if (_selectionStrings[_selectionInt] == "Natural")
        {
            // Under Natural selection every attachment option is offered. Otherwise the toolbar
            // shows only the first option, so the index it returns is always 0.
            _autoControlledInt = GUI.Toolbar(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, r.width - 20, _heightGUIObject), _autoControlledInt, _autoControlledStrings);
        }
        else
        {
            _autoControlledInt = GUI.Toolbar(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, r.width - 20, _heightGUIObject), _autoControlledInt, new string[] { _autoControlledStrings[0] });
        }

        // End of the whole zone
        GUI.EndGroup();

        #endregion

        #region Objects

        GUI.skin.label.fontStyle = FontStyle.Bold;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;

        // The object-count group appears only for Task1 and Task2; for other tasks the stored
        // counts keep whatever values they already had.
        if (VariablesManipulation.sTaskName == "Task1" || VariablesManipulation.sTaskName == "Task2")
        {
            // Eight rows: the title, a "Number of objects" header and six label/field pairs. At 35
            // pixels each that gives 280 pixels.
            r = GetRect(8, r.yMax + _paddingBetweenGUIObject);

            // The whole zone
            GUI.BeginGroup(r, style);

            Rect r1 = new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, r.width * 0.6f, _heightGUIObject);
            // The field column starts where the 60% label column ends, and its width leaves 10
            // pixels of margin on each side. For a 270-pixel box, labels are 162 wide and fields
            // start at 162 with a width of 88.
            Rect r2 = new Rect(r1.width, _heightGUIObject + _paddingBetweenGUIObject, r.width * 0.4f - 2 * _paddingLeft, _heightGUIObject);

            // description
            GUI.Label(descriptionBackground, "Objects");

            GUI.skin.label.fontStyle = FontStyle.Normal;
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;

            GUI.Label(r1, "Number of objects");

            // Every pair below moves both rectangles down by one 35-pixel row, so the six pairs
            // sit at y 70 through 245.
            float heightStep = _heightGUIObject + _paddingBetweenGUIObject;

            // get the number of Objects entered by the user
            r1.y += heightStep;
            GUI.Label(r1, "Cylindre");
            r2.y += heightStep;
            _sNbCylindre = GUI.TextField(r2, _sNbCylindre);

            r1.y += heightStep;
            GUI.Label(r1, "Cube");
            r2.y += heightStep;
            _sNbCube = GUI.TextField(r2, _sNbCube);

            r1.y += heightStep;
            GUI.Label(r1, "Rectangle");
            r2.y += heightStep;
            _sNbRectangle = GUI.TextField(r2, _sNbRectangle);

            r1.y += heightStep;
            GUI.Label(r1, "Sphere");
            r2.y += heightStep;
            _sNbSphere = GUI.TextField(r2, _sNbSphere);

            r1.y += heightStep;
            GUI.Label(r1, "Pentagone (not implemented)");
            r2.y += heightStep;
            _sNbPentagone = GUI.TextField(r2, _sNbPentagone);

            r1.y += heightStep;
            GUI.Label(r1, "Size of the Object (cm)");
            r2.y += heightStep;
            _sSizeObjects = GUI.TextField(r2, _sSizeObjects);

            try
            {
                // For each count, a failed parse leaves the value at 0 and empties the text. An
                // empty field then keeps failing the parse, so the count stays 0 until a valid
                // number is typed.
                VariablesManipulation.iNbCylindre = 0;
                VariablesManipulation.iNbCylindre = int.Parse(_sNbCylindre);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                _sNbCylindre = string.Empty;
            }

            try
            {
                VariablesManipulation.iNbCube = 0;
                VariablesManipulation.iNbCube = int.Parse(_sNbCube);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                _sNbCube = string.Empty;
            }


            try
            {
                VariablesManipulation.iNbRectangle = 0;
                VariablesManipulation.iNbRectangle = int.Parse(_sNbRectangle);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                _sNbRectangle = string.Empty;
            }

            // The sphere field is shown for both tasks, but its value is parsed only for Task1;
            // Task2 always stores 0 spheres.
            if (VariablesManipulation.sTaskName == "Task1")
            {
                try
                {
                    VariablesManipulation.iNbSphere = 0;
                    VariablesManipulation.iNbSphere = int.Parse(_sNbSphere);
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                    _sNbSphere = string.Empty;
                }
            }
            else
            {
                VariablesManipulation.iNbSphere = 0;
            }

            try
            {
                VariablesManipulation.iNbPentagone = 0;
                VariablesManipulation.iNbPentagone = int.Parse(_sNbPentagone);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                _sNbPentagone = string.Empty;
            }

            try
            {
                // The object size falls back to 1 rather than 0, yet its text is emptied on
                // failure like the counts.
                VariablesManipulation.iSizeObjects = 1;
                VariablesManipulation.iSizeObjects = int.Parse(_sSizeObjects);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                _sSizeObjects = string.Empty;
            }

            GUI.EndGroup();
        }

        #endregion

        #region Patient & Du

        // Update Down Point for Box
        r = GetRect(2, r.yMax + _paddingBetweenGUIObject);

        // Add backgroung, title
        descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);
        GUI.BeginGroup(r, style);

        GUI.skin.label.fontStyle = FontStyle.Bold;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label(descriptionBackground, "Save data");

        GUI.skin.label.fontStyle = FontStyle.Normal;
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;

        // Patient Name
        GUI.Label(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, r.width * 0.6f, _heightGUIObject), "Patient number");
        // The patient number is free text written straight into the shared store with no parsing,
        // so any string, including an empty one, is kept.
        Rect r2Tmp = new Rect((r.width - 20) * 0.6f, _heightGUIObject + _paddingBetweenGUIObject, r.width * 0.4f - _paddingLeft, _heightGUIObject);
        VariablesManipulation.sNumPatient = GUI.TextField(r2Tmp, VariablesManipulation.sNumPatient);

        // End of the whole zone
        GUI.EndGroup();

        #endregion

        #region Time

        // Update Down Point for Box
        r = GetRect(4, r.yMax + _paddingBetweenGUIObject);

        // Add backgroung, title
        descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);
        GUI.BeginGroup(r, style);

        GUI.skin.label.fontStyle = FontStyle.Bold;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label(descriptionBackground, "Time");

        GUI.skin.label.fontStyle = FontStyle.Normal;
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;

        GUI.Label(new Rect(_paddingLeft, _heightGUIObject + _paddingBetweenGUIObject, (r.width - 20) * 0.5f, _heightGUIObject), "Time of scene in s");
        r2Tmp = new Rect(r.width * 0.5f, _heightGUIObject + _paddingBetweenGUIObject, r.width * 0.5f - 2 * _paddingLeft, _heightGUIObject);
        _sTime = GUI.TextField(r2Tmp, _sTime);

        // Hint line placed at y 50, between the Time row (y 35) and the Lag row (y 105).
        GUI.Label(new Rect(_paddingLeft, _heightGUIObject * 2, (r.width - 20) * 0.5f, _heightGUIObject), "(0 = unlimited)");

        GUI.Label(new Rect(_paddingLeft, (_heightGUIObject + _paddingBetweenGUIObject) * 3, r.width * 0.5f, _heightGUIObject), "Lag (ms)");
        r2Tmp = new Rect(r.width * 0.5f, (_heightGUIObject + _paddingBetweenGUIObject) * 3, r.width * 0.5f - 2 * _paddingLeft, _heightGUIObject);
        _sLag = GUI.TextField(r2Tmp, _sLag);

        try
        {
            // A non-numeric time falls back to 0, which the hint above describes as unlimited, and
            // the text resets to "0".
            VariablesManipulation.iTime = 0;
            VariablesManipulation.iTime = int.Parse(_sTime);
        }
        catch (Exception e)
        {
            Debug.Log(e);
            _sTime = "0";
        }

        try
        {
            // Lag is parsed as a float, so fractional milliseconds such as "12.5" are accepted;
            // invalid text gives 0.
            VariablesManipulation.fLag = 0;
            VariablesManipulation.fLag = float.Parse(_sLag);
        }
        catch (Exception e)
        {
            Debug.Log(e);
            _sLag = "0";
        }

        // End of the whole zone
        GUI.EndGroup();


        #endregion


        // A one-row box separated from the Time group by twice the usual 10-pixel gap.
        r = GetRect(1, r.yMax + 2 * _paddingBetweenGUIObject);

        descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width * 0.5f, _heightGUIObject);
        GUI.BeginGroup(r, style);

        GUI.skin.label.fontStyle = FontStyle.Normal;
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;

        GUI.Label(descriptionBackground, "Sensitivity (real : 1)");

        // The field starts where the half-width label ends and is offset by half the top padding,
        // so it lines up with the label row.
        _sSensitivity = GUI.TextField(new Rect(descriptionBackground.width, _paddingTop * 0.5f, r.width * 0.5f - 2 * _paddingLeft, _heightGUIObject), _sSensitivity);

        try
        {
            // Invalid text gives a sensitivity of 0 and resets the field to "0", even though the
            // label gives 1 as the real-scale value.
            VariablesManipulation.fSensitivity = 0;
            VariablesManipulation.fSensitivity = float.Parse(_sSensitivity);
        }
        catch (Exception e)
        {
            Debug.Log(e);
            _sSensitivity = "0";
        }
        GUI.EndGroup();



        // The split-mode grid and the Rotation toggle appear only for Task2 and Task3.
        if (VariablesManipulation.sTaskName == "Task2" || VariablesManipulation.sTaskName == "Task3")
        {
            r = GetRect(5, r.yMax + _paddingBetweenGUIObject);

            descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);
            GUI.BeginGroup(r, style);
            GUI.Label(descriptionBackground, "Choix du découpage de la scène");

            // With five options in two columns the grid has three rows, and it is drawn 75 pixels
            // tall at 80% of the box width.
            VariablesManipulation.splitArea = GUI.SelectionGrid(new Rect(r.width * 0.1f, _heightGUIObject + _paddingBetweenGUIObject, r.width * 0.8f, _heightGUIObject * 3), VariablesManipulation.splitArea, _toolbarStringSplit, 2);

            VariablesManipulation.bRotation = GUI.Toggle(new Rect(r.width * 0.1f, (_heightGUIObject + _paddingBetweenGUIObject) * 6, r.width, _heightGUIObject), VariablesManipulation.bRotation, "Rotation");

            GUI.EndGroup();
        }

        // The base shape choice appears only for Task3, but SaveData maps and records
        // _itoolBarSocle for every task.
        if (VariablesManipulation.sTaskName == "Task3")
        {
            r = GetRect(2, r.yMax + _paddingBetweenGUIObject);


            // wrap on an area, beginning of a new zone
            descriptionBackground = new Rect(_paddingLeft, _paddingTop, r.width, _heightGUIObject);
            GUI.BeginGroup(r, style);

            // write the label for toolbar
            GUI.Label(new Rect(10, 0, r.width, _heightGUIObject), "Choix du socle");
            // This toolbar spans the full box width from x 0, unlike the other toolbars, which are
            // inset by 10 pixels on each side.
            _itoolBarSocle = GUI.Toolbar(new Rect(0, _heightGUIObject + _paddingBetweenGUIObject, r.width, _heightGUIObject), _itoolBarSocle, _toolbarStringSocle);

            // End of the whole zone
            GUI.EndGroup();
        }

        // The button area is a group without a box style, so no frame is drawn around Play Scene.
        r = GetRect(2, r.yMax + _paddingBetweenGUIObject);

        // GUI.color tints every control drawn after this point in this pass.
        GUI.color = Color.yellow;
        // Set the Play Scene Button Area
        GUI.BeginGroup(r);

        // If enter key is pressed send to scene
        if (Input.GetKeyDown(KeyCode.Return) || GUI.Button(new Rect(r.width * 0.25f, _paddingBetweenGUIObject, r.width * 0.5f, 2 * _heightGUIObject), "Play Scene"))
        {
            // The Return key and the button click both lead to the same save, which in turn
            // triggers the scene load in Update.
            SaveData();
        }

        GUI.EndGroup();


        // special box to set size
        if (_heightMax != Screen.height)
        {
            // Closes the scroll view opened at the top of OnGUI; both checks see the same
            // _heightMax.
            GUI.EndScrollView();
        }

        // Records where the content ended so the next pass can decide whether to scroll. For
        // example, on a 600-pixel screen a menu ending at 900 gives a 900-pixel scroll area, while
        // one ending at 500 is raised to 600 and no scroll view is used.
        _heightMax = r.yMax;

        if (_heightMax < Screen.height)
        {
            _heightMax = Screen.height;
        }
    }

    #endregion

    #region Private functions

    /// <summary>
    /// Get the rectangle position of a GUI object
    /// </summary>
    /// <param name="nbObjectOfThisGroup">Number of Object of a group</param>
    /// <param name="currentHeight">Previous Height</param>
    /// <returns></returns>
    Rect GetRect(int nbObjectOfThisGroup, float currentHeight)
    {
        // Every box has the same x and width, and only y and height vary. On a 1000-pixel-wide
        // screen the padding is 50, so x = 300 + 50 = 350 and the width is 0.30 × 900 = 270; a
        // three-row box is 3 × 35 = 105 pixels tall.
        return new Rect(_CenterBox + _paddingWidth,
                                                currentHeight,
                                                0.30f * (Screen.width - _paddingWidth * 2),
                                                nbObjectOfThisGroup * (_heightGUIObject + _paddingBetweenGUIObject));
    }

    /// <summary>
    /// Save data in VariablesManipulation
    /// </summary>
    void SaveData()
    {
        // --- Set user choices --- 
        switch (_backgroundInt)
        {
            // Each index maps to one enum value. An index with no matching case leaves the stored
            // type unchanged.
            case 0:
                VariablesManipulation.backgroundType = VariablesManipulation.backgroundTypes.None;
                break;

            case 1:
                VariablesManipulation.backgroundType = VariablesManipulation.backgroundTypes.Grid;
                break;

            case 2:
                VariablesManipulation.backgroundType = VariablesManipulation.backgroundTypes.Realistic;
                break;
        }

        switch (_viewPointInt)
        {
            case 0:
                VariablesManipulation.viewPointType = VariablesManipulation.viewPointTypes.Fixed;
                break;

            case 1:
                VariablesManipulation.viewPointType = VariablesManipulation.viewPointTypes.TrackIR;
                break;
        }

        switch (_avatarInt)
        {
            case 0:
                VariablesManipulation.avatarType = VariablesManipulation.avatarTypes.Pointer;
                break;

            case 1:
                VariablesManipulation.avatarType = VariablesManipulation.avatarTypes.NaturalistHand;
                break;
        }

        switch (_selectionInt)
        {
            case 0:
                VariablesManipulation.selectionType = VariablesManipulation.selectionTypes.Naturalistic;
                break;

            case 1:
                VariablesManipulation.selectionType = VariablesManipulation.selectionTypes.Raycasting;
                break;
        }


        // Switches on the option text, not the index, because the arrays differ by task. In Task2
        // index 0 is "Controlled", whereas in Task1 index 0 is "Auto".
        switch (_autoControlledStrings[_autoControlledInt])
        {
            case "Auto":
                VariablesManipulation.objectAttachementType = VariablesManipulation.autoOrControlled.auto;
                break;

            case "Controlled":
                VariablesManipulation.objectAttachementType = VariablesManipulation.autoOrControlled.controlled;
                break;
        }

        switch (_itoolBarSocle)
        {
            case 0:
                VariablesManipulation.socle = VariablesManipulation.socleType.random;
                break;

            case 1:
                VariablesManipulation.socle = VariablesManipulation.socleType.square;
                break;

            case 2:
                VariablesManipulation.socle = VariablesManipulation.socleType.circle;
                break;
        }


        // --- Save and launch scene ---
        VariablesManipulation.Clear();
        // Clear runs first, so each save produces a fresh list. Each entry is a "Name;value"
        // string, and values come either from the label at the chosen index or from the
        // already-parsed shared fields.
        VariablesManipulation.AddParam("Background Type;" + _backgroundStrings[_backgroundInt]);
        VariablesManipulation.AddParam("Interval;" + VariablesManipulation.fInterval);
        VariablesManipulation.AddParam("Distance;" + VariablesManipulation.task5Distance);
        VariablesManipulation.AddParam("Spheres;" + VariablesManipulation.task6NbSpheres);
        VariablesManipulation.AddParam("Shadows;" + VariablesManipulation.bShadows);

        VariablesManipulation.AddParam("ViewPoint Type;" + _viewPointStrings[_viewPointInt]);
        VariablesManipulation.AddParam("Avater Type;" + _avatarStrings[_avatarInt]);
        VariablesManipulation.AddParam("AvatarSize;" + VariablesManipulation.avatarSize);
        VariablesManipulation.AddParam("Left Hand;" + VariablesManipulation.bLeftHand);
        VariablesManipulation.AddParam("Right Hand;" + VariablesManipulation.bRightHand);

        VariablesManipulation.AddParam("Selection Type;" + _selectionStrings[_selectionInt]);
        VariablesManipulation.AddParam("Light Ray;" + VariablesManipulation.bWithLigthRay);

        VariablesManipulation.AddParam("Auto Controlled Type;" + _autoControlledStrings[_autoControlledInt]);

        VariablesManipulation.AddParam("Razer Hydra;" + VariablesManipulation.bRazerHydra);
        VariablesManipulation.AddParam("LeapMotion;" + VariablesManipulation.bLeapMotion);
        VariablesManipulation.AddParam("Optitrack;" + VariablesManipulation.bOptitrack);


        VariablesManipulation.AddParam("Objects Size;" + VariablesManipulation.iSizeObjects);
        VariablesManipulation.AddParam("NbPatient;" + VariablesManipulation.sNumPatient);

        VariablesManipulation.AddParam("Time;" + VariablesManipulation.iTime);
        VariablesManipulation.AddParam("Rotation;" + VariablesManipulation.bRotation);

        VariablesManipulation.AddParam("Socle;" + _toolbarStringSocle[_itoolBarSocle]);
        // splitArea indexes the five-entry split array here, so its value must stay between 0 and
        // 4.
        VariablesManipulation.AddParam("SplitMode;" + _toolbarStringSplit[VariablesManipulation.splitArea]);
        VariablesManipulation.AddParam("Lag(ms);" + VariablesManipulation.fLag);
        VariablesManipulation.AddParam("Sensitivity;" + VariablesManipulation.fSensitivity);
        // Setting the scene name is what makes Update load the task scene on the next frame.
        VariablesManipulation.sSceneName = VariablesManipulation.sTaskName;

        // Called after every shared field has been assigned above, so the saved preferences
        // reflect this session's choices.
        VariablesManipulation.SavePlayerPrefs();
    }

    #endregion
}
