/*
 * Process-wide static store of manipulation-task settings, plus a small recorder that writes
 * session results to CSV. Settings are filled either by VariablesManipulationInterface in Awake or
 * by GetPlayerPrefs, and written back with SavePlayerPrefs. The two PlayerPrefs methods must agree
 * on keys and integer codes, since enums are stored as numbers and booleans as 0 for true and 1
 * for false. During a task, AddData and AddParam append rows to two lists, Save dumps them to a
 * timestamped file, and Clear empties them for the next session. AlreadySave reports whether Save
 * has run since the last Clear.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class VariablesManipulation {

	// Recupère les variables paramétrisables dans 'étape Manipulation

	public static string sSceneName = "SelectScene";
	/// <summary>
	/// GetPlayerPrefs falls back to 1.0 when the "interval" key is absent, matching this
	/// initializer.
	/// </summary>
	public static float fInterval = 1.0f;
	public enum backgroundTypes 									{ None, Grid, Realistic};
	public static backgroundTypes backgroundType 					= backgroundTypes.None;
	public static bool bShadows 									= true;
	public static string sTaskName 									= string.Empty;
	public enum viewPointTypes 										{ Fixed, TrackIR };
	public static viewPointTypes viewPointType 						= viewPointTypes.Fixed;
	public enum avatarTypes 										{ Pointer, NaturalistHand };
	public static avatarTypes avatarType 							= avatarTypes.Pointer;
	public static float avatarSize 									= 1f;
	public static bool bLeftHand 									= false;
	public static bool bRightHand 									= false;
	public enum selectionTypes 										{ Naturalistic, Raycasting };
	public static selectionTypes selectionType 						= selectionTypes.Naturalistic;
	public static bool bWithLigthRay 								= true;
	public enum objectAttachements 									{ HandMoveToObject, AttachToHand };
	public static objectAttachements objectAttachement 				= objectAttachements.HandMoveToObject;
	public enum autoOrControlled 									{ auto, controlled };
	public static autoOrControlled objectAttachementType 			= autoOrControlled.auto;
	public enum objectOrientations 									{ NoControl, Naturalistic, InRealTime };
	public static objectOrientations objectOrientation 				= objectOrientations.NoControl;
	public static bool bFinalOrientation 							= false;
	public enum objectPerceptionDuringManipulations 				{ Naturalistic, ControllerPosAndRealTime, IndirectControl };
	public static objectPerceptionDuringManipulations objectPerceptionDuringManipulation = objectPerceptionDuringManipulations.Naturalistic;
	public enum releases 											{ Naturalistic, Controlled, Auto };
	public static releases release 									= releases.Naturalistic;
	public enum naturalisticReleases 								{ OpenHand };
	public static naturalisticReleases naturalisticRelease 			= naturalisticReleases.OpenHand;
	public enum controlledReleases 									{ Button };
	public static controlledReleases controlledRelease 				= controlledReleases.Button;
	public enum autoReleases 										{ DestinationTrigger };
	public static autoReleases autoRelease 							= autoReleases.DestinationTrigger;

	public static bool bRazerHydra 									= false;
	public static bool bLeapMotion 									= false;
	public static bool bOptitrack 									= false;
	
	/// <summary>
	/// iNbObjects and the area dimensions below are set by the inspector component in Awake, but
	/// they are not among the PlayerPrefs keys read or written here, so GetPlayerPrefs leaves their
	/// in-memory values alone.
	/// </summary>
	public static int iNbObjects 									= 0;
	public static int iNbCylindre 									= 0;
	public static int iNbCube 										= 0;
	public static int iNbPentagone									= 0;
	public static int iNbRectangle 									= 0;
	public static int iNbSphere 									= 0;
	
	public static int iSizeObjects 									= 1;
	public static string sNumPatient 								= string.Empty;
	public static int iTime 										= 0;
	public static float fAreaWidth 									= 0f;
	public static float fAreaDepth									= 0f;
	public static float fAreaHeight 								= 0f;
	public static float fLag 										= 0f;
	public static float fSensitivity 								= 0f;
	public static bool bRotation 									= false;
	public static int splitArea 									= 0;
	public enum socleType 											{random, square, circle};
	public static socleType socle 									= socleType.random;

	/// <summary>
	/// These three task values are persisted under the keys "distance", "spheres" and "sizesphere".
	/// </summary>
	public static int task5Distance 								= 0;
	public static int task6NbSpheres 								= 8;
	public static int task6SizeSpheres 								= 100;

	// Data to record
	private static List<string> dData 								= new List<string>();
	// Task parameters
	private static List<string> dParam 								= new List<string> ();
	/// <summary>
	/// Records one row as name;value, with obj turned into text by string concatenation. Example:
	/// AddData("score", 3) stores "score;3", and a null obj stores just "score;".
	/// </summary>
	public static void AddData(string sNom, object obj)
	{
		dData.Add(sNom + ";" + obj);
	}
	public static void AddParam(string sNom, object obj)
	{
		dParam.Add(sNom + ";" + obj);
	}
	/// <summary>
	/// These single-argument overloads store the text as is, for headers or free-form lines inside
	/// the sections that Save writes.
	/// </summary>
	public static void AddData(string sNom)
	{
		dData.Add(sNom);
	}
	public static void AddParam(string sNom)
	{
		dParam.Add(sNom);
	}
	// Savings
	private static StreamWriter sw = null;

	/// <summary>
	/// Returns true from the first Save until the next Clear, because Save assigns sw and leaves it
	/// non-null after closing it; it therefore signals that the current session's file has been
	/// written.
	/// </summary>
	public static bool AlreadySave()
	{
		if(sw != null)
			return true;

		return false;
	}

	/// <summary>
	/// Starts a new session by replacing both row lists and dropping the writer reference, so
	/// AlreadySave returns false again. Settings fields are left untouched.
	/// </summary>
	public static void Clear()
	{
		dData 									= new List<string>();
		dParam 									= new List<string>();
		sw = null;
	}

	/// <summary>
	/// Loads every persisted setting. A missing int or float key reads as 0 in PlayerPrefs, so keys
	/// without a HasKey check fall back to 0, and the inverted booleans fall back to true. An enum
	/// switch with no matching case leaves its field at its current value.
	/// </summary>
	public static void GetPlayerPrefs() 
	{
		if(PlayerPrefs.HasKey("interval"))
			fInterval 							= PlayerPrefs.GetFloat("interval");
		else fInterval 							= 1.0f;
		// There is no HasKey check here, so an unsaved distance becomes 0 rather than keeping the
		// field's current value.
		task5Distance 							= PlayerPrefs.GetInt("distance");
		if(PlayerPrefs.HasKey("spheres"))
			task6NbSpheres						= PlayerPrefs.GetInt("spheres");
		else task6NbSpheres						= 8;
		if(PlayerPrefs.HasKey("sizesphere"))
			task6SizeSpheres					= PlayerPrefs.GetInt("sizesphere");
		else task6SizeSpheres					= 100;

		// Example: a stored 1 selects Grid, while a stored 5 matches no case and keeps whatever
		// backgroundType already holds.
		switch(PlayerPrefs.GetInt("backgroundType"))
		{
		case 0: 
			backgroundType 						= VariablesManipulation.backgroundTypes.None; break;
		case 1:
			backgroundType 						= VariablesManipulation.backgroundTypes.Grid; break;
		case 2:
			backgroundType 						= VariablesManipulation.backgroundTypes.Realistic; break;
		}
		// Booleans are stored inverted, with 0 meaning true. With no saved key GetInt returns 0,
		// so shadows, both hands, the light ray, the three devices and rotation all come out true
		// on a first run.
		bShadows								= PlayerPrefs.GetInt("shadows") == 0;
		switch(PlayerPrefs.GetInt("viewPointType"))
		{
		case 0: 
			viewPointType						= VariablesManipulation.viewPointTypes.Fixed; break;
		case 1:
			viewPointType						= VariablesManipulation.viewPointTypes.TrackIR; break;
		}
		switch(PlayerPrefs.GetInt("avatarType"))
		{
		case 0: 
			avatarType 							= VariablesManipulation.avatarTypes.Pointer; break;
		case 1:
			avatarType 							= VariablesManipulation.avatarTypes.NaturalistHand; break;
		}
		// Falls back to 10 when unsaved, not to the field initializer 1; sizeObjects below does
		// the same.
		if(PlayerPrefs.HasKey("avatarSize"))
			avatarSize 							= PlayerPrefs.GetFloat("avatarSize");
		else avatarSize 						= 10.0f;
		bLeftHand 								= PlayerPrefs.GetInt("leftHand") == 0;
		bRightHand								= PlayerPrefs.GetInt("rightHand") == 0;
		switch(PlayerPrefs.GetInt("selectionType"))
		{
		case 0: 
			selectionType 						= VariablesManipulation.selectionTypes.Naturalistic; break;
		case 1:
			selectionType 						= VariablesManipulation.selectionTypes.Raycasting; break;
		}
		bWithLigthRay 							= PlayerPrefs.GetInt("withLigthRay") == 0;
		switch(PlayerPrefs.GetInt("objectAttachement"))
		{
		case 0: 
			objectAttachement 					= VariablesManipulation.objectAttachements.HandMoveToObject; break;
		case 1:
			objectAttachement 					= VariablesManipulation.objectAttachements.AttachToHand; break;
		}
		switch(PlayerPrefs.GetInt("objectAttachementType"))
		{
		case 0: 
			objectAttachementType 				= VariablesManipulation.autoOrControlled.auto; break;
		case 1:
			objectAttachementType 				= VariablesManipulation.autoOrControlled.controlled; break;
		}
		switch(PlayerPrefs.GetInt("objectOrientation"))
		{
		case 0: 
			objectOrientation 					= VariablesManipulation.objectOrientations.NoControl; break;
		case 1:
			objectOrientation 					= VariablesManipulation.objectOrientations.Naturalistic; break;
		case 2: 
			objectOrientation 					= VariablesManipulation.objectOrientations.InRealTime; break;
		}
		bFinalOrientation 						= PlayerPrefs.GetInt("finalOrientation") == 0;
		switch(PlayerPrefs.GetInt("objectPerceptionDuringManipulation"))
		{
		case 0: 
			objectPerceptionDuringManipulation 	= VariablesManipulation.objectPerceptionDuringManipulations.Naturalistic; break;
		case 1:
			objectPerceptionDuringManipulation 	= VariablesManipulation.objectPerceptionDuringManipulations.ControllerPosAndRealTime; break;
		case 2:
			objectPerceptionDuringManipulation 	= VariablesManipulation.objectPerceptionDuringManipulations.IndirectControl; break;
		}
		switch(PlayerPrefs.GetInt("release"))
		{
		case 0: 
			release 							= VariablesManipulation.releases.Naturalistic; break;
		case 1:
			release 							= VariablesManipulation.releases.Controlled; break;
		case 2:
			release 							= VariablesManipulation.releases.Auto; break;
		}
		// Each release sub-mode enum has a single member, so only code 0 changes it; any other
		// stored code leaves the field as it is.
		switch(PlayerPrefs.GetInt("naturalisticRelease"))
		{
		case 0: 
			naturalisticRelease 				= VariablesManipulation.naturalisticReleases.OpenHand; break;
		}
		switch(PlayerPrefs.GetInt("controlledRelease"))
		{
		case 0: 
			controlledRelease 					= VariablesManipulation.controlledReleases.Button; break;
		}
		switch(PlayerPrefs.GetInt("autoRelease"))
		{
		case 0: 
			autoRelease 						= VariablesManipulation.autoReleases.DestinationTrigger; break;
		}
		bRazerHydra 							= PlayerPrefs.GetInt("razerHydra") == 0;
		bLeapMotion 							= PlayerPrefs.GetInt("leapMotion") == 0;
		bOptitrack 								= PlayerPrefs.GetInt("optitrack") == 0;
		iNbCube 								= PlayerPrefs.GetInt("iNbCube");
		iNbCylindre								= PlayerPrefs.GetInt("iNbCylindre");
		iNbPentagone 							= PlayerPrefs.GetInt("iNbPentagone");
		iNbRectangle 							= PlayerPrefs.GetInt("iNbRectangle");
		iNbSphere 								= PlayerPrefs.GetInt("iNbSphere");
		if(PlayerPrefs.HasKey("sizeObjects"))
			iSizeObjects 						= PlayerPrefs.GetInt("sizeObjects");
		else iSizeObjects 						= 10;
		sNumPatient 							= PlayerPrefs.GetString("numPatient");
		iTime 									= PlayerPrefs.GetInt("time");
		bRotation								= PlayerPrefs.GetInt("rotation") == 0;
		fLag 									= PlayerPrefs.GetFloat("lag");
		// An unsaved sensitivity becomes 1.0, while the field initializer is 0.
		if(PlayerPrefs.HasKey("sensitivity"))
			fSensitivity 						= PlayerPrefs.GetFloat("sensitivity");
		else fSensitivity 						= 1.0f;
		switch(PlayerPrefs.GetInt("socle"))
		{
		case 0: 
			socle 								= VariablesManipulation.socleType.random; break;
		case 1:
			socle 								= VariablesManipulation.socleType.square; break;
		case 2:
			socle 								= VariablesManipulation.socleType.circle; break;
		}
		splitArea								= PlayerPrefs.GetInt("splitArea");
	}

	/// <summary>
	/// Writes the recorded session to a new CSV file in the process's working directory. The layout
	/// is the loaded scene name, then each data row prefixed with ';' so it starts in the second
	/// column, then an empty line, the heading "Task Parameters", and each parameter row prefixed
	/// the same way. Example: after AddData("score", 3) the file holds the line ";score;3".
	/// </summary>
	public static void Save()
	{
		// The name is the local time in yyyy-MM-dd_H-mm-ss format, an underscore, the patient
		// number and .csv. This StreamWriter constructor overwrites an existing file, so two saves
		// in the same second for the same patient keep only the last one.
		sw = new StreamWriter(System.DateTime.Now.ToString("yyyy-MM-dd_H-mm-ss") + "_" + sNumPatient + ".csv");
		sw.WriteLine(Application.loadedLevelName);
		foreach(string str in dData)
			sw.WriteLine(";" + str);

		sw.WriteLine(string.Empty);
		sw.WriteLine("Task Parameters");
		foreach(string str in dParam)
			sw.WriteLine(";" + str);
		// Close flushes the buffered rows to disk; without it, the file may stay incomplete.
		sw.Close();
	}

	/// <summary>
	/// Mirror of GetPlayerPrefs: writes each setting under the same key, with enums as their
	/// 0-based position and booleans as 0 for true and 1 for false.
	/// </summary>
	public static void SavePlayerPrefs()
	{
		PlayerPrefs.SetFloat("interval", fInterval);
		PlayerPrefs.SetInt("distance", task5Distance);
		PlayerPrefs.SetInt("spheres", task6NbSpheres);
		PlayerPrefs.SetInt("sizesphere", task6SizeSpheres);

		// These are explicit switches rather than casts, so an enum value with no case here writes
		// nothing and leaves the previously stored code in place.
		switch(backgroundType) 
		{
		case backgroundTypes.None: 
			PlayerPrefs.SetInt("backgroundType", 0); break;
		case backgroundTypes.Grid:
			PlayerPrefs.SetInt("backgroundType", 1); break;
		case backgroundTypes.Realistic:
			PlayerPrefs.SetInt("backgroundType", 2); break;
		}

		PlayerPrefs.SetInt("shadows", (bShadows) ? 0 : 1);
		switch(viewPointType) 
		{
		case viewPointTypes.Fixed: 
			PlayerPrefs.SetInt("viewPointType", 0); break;
		case viewPointTypes.TrackIR:
			PlayerPrefs.SetInt("viewPointType", 1); break;
		}
		switch(avatarType) 
		{
		case avatarTypes.Pointer: 
			PlayerPrefs.SetInt("avatarType", 0); break;
		case avatarTypes.NaturalistHand:
			PlayerPrefs.SetInt("avatarType", 1); break;
		}
		PlayerPrefs.SetFloat("avatarSize", avatarSize);
		PlayerPrefs.SetInt("leftHand", (bLeftHand) ? 0 : 1);
		PlayerPrefs.SetInt("rightHand", (bRightHand) ? 0 : 1);
		switch(selectionType) 
		{
		case selectionTypes.Naturalistic: 
			PlayerPrefs.SetInt("selectionType", 0); break;
		case selectionTypes.Raycasting:
			PlayerPrefs.SetInt("selectionType", 1); break;
		}
		PlayerPrefs.SetInt("withLigthRay", (bWithLigthRay) ? 0 : 1);
		switch(objectAttachement) 
		{
		case objectAttachements.HandMoveToObject: 
			PlayerPrefs.SetInt("objectAttachement", 0); break;
		case objectAttachements.AttachToHand:
			PlayerPrefs.SetInt("objectAttachement", 1); break;
		}
		switch(objectAttachementType) 
		{
		case autoOrControlled.auto: 
			PlayerPrefs.SetInt("objectAttachementType", 0); break;
		case autoOrControlled.controlled:
			PlayerPrefs.SetInt("objectAttachementType", 1); break;
		}
		switch(objectOrientation) 
		{
		case objectOrientations.NoControl: 
			PlayerPrefs.SetInt("objectOrientation", 0); break;
		case objectOrientations.Naturalistic:
			PlayerPrefs.SetInt("objectOrientation", 1); break;
		case objectOrientations.InRealTime: 
			PlayerPrefs.SetInt("objectOrientation", 2); break;
		}
		PlayerPrefs.SetInt("finalOrientation", (bFinalOrientation) ? 0 : 1);
		switch(objectPerceptionDuringManipulation) 
		{
		case objectPerceptionDuringManipulations.Naturalistic: 
			PlayerPrefs.SetInt("objectPerceptionDuringManipulation", 0); break;
		case objectPerceptionDuringManipulations.ControllerPosAndRealTime:
			PlayerPrefs.SetInt("objectPerceptionDuringManipulation", 1); break;
		case objectPerceptionDuringManipulations.IndirectControl:
			PlayerPrefs.SetInt("objectPerceptionDuringManipulation", 2); break;
		}
		switch(release) 
		{
		case releases.Naturalistic: 
			PlayerPrefs.SetInt("release", 0); break;
		case releases.Controlled:
			PlayerPrefs.SetInt("release", 1); break;
		case releases.Auto:
			PlayerPrefs.SetInt("release", 2); break;
		}
		switch(naturalisticRelease) 
		{
		case naturalisticReleases.OpenHand: 
			PlayerPrefs.SetInt("naturalisticRelease", 0); break;
		}
		switch(controlledRelease) 
		{
		case controlledReleases.Button: 
			PlayerPrefs.SetInt("controlledRelease", 0); break;
		}
		switch(autoRelease) 
		{
		case autoReleases.DestinationTrigger: 
			PlayerPrefs.SetInt("autoRelease", 0); break;
		}
		PlayerPrefs.SetInt("razerHydra", (bRazerHydra) ? 0 : 1);
		PlayerPrefs.SetInt("leapMotion", (bLeapMotion) ? 0 : 1);
		PlayerPrefs.SetInt("optitrack", (bOptitrack) ? 0 : 1);
		PlayerPrefs.SetInt("iNbCube", iNbCube);
		PlayerPrefs.SetInt("iNbCylindre", iNbCylindre);
		PlayerPrefs.SetInt("iNbPentagone", iNbPentagone);
		PlayerPrefs.SetInt("iNbRectangle", iNbRectangle);
		PlayerPrefs.SetInt("iNbSphere", iNbSphere);
		PlayerPrefs.SetInt("sizeObjects", iSizeObjects);
		PlayerPrefs.SetString("numPatient", sNumPatient);
		PlayerPrefs.SetInt("time", iTime);
		PlayerPrefs.SetInt("rotation", (bRotation) ? 0 : 1);
		PlayerPrefs.SetFloat("lag", fLag);
		PlayerPrefs.SetFloat("sensitivity", fSensitivity);
		switch(socle) 
		{
		case socleType.random: 
			PlayerPrefs.SetInt("socle", 0); break;
		case socleType.square:
			PlayerPrefs.SetInt("socle", 1); break;
		case socleType.circle:
			PlayerPrefs.SetInt("socle", 2); break;
		}
		PlayerPrefs.SetInt("splitArea", splitArea);
		// Forces PlayerPrefs to disk now instead of waiting for the application to quit.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// This is a coroutine, so it only runs when started with StartCoroutine on some MonoBehaviour.
	/// It sets Task's pause flag, waits iSeconds of scaled game time, then sets the static scene
	/// name to "SelectScene" and clears the pause.
	/// </summary>
	public static IEnumerator WaitSeconds(int iSeconds, string sSceneName)
	{
		Task.setPause(true);
		yield return new WaitForSeconds(iSeconds);
		VariablesManipulation.sSceneName = "SelectScene";
		Task.setPause(false);
	}
}
