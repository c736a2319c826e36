using UnityEngine;
using System.Collections;

#if UNITY_EDITOR
	using UnityEditor;
#endif

/// <summary>
/// This script spawns an amount of objects in a specific orientation in a spawn zone previously splitted.
/// </summary>
public class PopObjectTask2 : PopObject
{
	public Color[] colors;

	public PopObjectTask2() { } 

	private GameObject _goAreaOrigin;
	private GameObject _goAreaDestination;
	public static int _iNbObjectInScene = 0;
	private static ArrayList _alObjectSpawned;
	private static ArrayList _alObjectSpawnedDestination;

	/// <summary>
	/// Creates the objects depending on entered amount.
	/// </summary>
	void Start () 
	{
		_alObjectSpawned = new ArrayList();
		_alObjectSpawnedDestination = new ArrayList();

		foreach(Transform tf in transform)
		{
			//Get the destination zone
			if(tf.name == "Destination")
			{
				_goAreaDestination = tf.gameObject;
			}
			//Get the origin zone
			if(tf.name == "Origin")
			{
				_goAreaOrigin = tf.gameObject;
			}
		}

		if(!_goAreaDestination || !_goAreaOrigin)
		{
			Debug.LogError("Split area before calling this script !!");
			return;
		}
						
		if(VariablesManipulation.iNbCube > 0 || VariablesManipulation.iNbCylindre > 0 || VariablesManipulation.iNbPentagone > 0 || VariablesManipulation.iNbRectangle > 0 ||
			VariablesManipulation.iNbSphere > 0)
		{		
			Init (_goAreaOrigin, false);

			int iCpt = 0;
			//Spawn Cubes
			for (int i = 0; i < VariablesManipulation.iNbCube; i++) 
			{	
				//Check the canSpawn table not be empty
				if(_alPosCanSpawn.Count == 0) 
				{
					Debug.Log ("The spawn area is too small to spawn all object");
					//Cubes finish
					break;
				}

				int iIndex = Random.Range(0, _alPosCanSpawn.Count);

				//Create the instance of the object
				GameObject goObject = (GameObject)(Instantiate (Task.Cube, GetPosObjectToSpawn(iIndex), Quaternion.Euler (new Vector3 (0,0,0))));				
				goObject.name = "Object_"+iCpt;
				goObject.tag = Task.Cube.tag;
				//Set random colors
				goObject.renderer.material.color = colors[Random.Range(0,colors.Length)];
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.AddComponent<Task2Detection>();

				//Create the ground displays
				if(VariablesManipulation.bShadows)
				{
					GameObject goClone = (GameObject)(Instantiate (goObject));
					goClone.transform.localScale = new Vector3(goClone.transform.localScale.x, 0.001f, goClone.transform.localScale.z);
					goClone.name = "ShadowObject_"+i;
					goClone.tag = "Untagged";
					goClone.renderer.material.color = new Color(0.5f,0.5f,0.5f,0.5f);
					goClone.renderer.material.shader = Shader.Find("Transparent/Diffuse");
					goClone.transform.parent = goObject.transform;
					goClone.AddComponent<MoveChild>();
				}

				//Add the object in the table
				_alObjectSpawned.Add(goObject);
				iCpt++;
			}

			//Spawn cylinders
			for (int i = 0; i < VariablesManipulation.iNbCylindre; i++) 
			{	
				//Check the canSpawn table not be empty
				if(_alPosCanSpawn.Count == 0) 
				{
					Debug.Log ("The spawn area is too small to spawn all object");
					//Cylinders finish
					break;
				}
			
				int iIndex = Random.Range(0, _alPosCanSpawn.Count);

				//Create the instance of the object
				GameObject goObject = (GameObject)(Instantiate (Task.Cylindre, GetPosObjectToSpawn(iIndex), Quaternion.Euler (new Vector3 (0,0,0))));
				goObject.name = "Object_"+iCpt;
				goObject.tag = Task.Cylindre.tag;
				//Set random colors
				goObject.renderer.material.color = colors[Random.Range(0,colors.Length)];
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.AddComponent<Task2Detection>();

				//Create the ground displays
				if(VariablesManipulation.bShadows)
				{
					GameObject goClone = (GameObject)(Instantiate (goObject));
					goClone.transform.localScale = new Vector3(goClone.transform.localScale.x, 0.001f, goClone.transform.localScale.z);
					goClone.name = "ShadowObject_"+i;
					goClone.tag = "Untagged";
					goClone.renderer.material.color = new Color(0.5f,0.5f,0.5f,0.5f);
					goClone.renderer.material.shader = Shader.Find("Transparent/Diffuse");
					goClone.transform.parent = goObject.transform;
					goClone.AddComponent<MoveChild>();
				}

				//Add the object in the table
				_alObjectSpawned.Add(goObject);
				iCpt++;
			}

			//Spawn pentagones
			for (int i = 0; i < VariablesManipulation.iNbPentagone; i++) 
			{	
				//Check the canSpawn table not be empty
				if(_alPosCanSpawn.Count == 0) 
				{
					Debug.Log ("The spawn area is too small to spawn all object");
					//Pentagones finish
					break;
				}
			
				//Instantiate the object
				int iIndex = Random.Range(0, _alPosCanSpawn.Count);

				//Create the instance of the object
				GameObject goObject = (GameObject)(Instantiate (Task.Pentagone, GetPosObjectToSpawn(iIndex), Quaternion.Euler (new Vector3 (0,0,0))));
				goObject.name = "Object_"+iCpt;
				goObject.tag = Task.Pentagone.tag;
				//Set random colors
				goObject.renderer.material.color = colors[Random.Range(0,colors.Length)];
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.AddComponent<Task2Detection>();

				//Create the ground displays
				if(VariablesManipulation.bShadows)
				{
					GameObject goClone = (GameObject)(Instantiate (goObject));
					goClone.transform.localScale = new Vector3(goClone.transform.localScale.x, 0.001f, goClone.transform.localScale.z);
					goClone.name = "ShadowObject_"+i;
					goClone.tag = "Untagged";
					goClone.renderer.material.color = new Color(0.5f,0.5f,0.5f,0.5f);
					goClone.renderer.material.shader = Shader.Find("Transparent/Diffuse");
					goClone.transform.parent = goObject.transform;
					goClone.AddComponent<MoveChild>();
				}

				//Add the object in the table
				_alObjectSpawned.Add(goObject);
				iCpt++;
			}

			//Spawn rectangles
			for (int i = 0; i < VariablesManipulation.iNbRectangle; i++) 
			{	
				//Check the canSpawn table not be empty
				if(_alPosCanSpawn.Count == 0) 
				{
					Debug.Log ("The spawn area is too small to spawn all object");
					//Rectangles finish
					break;
				}
			
				int iIndex = Random.Range(0, _alPosCanSpawn.Count);

				//Create the instance of the object
				GameObject goObject = (GameObject)(Instantiate (Task.Rectangle, GetPosObjectToSpawn(iIndex), Quaternion.Euler (new Vector3 (0,0,0))));
				goObject.name = "Object_"+iCpt;
				goObject.tag = Task.Rectangle.tag;
				//Set random colors
				goObject.renderer.material.color = colors[Random.Range(0,colors.Length)];
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.AddComponent<Task2Detection>();

				//Add the object in the table
				_alObjectSpawned.Add(goObject);

                //Create the ground displays
                if (VariablesManipulation.bShadows)
                {
                    GameObject goClone = (GameObject)(Instantiate(goObject));
                    goClone.transform.localScale = new Vector3(goClone.transform.localScale.x, 0.001f, goClone.transform.localScale.z);
                    goClone.name = "ShadowObject_" + i;
                    goClone.tag = "Untagged";
                    goClone.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                    goClone.renderer.material.shader = Shader.Find("Transparent/Diffuse");
                    goClone.transform.parent = goObject.transform;
                    goClone.AddComponent<MoveChild>();
                }

				iCpt++;
			}

			GameObject[] goTmpArrayObjectSpawned = new GameObject[_alObjectSpawned.Count];
			_iNbObjectInScene = goTmpArrayObjectSpawned.Length;
			//Duplicate the objects and display them in the area ground 
			for(int i = 0; i < _alObjectSpawned.Count; i++)
			{
				GameObject goTmp = (GameObject)(Instantiate ((GameObject)_alObjectSpawned[i]));
				goTmp.transform.localScale = new Vector3(goTmp.transform.localScale.x, 
				                                         _goAreaDestination.transform.lossyScale.y, goTmp.transform.localScale.z);
				
				goTmpArrayObjectSpawned[i] = goTmp;
			}

			//Set the spawn area to the right one
			Init (_goAreaDestination, true);

			//Instantiate the objects
			for(int i = 0; i < goTmpArrayObjectSpawned.Length; i++)
			{
				GameObject goObject = goTmpArrayObjectSpawned[i];

				//Check the canSpawn table not be empty
				if(_alPosCanSpawn.Count == 0) 
				{
					Debug.Log ("The spawn area is too small to spawn all object");
					Destroy(goTmpArrayObjectSpawned[i]);	
					Destroy((GameObject)_alObjectSpawned[i]);	
					_iNbObjectInScene--;
				}
				else
				{	
					int iIndex = Random.Range(0, _alPosCanSpawn.Count);
					
					Vector3 vTmp = new Vector3();
					Vector3 vPos = GetPosObjectToSpawn(iIndex);
					vTmp.x = vPos.x;
					vTmp.y = _goAreaDestination.transform.position.y - _goAreaDestination.transform.lossyScale.y/2;
					vTmp.z = vPos.z;
					goObject.transform.position = vTmp;
					
					if(VariablesManipulation.bRotation)
					{
						//Set a custom rotation
						if(Random.Range(0f, 1f) >= 0.5f)
						{
							//Rotation on the XZ axe
							goObject.transform.eulerAngles = new Vector3(0,90,0);
						}
					}
					
					//Change properties
					goObject.name = "Destination_Object_"+i;
					goObject.transform.localScale = new Vector3(goObject.transform.lossyScale.x, 0.001f, goObject.transform.lossyScale.z);
					goObject.tag = "ElementDestination";
					goObject.transform.parent = _goAreaDestination.transform;
					goObject.AddComponent<Task2Detection>();
					
					//Add the object in the table
					_alObjectSpawnedDestination.Add(goObject);
				}
			}

			//Set the parents correctly
			for(int i = 0; i < goTmpArrayObjectSpawned.Length; i++)
			{
				GameObject goRef = (GameObject)_alObjectSpawned[i];
				goRef.transform.parent = _goAreaOrigin.transform;
			}
		}
		else
			Debug.Log("Enter the object number to spawn");
	}

	/// <summary>
	/// Destroy special object.
	/// </summary>
	/// <param name="goObject">The object to destroy.</param>
	public static void DestroyListObject(GameObject goObject)
	{
		_alObjectSpawned.Remove(goObject);
		
		DestroyObject(goObject);

		_iNbObjectInScene--;
	}

	void Update () 
	{
		//Check if all objects are moved
		if(_iNbObjectInScene == 0) 
		{
			//Change the task
			Task.setEndTask(true);
		}
	}
}
