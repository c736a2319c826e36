/*
 * Places one card per scene name in a ring and lets the arrow keys turn this object one card step
 * at a time. On Enter, a ray from the main camera picks the card in front, and cards named Task1
 * to Task6 store their name as the task and set the shared scene name to "Configuration". Each
 * frame, whenever the loaded level differs from that shared scene name, that level is loaded. A
 * flag set by the rotation coroutine blocks new turns until the current one ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Leap;

public class Choix_Scene : MonoBehaviour {

	public GUIStyle guiStyle;
	
	public string[] scenes;

	public Material[] tasks;
	public GameObject goObject;

	public float rayon = 5.0f;
	
	private GameObject _goTempObject;
	private float _fAngleBetweenObject;
	private bool _bRotating = false;
	private float _fAngleVoulu = 0f;

	void Start () {
	
		// Angular step between cards, for example 6 scenes give 60 degrees.
		_fAngleBetweenObject = 360f / scenes.Length;
			
		for(int iIndexTask = 0 ; iIndexTask < scenes.Length ; iIndexTask++){
			// Instantiation de l'objet
			_goTempObject = (GameObject)Instantiate(goObject, new Vector3(0, 2, 0), Quaternion.identity);

			_goTempObject.GetComponentInChildren<TextMesh>().text = scenes[iIndexTask]; // The name of the card object
			// tasks is indexed like scenes, so it needs at least as many entries.
			_goTempObject.transform.FindChild("TaskTexture").GetComponent<MeshRenderer>().material = tasks[iIndexTask];

			// Rotating first and then translating along the local z axis puts card i at angle
			// step*i, rayon units from the centre axis, at height 2.
			_goTempObject.transform.Rotate(Vector3.up, _fAngleBetweenObject * iIndexTask);
			_goTempObject.transform.Translate(new Vector3(0, 0, rayon), Space.Self);
			// The object name is what the Enter raycast switch compares against.
			_goTempObject.name = this.scenes[iIndexTask];
			}
			
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		hit = new RaycastHit();
		
		//Pouvoir faire les mouvements
		if(Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow))
			return;
		if(Input.GetKey(KeyCode.LeftArrow) && !_bRotating)
			StartCoroutine(this.RotateCameraWithAngle(-1));
		if(Input.GetKey(KeyCode.RightArrow) && !_bRotating)
			StartCoroutine(this.RotateCameraWithAngle(1));

		if (Input.GetKeyDown(KeyCode.Return)){
			if (Physics.Raycast(Camera.main.gameObject.transform.position, Camera.main.gameObject.transform.forward, out hit))
				{
				//On selectionne le nom de la scene puis on selectionne la scene avec load level
				switch(hit.collider.gameObject.name)
				{//Pour selectionner la scene de configuration
				case "Task1":
					VariablesManipulation.sTaskName = hit.collider.gameObject.name;
					VariablesManipulation.sSceneName = "Configuration";
					break;
				case "Task2":
					VariablesManipulation.sTaskName = hit.collider.gameObject.name;
					VariablesManipulation.sSceneName = "Configuration";
					break;
				case "Task3":
					VariablesManipulation.sTaskName = hit.collider.gameObject.name;
					VariablesManipulation.sSceneName = "Configuration";
					break;
				case "Task4":
					VariablesManipulation.sTaskName = hit.collider.gameObject.name;
					VariablesManipulation.sSceneName = "Configuration";
					break;
				case "Task5":
					VariablesManipulation.sTaskName = hit.collider.gameObject.name;
					VariablesManipulation.sSceneName = "Configuration";
					break;
				case "Task6":
					VariablesManipulation.sTaskName = hit.collider.gameObject.name;
					VariablesManipulation.sSceneName = "Configuration";
					break;
				}
				
			}
			else
				print("Don't hit an object");
		}
		
		// This check runs every frame, not only after Enter.
		if(Application.loadedLevelName != VariablesManipulation.sSceneName){
			Application.LoadLevel(VariablesManipulation.sSceneName);
		}


		if( Input.GetKeyDown( KeyCode.Escape) ) {
			Application.Quit();
		}


	}
	
	
	
	
	IEnumerator RotateCameraWithAngle(int sens){
		// The target accumulates exact multiples of the step, so the snap below removes drift from
		// the incremental turns.
		_fAngleVoulu = _fAngleVoulu + (sens*_fAngleBetweenObject);
		float angle = 0f;
		// One hundred increments, each after at least 0.01 seconds of waiting, make one turn.
		float delta = _fAngleBetweenObject/100f;
		_bRotating = true;
		while(angle < _fAngleBetweenObject){
			yield return new WaitForSeconds(0.01f);
			this.transform.Rotate(Vector3.up, sens*delta);
			angle += delta;
		}
		// Snaps to the exact target angle once the loop ends.
		this.transform.eulerAngles = new Vector3(0, _fAngleVoulu, 0);
		_bRotating = false;
	
	}
	
	void OnGUI() {
		GUI.Label(new Rect(Screen.width/2 - 150, 25, 300, 25), "Change with -> or <- and press Enter ", guiStyle);
	}

}
