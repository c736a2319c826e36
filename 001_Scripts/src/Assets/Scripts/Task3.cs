/*
 * Runs a placement exercise in Unity. Start builds a boite, square or round, in the Destination
 * area and four coloured tige objects of the same shape in the Origin area. Update then lets each
 * hand grab a tige, carry it and validate it. While a hand holds a tige, the hold time is summed
 * per colour. On validation, the tige's per-axis gap to the boite's matching coloured point and
 * its summed time are logged through VariablesManipulation, and the tige is destroyed; once all
 * four are gone the task ends and the data is saved after every avatar position writer is closed.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Builds on Task, whose init, timer, avatar, pause and end state (InitTask, StartTimer, _avatar,
/// _timerActive, _dtDateTime, getEndTask) are used here; Update's validation blocks read the boite
/// and tige fields that Start fills.
/// </summary>
public class Task3 : Task
{
	
	/// <summary>
	/// The prefabs come in pairs: the Carree versions are used together when bChooseBox is true and
	/// the Cercle versions otherwise, so the boite and all four tige share one shape in a run.
	/// </summary>
	public GameObject boiteCarreePrefab;
	public GameObject boiteCerclePrefab;
	public GameObject tigeCarreePrefab;
	public GameObject tigeCerclePrefab;
	
	/// <summary>
	/// These materials are given to the four tige in Start; the shadow copies get their own grey
	/// transparent tint instead.
	/// </summary>
	public Material matRed;
	public Material matGreen;
	public Material matYellow;
	public Material matBlue;
	
	/// <summary>
	/// The scene objects named "Origin" and "Destination" are looked up in Start; the tige are
	/// parented to the first and the boite to the second.
	/// </summary>
	GameObject AreaOrigin; GameObject AreaDestination;
	private GameObject boite;
	private GameObject tigeRed;
	private GameObject tigeBlue;
	private GameObject tigeYellow;
	private GameObject tigeGreen;
	/// <summary>
	/// Holds the time at which a hand's current grab began, taken from _dtDateTime on the first
	/// frame that hand selects a collider.
	/// </summary>
	private DateTime _tsStartLeft;
	private DateTime _tsStartRight;
	/// <summary>
	/// Sums the grab time for each colour over every grab of that tige by either hand; it is logged
	/// in seconds when the tige is validated.
	/// </summary>
	TimeSpan tempsRed = TimeSpan.Zero;
	TimeSpan tempsGreen = TimeSpan.Zero;
	TimeSpan tempsYellow = TimeSpan.Zero;
	TimeSpan tempsBlue = TimeSpan.Zero;
	/// <summary>
	/// Each flag is true while its hand is in a grab; it catches the first select frame, which sets
	/// the start time, and the first release frame, which adds the time.
	/// </summary>
	private bool startRight;
	private bool startLeft;
	public static bool boCollisionWithBox = false;

	// Use this for initialization
	void Start ()
	{
		// InitTask runs before anything reads Task state, and the four counters are reset so each
		// run starts from zero.
		InitTask();
		tempsRed = tempsGreen = tempsYellow = tempsBlue = TimeSpan.Zero;
		
		/// Split area
		const int divideArea = 2;
		// The party index returned by SplitArea decides below whether the boite is turned.
		int iCurrentParty = SplitArea ();
		
		AreaOrigin = GameObject.Find("Origin");
		AreaDestination = GameObject.Find("Destination");
		
		bool bChooseBox = false;
		// In random mode, Random.Range(0, 2) > 1 is true for about half the draws and picks the
		// square set; square mode forces it, and any other mode leaves it false, which gives the
		// round set.
		if (VariablesManipulation.socle == VariablesManipulation.socleType.random)
			bChooseBox = UnityEngine.Random.Range(0f, divideArea) > (divideArea - 1f); 
		else if (VariablesManipulation.socle == VariablesManipulation.socleType.square)
			bChooseBox = true;
		
		/// Instantiation de la boite
		boite = null;
		if (bChooseBox)
			boite = (GameObject)Instantiate (boiteCarreePrefab, AreaDestination.transform.position, boiteCarreePrefab.transform.rotation);
		else
			boite = (GameObject)Instantiate (boiteCerclePrefab, AreaDestination.transform.position, boiteCerclePrefab.transform.rotation);
		
		// For parties 0 and 1, the boite is rolled -90 degrees about its forward axis.
		if (iCurrentParty == 0 || iCurrentParty == 1)
			boite.transform.Rotate (Vector3.forward * -90);
		
		boite.transform.parent = AreaDestination.transform;
		// After parenting, only the local y is changed, to minus half of Destination's y scale; x
		// and z stay as they were at the spawn point.
		boite.transform.localPosition = new Vector3 (boite.transform.localPosition.x, -AreaDestination.transform.localScale.y / 2, boite.transform.localPosition.z);
		
		/// Instantiation des tiges
		tigeRed = null;
		tigeGreen = null;
		tigeYellow = null;
		tigeBlue = null;
		
		if (bChooseBox)
		{
			tigeRed = (GameObject)Instantiate(tigeCarreePrefab, AreaOrigin.transform.position, tigeCarreePrefab.transform.rotation);
			tigeGreen = (GameObject)Instantiate(tigeCarreePrefab, AreaOrigin.transform.position, tigeCarreePrefab.transform.rotation);
			tigeYellow = (GameObject)Instantiate(tigeCarreePrefab, AreaOrigin.transform.position, tigeCarreePrefab.transform.rotation);
			tigeBlue = (GameObject)Instantiate(tigeCarreePrefab, AreaOrigin.transform.position, tigeCarreePrefab.transform.rotation);
		}
		else
		{
			tigeRed = (GameObject)Instantiate(tigeCerclePrefab, AreaOrigin.transform.position, tigeCerclePrefab.transform.rotation);
			tigeGreen = (GameObject)Instantiate(tigeCerclePrefab, AreaOrigin.transform.position, tigeCerclePrefab.transform.rotation);
			tigeYellow = (GameObject)Instantiate(tigeCerclePrefab, AreaOrigin.transform.position, tigeCerclePrefab.transform.rotation);
			tigeBlue = (GameObject)Instantiate(tigeCerclePrefab, AreaOrigin.transform.position, tigeCerclePrefab.transform.rotation);
		}
		
		
		// These names matter because Update matches the hand collider's name against them to pick
		// the counter, the point and the log labels.
		tigeRed.name = "tigeRed";
		tigeGreen.name = "tigeGreen";
		tigeYellow.name = "tigeYellow";
		tigeBlue.name = "tigeBlue";
		
		// If the x scale, rounded to one decimal, is 0.5 (for example 0.47 gives 4.7, which rounds
		// to 5), the row runs along z; otherwise it runs along x. With a scale of 1, the offsets
		// 0.2, 0.4, 0.6 and 0.8 minus 0.5 give -0.3, -0.1, 0.1 and 0.3, and y is 0.385. The tige
		// have no parent yet, so these local values are world coordinates, and the later parenting
		// keeps that world position.
		if (Math.Round(AreaOrigin.transform.localScale.x * 10) == 5)
			tigeRed.transform.localPosition = new Vector3(tigeRed.transform.localPosition.x, 0.385f, 0.2f - AreaOrigin.transform.localScale.z / 2);
		else
			tigeRed.transform.localPosition = new Vector3(0.2f - AreaOrigin.transform.localScale.x / 2, 0.385f, tigeRed.transform.localPosition.z);

		// Colour only marks a tige on screen; Update tells the tige apart by name, not by
		// material.
		tigeRed.renderer.material = matRed;

		
		if (Math.Round(AreaOrigin.transform.localScale.x * 10) == 5)
			tigeGreen.transform.localPosition = new Vector3(tigeGreen.transform.localPosition.x, 0.385f, 0.4f - AreaOrigin.transform.localScale.z / 2);
		else
			tigeGreen.transform.localPosition = new Vector3(0.4f - AreaOrigin.transform.localScale.x / 2, 0.385f, tigeGreen.transform.localPosition.z);
		
		tigeGreen.renderer.material = matGreen;

		
		if (Math.Round(AreaOrigin.transform.localScale.x * 10) == 5)
			tigeYellow.transform.localPosition = new Vector3(tigeYellow.transform.localPosition.x, 0.385f, 0.6f - AreaOrigin.transform.localScale.z / 2);
		else
			tigeYellow.transform.localPosition = new Vector3(0.6f - AreaOrigin.transform.localScale.x / 2, 0.385f, tigeYellow.transform.localPosition.z);
		
		tigeYellow.renderer.material = matYellow;

		
		if (Math.Round(AreaOrigin.transform.localScale.x * 10) == 5)
			tigeBlue.transform.localPosition = new Vector3(tigeBlue.transform.localPosition.x, 0.385f, 0.8f - AreaOrigin.transform.localScale.z / 2);
		else
			tigeBlue.transform.localPosition = new Vector3(0.8f - AreaOrigin.transform.localScale.x / 2, 0.385f, tigeBlue.transform.localPosition.z);
		
		tigeBlue.renderer.material = matBlue;

		

		// With shadows on, each tige gets a flat copy. It is cloned from the tige, so it starts at
		// the same place, squashed to 0.002 high, untagged, tinted grey at half alpha with a
		// transparent shader, and given MoveChild. The copies are made before any parenting, so
		// each clone and its tige share a world position.
		if (VariablesManipulation.bShadows == true)
		{
			GameObject redTmp = (GameObject)Instantiate (tigeRed);
			redTmp.transform.localScale = new Vector3(tigeRed.transform.localScale.x, 0.002f, tigeRed.transform.localScale.z);
			// This clears the tag the clone inherited from its tige.
			redTmp.tag = "Untagged";
			// Reading renderer.material returns the clone's own material instance, so this tint
			// does not change the tige's colour.
			redTmp.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			redTmp.renderer.material.shader = Shader.Find ("Transparent/Diffuse");
			redTmp.AddComponent<MoveChild>();
			
			
			GameObject greenTmp =(GameObject)Instantiate(tigeGreen);
			greenTmp.transform.localScale = new Vector3(tigeGreen.transform.localScale.x, 0.002f, tigeGreen.transform.localScale.z);
			greenTmp.tag = "Untagged";
			greenTmp.renderer.material.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
			greenTmp.renderer.material.shader = Shader.Find ("Transparent/Diffuse");
			greenTmp.AddComponent<MoveChild>();
			
			
			GameObject yellowTmp =(GameObject)Instantiate(tigeYellow);
			yellowTmp.transform.localScale = new Vector3(tigeYellow.transform.localScale.x, 0.002f, tigeYellow.transform.localScale.z);
			yellowTmp.tag = "Untagged";
			yellowTmp.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			yellowTmp.renderer.material.shader = Shader.Find ("Transparent/Diffuse");
			yellowTmp.AddComponent<MoveChild> ();
			
			GameObject blueTmp =(GameObject)Instantiate(tigeBlue);
			blueTmp.transform.localScale = new Vector3(tigeBlue.transform.localScale.x, 0.002f, tigeBlue.transform.localScale.z);
			blueTmp.tag = "Untagged";
			blueTmp.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			blueTmp.renderer.material.shader = Shader.Find ("Transparent/Diffuse");
			blueTmp.AddComponent<MoveChild> ();

			
			// The tige go under Origin first and each shadow then goes under its own tige, so a
			// shadow moves with its tige when it is carried.
			tigeRed.transform.parent = AreaOrigin.transform;
			tigeGreen.transform.parent = AreaOrigin.transform;
			tigeYellow.transform.parent = AreaOrigin.transform;
			tigeBlue.transform.parent = AreaOrigin.transform;

			
			redTmp.transform.parent = tigeRed.transform;
			greenTmp.transform.parent = tigeGreen.transform;
			yellowTmp.transform.parent = tigeYellow.transform;
			blueTmp.transform.parent = tigeBlue.transform;
		}
		else
		{
			// Without shadows, only the tige are parented to Origin.
			tigeRed.transform.parent = AreaOrigin.transform;
			tigeGreen.transform.parent = AreaOrigin.transform;
			tigeYellow.transform.parent = AreaOrigin.transform;
			tigeBlue.transform.parent = AreaOrigin.transform;
		}
	}

	/// <summary>
	/// Replaces goObject's material with a copy of its current one and keeps its RGB. State 1 gives
	/// a half-transparent look using the "Transparent/Diffuse with Shadow" shader and alpha 0.5.
	/// State 0 and any other value give opaque Diffuse with alpha 1. Each call creates a new
	/// Material.
	/// </summary>
	public override void ChangeColor(GameObject goObject, int iEtat) {
		
		
		Material matTmp;
		
		switch(iEtat)
		{
		case 0:
			matTmp = new Material(goObject.renderer.material);
			matTmp.shader = Shader.Find ("Diffuse");
			matTmp.color = new Color(matTmp.color.r, matTmp.color.g, matTmp.color.b, 1);
			goObject.renderer.material = matTmp;
			break;
			
		case 1:
			matTmp = new Material(goObject.renderer.material);
			matTmp.shader = Shader.Find ("Transparent/Diffuse with Shadow");
			matTmp.color = new Color(matTmp.color.r, matTmp.color.g, matTmp.color.b, 0.5f);
			goObject.renderer.material = matTmp;
			break;
			
		default:
			matTmp = new Material(goObject.renderer.material);
			matTmp.shader = Shader.Find ("Diffuse");
			matTmp.color = new Color(matTmp.color.r, matTmp.color.g, matTmp.color.b, 1);
			goObject.renderer.material = matTmp;
			break;
		}
	}
	void Update()
	{
		// Task's own per-frame work runs first.
		base.Update ();

		// if init has done
		if (Interface.getInterfaceInit()) {
			// The avatar is shown only once the interface reports its init done, and it is set
			// active again on every frame after that.
			_avatar.SetActive(true);
		}
		// Keeps the loaded scene equal to VariablesManipulation.sSceneName by loading that level
		// whenever another one is active.
		if (Application.loadedLevelName != VariablesManipulation.sSceneName)
			Application.LoadLevel (VariablesManipulation.sSceneName);
		
		// The _timerActive check limits StartTimer to a single call once init is done.
		if (Interface.getInterfaceInit() && !_timerActive)
			StartTimer();
		
		// Grab handling runs only in controlled mode; any other attachment type goes straight to
		// the validation blocks.
		switch (VariablesManipulation.objectAttachementType)
		{
			// controlled
		case VariablesManipulation.autoOrControlled.controlled:

			// Attachement "à la volée"
			/// On Select / Unselect
			// Right hand
			if (Collision.goRightCollider != null && Interface.getSelectingRight())
			{
				// startRight is false only on the first selecting frame, so _tsStartRight marks
				// when the grab began and is not reset while the grab lasts.
				if (startRight != true)
					_tsStartRight = _dtDateTime;
				startRight = true;
				// Each frame, the grabbed object is snapped to the hand. With bRotation, only the
				// hand's yaw is copied, and pitch and roll stay at zero.
				Collision.goRightCollider.transform.position = GameObject.FindWithTag ("RightHand").transform.position;
				if (VariablesManipulation.bRotation)
					Collision.goRightCollider.transform.eulerAngles = new Vector3(0, GameObject.FindWithTag ("RightHand").transform.eulerAngles.y, 0);
			}
			
			// Right hand detach
			if (Collision.goRightCollider != null && !Interface.getSelectingRight() && startRight)
			{
				// On release, the grab length is added to the counter of the tige whose name
				// matches; a held object that is not a tige adds nothing. For example, grabs of
				// 2.5 s and 1.0 s on tigeRed add up to 3.5 s in tempsRed.
				if (tigeRed != null && Collision.goRightCollider.name == tigeRed.name)
				{
					tempsRed += _dtDateTime.Subtract (_tsStartRight);
				}
				
				if (tigeGreen != null && Collision.goRightCollider.name == tigeGreen.name)
				{
					tempsGreen += _dtDateTime.Subtract (_tsStartRight);
				}
				
				if (tigeYellow != null && Collision.goRightCollider.name == tigeYellow.name)
				{
					tempsYellow += _dtDateTime.Subtract (_tsStartRight);
				}
				
				if (tigeBlue != null && Collision.goRightCollider.name == tigeBlue.name)
				{
					tempsBlue += _dtDateTime.Subtract (_tsStartRight);
				}
				
				// Clearing the flag stops the same grab from being added again on later frames
				// while the collider stays set.
				startRight = false;
			}
			
			// Left hand
			if (Collision.goLeftCollider != null && Interface.getSelectingLeft())
			{
				if (startLeft != true)
					_tsStartLeft = _dtDateTime;
				startLeft = true;
				Collision.goLeftCollider.transform.position = GameObject.FindWithTag ("LeftHand").transform.position;
				if (VariablesManipulation.bRotation)
					Collision.goLeftCollider.transform.eulerAngles = new Vector3(0, GameObject.FindWithTag ("LeftHand").transform.eulerAngles.y, 0);
			}
			
			// Left hand detach
			if (Collision.goLeftCollider != null && !Interface.getSelectingLeft() && startLeft)
			{
				if (tigeRed != null && Collision.goLeftCollider.name == tigeRed.name)
				{
					tempsRed += _dtDateTime.Subtract (_tsStartLeft);
				}
				
				if (tigeGreen != null && Collision.goLeftCollider.name == tigeGreen.name)
				{
					tempsGreen += _dtDateTime.Subtract (_tsStartLeft);
				}
				
				if (tigeYellow != null && Collision.goLeftCollider.name == tigeYellow.name)
				{
					tempsYellow += _dtDateTime.Subtract (_tsStartLeft);
				}
				
				if (tigeBlue != null && Collision.goLeftCollider.name == tigeBlue.name)
				{
					tempsBlue += _dtDateTime.Subtract (_tsStartLeft);
				}
				startLeft = false;
			}
			break;
		}
		
		/// On Validate

		// Red
		Transform redPoint;
		// For each colour, validation works the same way. When a hand's collider is this tige and
		// that hand's validate input is set, the absolute gap on each axis between the collider
		// and the boite's matching child point is logged along with the summed grab time, and then
		// the tige is destroyed. For example, a point at (1, 0, 2) and a tige at (1.2, 0.1, 1.5)
		// give deltas of 0.2, 0.1 and 0.5.
		if (tigeRed != null)
		{
			// Left hand
			if (Collision.goLeftCollider != null && Interface.getValidateLeft() && Collision.goLeftCollider.name == tigeRed.name)
			{
				/// Log red point
				redPoint = boite.transform.FindChild("redPoint");
				
				if (!redPoint)
					Debug.LogError("redPoint is missing !");
				
				// The deltas are taken per axis rather than as one distance, and they use world
				// positions, so the boite's rotation is already included.
				float distancePos_X_red = Mathf.Abs(redPoint.position.x - Collision.goLeftCollider.transform.position.x);
				float distancePos_Y_red = Mathf.Abs(redPoint.position.y - Collision.goLeftCollider.transform.position.y);
				float distancePos_Z_red = Mathf.Abs(redPoint.position.z - Collision.goLeftCollider.transform.position.z);
				
				VariablesManipulation.AddData ("Red made in ", tempsRed.TotalSeconds);
				VariablesManipulation.AddData ("Position Delta X for redPoint with LeftHand", distancePos_X_red);
				VariablesManipulation.AddData ("Position Delta Y for redPoint with LeftHand", distancePos_Y_red);
				VariablesManipulation.AddData ("Position Delta Z for redPoint with LeftHand", distancePos_Z_red);
				
				// Destroy takes effect at the end of the frame. After that, Unity's == null
				// reports the field as null, which skips this colour's blocks and counts toward
				// the end test below.
				Destroy(tigeRed);	
			}
			// Right hand
			if (tigeRed != null && Collision.goRightCollider != null && Interface.getValidateRight() && Collision.goRightCollider.name == tigeRed.name)
			{
				/// Log red point
				redPoint = boite.transform.FindChild("redPoint");
				
				if (!redPoint)
					Debug.LogError("redPoint is missing !");
				
				float distancePos_X_red = Mathf.Abs(redPoint.position.x - Collision.goRightCollider.transform.position.x);
				float distancePos_Y_red = Mathf.Abs(redPoint.position.y - Collision.goRightCollider.transform.position.y);
				float distancePos_Z_red = Mathf.Abs(redPoint.position.z - Collision.goRightCollider.transform.position.z);
				
				// The log labels name the hand used, so the same colour validated by either hand
				// is logged under different labels.
				VariablesManipulation.AddData ("Red made in ", tempsRed.TotalSeconds);
				VariablesManipulation.AddData ("Position Delta X for redPoint with RightHand", distancePos_X_red);
				VariablesManipulation.AddData ("Position Delta Y for redPoint with RightHand", distancePos_Y_red);
				VariablesManipulation.AddData ("Position Delta Z for redPoint with RightHand", distancePos_Z_red);
				
				
				Destroy(tigeRed);
				
		
			}
		}
		
		
		// Green
		Transform greenPoint;
		// Green, yellow and blue repeat the red flow, each with its own point name, counter and
		// labels.
		if (tigeGreen != null)
		{
			// Left hand
			if (Collision.goLeftCollider != null && Interface.getValidateLeft() && Collision.goLeftCollider.name == tigeGreen.name) 
			{
				// Log green point
				greenPoint = boite.transform.FindChild("greenPoint");
				if (!greenPoint)
					Debug.LogError("greenPoint is missing !");
				
				float distancePos_X_green = Mathf.Abs(greenPoint.position.x - Collision.goLeftCollider.transform.position.x);
				float distancePos_Y_green = Mathf.Abs(greenPoint.position.y - Collision.goLeftCollider.transform.position.y);
				float distancePos_Z_green = Mathf.Abs(greenPoint.position.z - Collision.goLeftCollider.transform.position.z);
				
				VariablesManipulation.AddData ("Green made in ", tempsGreen.TotalSeconds);
				VariablesManipulation.AddData ("Position Delta X for greenPoint with LeftHand", distancePos_X_green);
				VariablesManipulation.AddData ("Position Delta Y for greenPoint with LeftHand", distancePos_Y_green);
				VariablesManipulation.AddData ("Position Delta Z for greenPoint with LeftHand", distancePos_Z_green);
				Destroy(tigeGreen);	
			}
			// Right hand
			if (tigeGreen != null && Collision.goRightCollider != null && Interface.getValidateRight() && Collision.goRightCollider.name == tigeGreen.name)
			{
				// Log green point
				greenPoint = boite.transform.FindChild("greenPoint");
				if (!greenPoint)
					Debug.LogError("greenPoint is missing !");
				
				float distancePos_X_green = Mathf.Abs(greenPoint.position.x - Collision.goRightCollider.transform.position.x);
				float distancePos_Y_green = Mathf.Abs(greenPoint.position.y - Collision.goRightCollider.transform.position.y);
				float distancePos_Z_green = Mathf.Abs(greenPoint.position.z - Collision.goRightCollider.transform.position.z);
				
				VariablesManipulation.AddData ("Green made in ", tempsGreen.TotalSeconds);
				VariablesManipulation.AddData ("Position Delta X for greenPoint with RightHand", distancePos_X_green);
				VariablesManipulation.AddData ("Position Delta Y for greenPoint with RightHand", distancePos_Y_green);
				VariablesManipulation.AddData ("Position Delta Z for greenPoint with RightHand", distancePos_Z_green);
				
				Destroy(tigeGreen);	
			}		
		}
		
		
		// Yellow
		Transform yellowPoint;
		if (tigeYellow != null)
		{
			// Left hand
			if (Collision.goLeftCollider != null && Interface.getValidateLeft() && Collision.goLeftCollider.name == tigeYellow.name) 
			{
				/// Log yellow point
				yellowPoint = boite.transform.FindChild("yellowPoint");
				if (!yellowPoint)
					Debug.LogError("yellowPoint is missing !");
				
				float distancePos_X_yellow = Mathf.Abs(yellowPoint.position.x - Collision.goLeftCollider.transform.position.x);
				float distancePos_Y_yellow = Mathf.Abs(yellowPoint.position.y - Collision.goLeftCollider.transform.position.y);
				float distancePos_Z_yellow = Mathf.Abs(yellowPoint.position.z - Collision.goLeftCollider.transform.position.z);
				
				VariablesManipulation.AddData ("Yellow made in ", tempsYellow.TotalSeconds);
				VariablesManipulation.AddData ("Position Delta X for yellowPoint with LeftHand", distancePos_X_yellow);
				VariablesManipulation.AddData ("Position Delta Y for yellowPoint with LeftHand", distancePos_Y_yellow);
				VariablesManipulation.AddData ("Position Delta Z for yellowPoint with LeftHand", distancePos_Z_yellow);
				
				Destroy(tigeYellow);
			}
			// Right hand
			if (tigeYellow != null && Collision.goRightCollider != null && Interface.getValidateRight() && Collision.goRightCollider.name == tigeYellow.name)
			{
				/// Log yellow point
				yellowPoint = boite.transform.FindChild("yellowPoint");
				if (!yellowPoint)
					Debug.LogError("yellowPoint is missing !");
				
				float distancePos_X_yellow = Mathf.Abs(yellowPoint.position.x - Collision.goRightCollider.transform.position.x);
				float distancePos_Y_yellow = Mathf.Abs(yellowPoint.position.y - Collision.goRightCollider.transform.position.y);
				float distancePos_Z_yellow = Mathf.Abs(yellowPoint.position.z - Collision.goRightCollider.transform.position.z);
				
				VariablesManipulation.AddData ("Yellow made in ", tempsYellow.TotalSeconds);
				VariablesManipulation.AddData ("Position Delta X for yellowPoint with RightHand", distancePos_X_yellow);
				VariablesManipulation.AddData ("Position Delta Y for yellowPoint with RightHand", distancePos_Y_yellow);
				VariablesManipulation.AddData ("Position Delta Z for yellowPoint with RightHand", distancePos_Z_yellow);
				
				Destroy(tigeYellow);
			}
		}
		
		
		// Blue
		Transform bluePoint;
		if (tigeBlue != null)
		{
			// Left hand
			if (Collision.goLeftCollider != null && Interface.getValidateLeft() && Collision.goLeftCollider.name == tigeBlue.name)
			{
				/// Log blue point
				bluePoint = boite.transform.FindChild("bluePoint");
				if (!bluePoint)
					Debug.LogError("bluePoint is missing !");
				
				float distancePos_X_blue = Mathf.Abs(bluePoint.position.x - Collision.goLeftCollider.transform.position.x);
				float distancePos_Y_blue = Mathf.Abs(bluePoint.position.y - Collision.goLeftCollider.transform.position.y);
				float distancePos_Z_blue = Mathf.Abs(bluePoint.position.z - Collision.goLeftCollider.transform.position.z);
				
				VariablesManipulation.AddData ("Blue made in ", tempsBlue.TotalSeconds);
				VariablesManipulation.AddData ("Position Delta X for bluePoint with LeftHand", distancePos_X_blue);
				VariablesManipulation.AddData ("Position Delta Y for bluePoint with LeftHand", distancePos_Y_blue);
				VariablesManipulation.AddData ("Position Delta Z for bluePoint with LeftHand", distancePos_Z_blue);
				
				Destroy(tigeBlue);
			}
			// Right hand
			if (tigeBlue != null && Collision.goRightCollider != null && Interface.getValidateRight() && Collision.goRightCollider.name == tigeBlue.name)
			{
				/// Log blue point
				bluePoint = boite.transform.FindChild("bluePoint");
				if (!bluePoint)
					Debug.LogError("bluePoint is missing !");
				
				float distancePos_X_blue = Mathf.Abs(bluePoint.position.x - Collision.goRightCollider.transform.position.x);
				float distancePos_Y_blue = Mathf.Abs(bluePoint.position.y - Collision.goRightCollider.transform.position.y);
				float distancePos_Z_blue = Mathf.Abs(bluePoint.position.z - Collision.goRightCollider.transform.position.z);
				
				VariablesManipulation.AddData ("Blue made in ", tempsBlue.TotalSeconds);
				VariablesManipulation.AddData ("Position Delta X for bluePoint with RightHand", distancePos_X_blue);
				VariablesManipulation.AddData ("Position Delta Y for bluePoint with RightHand", distancePos_Y_blue);
				VariablesManipulation.AddData ("Position Delta Z for bluePoint with RightHand", distancePos_Z_blue);
				Destroy(tigeBlue);
			}
		}
		
		/// END OF THE TASK
		if (tigeRed == null && tigeGreen == null && tigeYellow == null && tigeBlue == null)
			Task.setEndTask(true);

		// Collects the SavePosition writer from each avatar child. flushWriters stays true only if
		// every writer is null or has no BaseStream, which is what a closed StreamWriter reports,
		// so saving waits until all position streams are closed.
		List<StreamWriter> swWriters = new List<StreamWriter>();
		foreach (Transform objTransform in _avatar.transform) 
			swWriters.Add(objTransform.gameObject.GetComponent<SavePosition>().sw);

		bool flushWriters = true;
		foreach (StreamWriter swWriter in swWriters) 
			if (swWriter != null && swWriter.BaseStream != null) 
				flushWriters = false;

		// This block runs once all tige are gone, AlreadySave reports false and the writers are
		// closed. It starts the WaitSeconds coroutine with 5 and "Configuration", then saves the
		// position data and the logged values.
		if (getEndTask() && !VariablesManipulation.AlreadySave() && flushWriters) {
			
			StartCoroutine (VariablesManipulation.WaitSeconds (5, "Configuration"));
			SavePositionData ();
			VariablesManipulation.Save ();
		}		
	}
	
	/// <summary>
	/// Draws the init status and timer on every GUI pass. While paused, it shows the end text in a
	/// 200 by 25 box at y 150, centred by subtracting half its width from the screen centre.
	/// </summary>
	void OnGUI ()
	{
		ShowInitStatus();
		ShowTimer ();
		
		// END
		if (Task.getPause()) 
			GUI.Box (new Rect((Screen.width / 2) - 100,150, 200,25), "FIN DE LA TACHE 3");
	}
}
