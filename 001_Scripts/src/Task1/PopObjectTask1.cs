using UnityEngine;
using System.Collections;

#if UNITY_EDITOR
	using UnityEditor;
#endif

/// <summary>
/// This script spawns an amount of objects in a specific orientation in a spawn zone previously splitted.
/// </summary>
public class PopObjectTask1 : PopObject
{
	public Color[] colors;

	public PopObjectTask1() { } 

	private static ArrayList _alObjectSpawned = new ArrayList();

	/// <summary>
	/// Creates the objects depending on entered amount.
	/// </summary>
	void Start () 
	{
		_alObjectSpawned.Clear();
		if(!VariablesManipulation.bShadows)
			GameObject.Find("Principal Light").GetComponents<Light> () [0].shadows = LightShadows.None;

		if(VariablesManipulation.iNbCube > 0 || VariablesManipulation.iNbCylindre > 0 || VariablesManipulation.iNbPentagone > 0 || VariablesManipulation.iNbRectangle > 0 ||
			VariablesManipulation.iNbSphere > 0)
		{	
			Init(gameObject, false);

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

				int iOtherIndex = Random.Range(0, _alPosCanSpawn.Count);

				//Create the instance of the object
				GameObject goObject = (GameObject)(Instantiate (Task.Cube, GetPosObjectToSpawn(iOtherIndex), Quaternion.Euler (new Vector3 (0,0,0))));
				//Set random colors
				goObject.renderer.material.color = colors[Random.Range(0,colors.Length)];
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.name = "Object_"+iCpt;
				goObject.transform.parent = transform;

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
			
				int iOtherIndex = Random.Range(0, _alPosCanSpawn.Count);

				//Create the instance of the object
				GameObject goObject = (GameObject)(Instantiate (Task.Cylindre,GetPosObjectToSpawn(iOtherIndex), Quaternion.Euler (new Vector3 (0,0,0))));
				//Set random colors
				goObject.renderer.material.color = colors[Random.Range(0,colors.Length)];
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.name = "Object_"+iCpt;
				goObject.transform.parent = transform;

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
			
				int iOtherIndex = Random.Range(0, _alPosCanSpawn.Count);

				//Create the instance of the object
				GameObject goObject = (GameObject)(Instantiate (Task.Pentagone, GetPosObjectToSpawn(iOtherIndex), Quaternion.Euler (new Vector3 (0,0,0))));
				//Set random colors
				goObject.renderer.material.color = colors[Random.Range(0,colors.Length)];
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.name = "Object_"+iCpt;
				goObject.transform.parent = transform;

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
			
				int iOtherIndex = Random.Range(0, _alPosCanSpawn.Count);

				//Create the instance of the object
				GameObject goObject = (GameObject)(Instantiate (Task.Rectangle, GetPosObjectToSpawn(iOtherIndex), Quaternion.Euler (new Vector3 (0,0,0))));
				//Set random colors
				goObject.renderer.material.color = colors[Random.Range(0,colors.Length)];
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.name = "Object_"+iCpt;
				goObject.transform.parent = transform;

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

			//Spawn spheres
			for (int i = 0; i < VariablesManipulation.iNbSphere; i++) 
			{	
				//Check the canSpawn table not be empty
				if(_alPosCanSpawn.Count == 0) 
				{
					Debug.Log ("The spawn area is too small to spawn all object");
					//Spheres finish
					break;
				}
			
				int iOtherIndex = Random.Range(0, _alPosCanSpawn.Count);

				//Create the instance of the object
				GameObject goObject = (GameObject)(Instantiate (Task.Sphere, GetPosObjectToSpawn(iOtherIndex), Quaternion.Euler (new Vector3 (0,0,0))));
				//Set random colors
				goObject.renderer.material.color = colors[Random.Range(0,colors.Length)];
				goObject.renderer.material.shader = Shader.Find("Bumped Specular");
				goObject.name = "Object_"+iCpt;
				goObject.transform.parent = transform;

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
	}

	void Update () 
	{
		//Check if all objects are moved
		if(_alObjectSpawned.Count == 0) 
		{
			//Change the task
			Task.setEndTask(true);
		}
	}
}
