/*
 * Runs the second placement task: Start initialises the task, splits the area and adds a
 * PopObjectTask2 spawner given the inspector colors. Each frame it activates the avatar once the
 * interface is ready, reloads the configured scene if another one is loaded, and starts the timer.
 * Once the task has ended it saves results, but only when every SavePosition writer is closed. In
 * controlled mode, an object held in a hand's collider follows that hand while the hand is
 * selecting. When a hand validates without selecting, the held object is matched to its nearest
 * destination, the offsets are recorded and both objects are removed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;


public class Task2 : Task
{
	/// <summary>
	/// Colors handed to the PopObjectTask2 component created in Start; nothing else here reads
	/// them.
	/// </summary>
	public Color[]  colors;
// Use this for initialization
	void Start ()
	{        
		InitTask ();
		SplitArea ();
		PopObjectTask2 AreaPopTask2 = AreaGlobal.AddComponent<PopObjectTask2> ();
		// Set right after AddComponent, so the spawner has its colors before its own Start runs,
		// though its Awake has already run.
		AreaPopTask2.colors = colors;
	}
	/// <summary>
	/// State 1 gives a half-transparent material (alpha 0.5); state 0 and any other value give an
	/// opaque one (alpha 1). RGB is always kept.
	/// </summary>
	public override void ChangeColor(GameObject goObject,int iEtat)
	{
		// Edits a new material built from the current one and assigns it back at the end, so
		// nothing changes on the object until the switch is done.
		Material goObjectMaterial = new Material(goObject.renderer.material);

		switch(iEtat)
		{
		case 0 :
			// Change to Bumped Specular Shader
			goObjectMaterial.shader = Shader.Find("Bumped Specular");
			goObjectMaterial.color = new Color(goObjectMaterial.color.r,goObjectMaterial.color.g,goObjectMaterial.color.b,1);
			break;

		case 1 :
			// Change to Transparent/Diffuse with Shadow Shader
			goObjectMaterial.shader = Shader.Find("Transparent/Diffuse with Shadow");
			goObjectMaterial.color = new Color(goObjectMaterial.color.r,goObjectMaterial.color.g,goObjectMaterial.color.b,0.5f);

			break;

		default :
			// Change to Bumped Specular Shader
			goObjectMaterial.shader = Shader.Find("Bumped Specular");
			goObjectMaterial.color = new Color(goObjectMaterial.color.r,goObjectMaterial.color.g,goObjectMaterial.color.b,1);
			break;
		}
		goObject.renderer.material = goObjectMaterial;
	}



// Update is called once per frame
	void Update ()
	{
		// Appelle de la méthode Update() de toutes les tâches
		base.Update ();

		// Checked every frame, so the avatar is re-activated each frame once the interface is
		// initialised.
		if (Interface.getInterfaceInit()==true) {
			_avatar.SetActive (true);
		}

		// While the loaded scene differs from VariablesManipulation.sSceneName, a load of that
		// scene is requested every frame.
		if (Application.loadedLevelName!=VariablesManipulation.sSceneName) {
			Application.LoadLevel(VariablesManipulation.sSceneName);		
		}
		
		
		// Quand l'interface est init, commencé à enregistrer le temps
		if (Interface.getInterfaceInit() == true && !_timerActive) {
			StartTimer ();
		}

		
		//Enregistrer l'état des systèmes et afficher un message
		List<StreamWriter> SwList=new List<StreamWriter>();
		// Each direct child of the avatar is expected to carry a SavePosition component whose
		// writer is collected here.
		foreach (Transform child in _avatar.transform) {
			SwList.Add(child.gameObject.GetComponent<SavePosition>().sw);								
		}
		// Stays true only if every writer is null or has a null BaseStream, as a closed
		// StreamWriter does; an avatar with no children leaves it true.
		bool null_trouve=true;
		foreach(StreamWriter sw in SwList)
		{
			if(sw!=null && sw.BaseStream != null){
				null_trouve=false;
			}
		}
		// Saving requires the task to have ended, AlreadySave to report false and no position
		// writer to be open.
		if (getEndTask () == true && VariablesManipulation.AlreadySave()==false && null_trouve==true) {
			StartCoroutine(VariablesManipulation.WaitSeconds(5,"Configuration"));

			VariablesManipulation.AddData("Number Of Objects In Scene",VariablesManipulation.iNbObjects);
			VariablesManipulation.AddData ("Time Before End Of Task",sTime);

			SavePositionData ();
				
			VariablesManipulation.Save();
		}
		
		
		
		// Only the controlled attachment mode moves held objects with the hands; any other mode
		// leaves them alone here.
		switch(VariablesManipulation.objectAttachementType)
		{
			case VariablesManipulation.autoOrControlled.controlled:
				if(Collision.goRightCollider && Interface.getSelectingRight())
				{
					
					// Hand position is looked up by tag and copied every frame while the hand
					// keeps selecting.
					Collision.goRightCollider.transform.position=GameObject.FindWithTag("RightHand").transform.position;
					
					if(VariablesManipulation.bRotation)
					{
						// Only yaw is copied; pitch and roll are forced to zero so the object
						// stays level.
						Collision.goRightCollider.transform.eulerAngles=new Vector3(0.0f,GameObject.FindWithTag("RightHand").transform.eulerAngles.y,0.0f);	
					}
					
				}
				
				if(Collision.goLeftCollider && Interface.getSelectingLeft())
				{
					
					Collision.goLeftCollider.transform.position=GameObject.FindWithTag("LeftHand").transform.position;
					
					if(VariablesManipulation.bRotation)
					{
						Collision.goLeftCollider.transform.eulerAngles=new Vector3(0.0f,GameObject.FindWithTag("LeftHand").transform.eulerAngles.y,0.0f);	
					}
					
				}		
				break;	
			default:
				
				break;
		}
		
		GameObject goNearestDestinationObject;
		
		// Handles a release: the left hand validates, is no longer selecting, and still has a
		// collided object.
		if(Interface.getValidateLeft() && Interface.getSelectingLeft()!=true && Collision.goLeftCollider)
		{
			goNearestDestinationObject=Collision.goLeftCollider.GetComponent<Task2Detection>().findNearestDestinationObject();
			
			if(goNearestDestinationObject)
			{
				// Per-axis absolute offsets: an object at (1,0,2) over a destination at (1.5,0,1)
				// records 0.5, 0 and 1. The keys include the object's name so each object gets its
				// own entries.
				float deltaX=Math.Abs(goNearestDestinationObject.transform.position.x-Collision.goLeftCollider.transform.position.x);
				float deltaY=Math.Abs(goNearestDestinationObject.transform.position.y-Collision.goLeftCollider.transform.position.y);
				float deltaZ=Math.Abs(goNearestDestinationObject.transform.position.z-Collision.goLeftCollider.transform.position.z);

				VariablesManipulation.AddData("Position Delta X of "+Collision.goLeftCollider.name,deltaX);
				VariablesManipulation.AddData("Position Delta Y of "+Collision.goLeftCollider.name,deltaY);
				VariablesManipulation.AddData("Position Delta Z of "+Collision.goLeftCollider.name,deltaZ);

				if(VariablesManipulation.bRotation)
				{
					// DeltaAngle takes the shortest difference, so yaws of 350 and 10 record 20,
					// not 340.
					VariablesManipulation.AddData("Orientation Delta Y of "+Collision.goLeftCollider.name,Math.Abs(Mathf.DeltaAngle(goNearestDestinationObject.transform.eulerAngles.y,Collision.goLeftCollider.transform.eulerAngles.y)));
				}
				// The hand's list entry is cleared, the held object goes to
				// PopObjectTask2.DestroyListObject, and the matched destination is destroyed so it
				// cannot be matched again.
				HandCollision.RemoveObjectLeftList();
				PopObjectTask2.DestroyListObject(Collision.goLeftCollider);
				DestroyObject(goNearestDestinationObject);
			}
		}
		
		// Same handling for the right hand; both hands can be processed in one frame.
		if(Interface.getValidateRight() && Interface.getSelectingRight()!=true && Collision.goRightCollider)
		{
			goNearestDestinationObject=Collision.goRightCollider.GetComponent<Task2Detection>().findNearestDestinationObject();
			
			if(goNearestDestinationObject)
			{
				
				float deltaX=Math.Abs(goNearestDestinationObject.transform.position.x-Collision.goRightCollider.transform.position.x);
				float deltaY=Math.Abs(goNearestDestinationObject.transform.position.y-Collision.goRightCollider.transform.position.y);
				float deltaZ=Math.Abs(goNearestDestinationObject.transform.position.z-Collision.goRightCollider.transform.position.z);
				
				VariablesManipulation.AddData("Position Delta X of "+Collision.goRightCollider.name,deltaX);
				VariablesManipulation.AddData("Position Delta Y of "+Collision.goRightCollider.name,deltaY);
				VariablesManipulation.AddData("Position Delta Z of "+Collision.goRightCollider.name,deltaZ);
				
				if(VariablesManipulation.bRotation)
				{
					VariablesManipulation.AddData("Orientation Delta Y of "+Collision.goRightCollider.name,Math.Abs(Mathf.DeltaAngle(goNearestDestinationObject.transform.eulerAngles.y,Collision.goRightCollider.transform.eulerAngles.y)));
				}
				HandCollision.RemoveObjectRightList();
				PopObjectTask2.DestroyListObject(Collision.goRightCollider);
				DestroyObject(goNearestDestinationObject);
			}
		}	
	}
	void OnGUI()
	{
		// Afficher InitStatus
		ShowInitStatus();
		
		// Timer
		ShowTimer();

		if(getPause())
		{
			// Banner shown while getPause() is true: 200 px wide, horizontally centred, at y =
			// 150.
			GUI.Box (new Rect (Screen.width/2 - 100, 150, 200, 25),"FIN DE LA TACHE 2");
		}
	}
}
