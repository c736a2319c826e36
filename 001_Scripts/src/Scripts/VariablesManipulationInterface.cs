/*
 * Inspector-facing component that pushes one scene's task settings into the static
 * VariablesManipulation store. Its fields mirror the static ones and are edited per scene in the
 * Unity inspector. In Awake it first calls Task.InitVariableTask and then copies the fields
 * across, so scripts that run later read these values. Because of ExecuteInEditMode, Awake also
 * runs inside the editor, which overwrites the static values there as well.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class VariablesManipulationInterface : MonoBehaviour {

	// Sauvegarde les variables paramétrisables dans 'étape Manipulation
	public string sceneName = "Configuration";
	public enum backgroundTypes 			{ None, Grid, Realistic};
	public backgroundTypes backgroundType 	= backgroundTypes.None;
	public bool shadows 					= true;
	public float interval					= 1.0f;
	public enum viewPointTypes 				{ Fixed, TrackIR };
	public viewPointTypes viewPointType 	= viewPointTypes.Fixed;
	public enum avatarTypes 				{ Pointer, NaturalistHand };
	public avatarTypes avatarType 			= avatarTypes.Pointer;
	public bool leftHand					= false;
	public bool rightHand 					= false;
	
	public enum selectionTypes 				{ Naturalistic, Raycasting };
	public selectionTypes selectionType 	= selectionTypes.Naturalistic;
	public bool withLigthRay 				= true;
	public enum objectAttachements 			{ HandMoveToObject, AttachToHand };
	public objectAttachements objectAttachement = objectAttachements.HandMoveToObject;
	public enum autoOrControlled 			{ auto, controlled };
	public autoOrControlled objectAttachementType 	= autoOrControlled.auto;
	public enum objectOrientations 			{ NoControl, Naturalistic, InRealTime };
	public objectOrientations objectOrientation 	= objectOrientations.NoControl;
	public bool finalOrientation 			= false;
	public enum objectPerceptionDuringManipulations { Naturalistic, ControllerPosAndRealTime, IndirectControl };
	public objectPerceptionDuringManipulations objectPerceptionDuringManipulation = objectPerceptionDuringManipulations.Naturalistic;
	public enum releases 					{ Naturalistic, Controlled, Auto };
	public releases release 				= releases.Naturalistic;
	public enum naturalisticReleases 		{ OpenHand };
	public naturalisticReleases naturalisticRelease = naturalisticReleases.OpenHand;
	public enum controlledReleases 			{ Button };
	public controlledReleases controlledRelease 	= controlledReleases.Button;
	public enum autoReleases 				{ DestinationTrigger };
	public autoReleases autoRelease 				= autoReleases.DestinationTrigger;
	
	public bool razerHydra 					= false;
	public bool leapMotion 					= false;
	public bool optitrack 					= false;
	
	public int nbObjects   					= 0;
	public int sizeObjects 					= 1;
	public string numPatient 				= string.Empty;
	public int time 						= 0;
	/// <summary>
	/// The area dimensions default to 100 here, whereas the static fields start at 0 and
	/// GetPlayerPrefs does not load them.
	/// </summary>
	public float areaWidth					= 100;
	public float areaDepth 					= 100;
	public float areaHeight 				= 100;
	
	void Awake()
	{
        // This call comes before the copies below, so any static value it sets that is also copied
        // here ends up with this scene's inspector value.
        Task.InitVariableTask();
		VariablesManipulation.sSceneName 	= sceneName;
		VariablesManipulation.fInterval 		= interval;
		
		// Enum casts convert by underlying number, so they rely on each local enum listing its
		// members in the same order as its VariablesManipulation counterpart. Example: Grid is 1
		// in both, so Grid maps to Grid. Reordering either enum would remap values without any
		// error.
		VariablesManipulation.backgroundType 	= (VariablesManipulation.backgroundTypes) backgroundType;
		VariablesManipulation.bShadows 			= shadows;

		VariablesManipulation.viewPointType 	= (VariablesManipulation.viewPointTypes) viewPointType;
		VariablesManipulation.avatarType 		= (VariablesManipulation.avatarTypes) avatarType;
		VariablesManipulation.bLeftHand 		= leftHand;
		VariablesManipulation.bRightHand 		= rightHand;
		
		VariablesManipulation.selectionType 	= (VariablesManipulation.selectionTypes) selectionType;
		VariablesManipulation.bWithLigthRay 	= withLigthRay;
		
		VariablesManipulation.objectAttachement = (VariablesManipulation.objectAttachements) objectAttachement;
		VariablesManipulation.objectAttachementType = (VariablesManipulation.autoOrControlled) objectAttachementType;
		VariablesManipulation.objectOrientation = (VariablesManipulation.objectOrientations) objectOrientation;
		VariablesManipulation.bFinalOrientation = finalOrientation;
		VariablesManipulation.objectPerceptionDuringManipulation = (VariablesManipulation.objectPerceptionDuringManipulations) objectPerceptionDuringManipulation;
		VariablesManipulation.release			= (VariablesManipulation.releases) release;
		VariablesManipulation.naturalisticRelease = (VariablesManipulation.naturalisticReleases) naturalisticRelease;
		VariablesManipulation.controlledRelease = (VariablesManipulation.controlledReleases) controlledRelease;
		VariablesManipulation.autoRelease 		= (VariablesManipulation.autoReleases) autoRelease;
		
		VariablesManipulation.bRazerHydra 		= razerHydra;
		VariablesManipulation.bLeapMotion		= leapMotion;
		VariablesManipulation.bOptitrack 		= optitrack;

		// Only the total object count is copied. The per-shape counts, splitArea, socle and the
		// task5/task6 values are not set here and keep whatever they held before.
		VariablesManipulation.iNbObjects 		= nbObjects;
		VariablesManipulation.iSizeObjects 		= sizeObjects;
		VariablesManipulation.sNumPatient 		= numPatient;
		VariablesManipulation.iTime 			= time;
		VariablesManipulation.fAreaWidth 		= areaWidth;
		VariablesManipulation.fAreaDepth 		= areaDepth;
		VariablesManipulation.fAreaHeight 		= areaHeight;
	}
}
