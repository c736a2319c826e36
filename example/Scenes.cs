// The host's part: builds what each scene holds (only what the scripts look up or reference); art is a blank placeholder.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Red, green, blue and yellow. Task1 and Task2 get this array, and Task3's four materials take
	/// the same indices.
	/// </summary>
	static readonly Color[] Colors = { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0) };

	public static void Register()
	{
		// Each scene name maps to a method that makes that scene's objects. protoTask1 has a
		// builder, though the menu does not list it.
		Scene.builders["SelectScene"] = SelectScene;
		Scene.builders["Configuration"] = () => MainCamera(new Vector3(0, 1, -1)).AddComponent<Configuration>();
		Scene.builders["Task1"] = () => TaskScene<Task1>().colors = Colors;
		Scene.builders["Task2"] = () => TaskScene<Task2>().colors = Colors;
		Scene.builders["Task3"] = Task3Scene;
		Scene.builders["Task4"] = () => { TaskScene<Task4>(); Key(); };
		Scene.builders["protoTask1"] = () => { TaskScene<protoTask1>(); Key(); };
		Scene.builders["Task5"] = Task5Scene;
		Scene.builders["Task6"] = Task6Scene;
	}

	/// <summary>
	/// The tag is set as the object is made. The position is in world space, the scale is local,
	/// and the components are added in the order given.
	/// </summary>
	static GameObject Make(string name, string tag, Vector3 position, Vector3 scale, params Type[] components)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		go.transform.localScale = scale;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static GameObject Child(GameObject parent, GameObject child)
	{
		// Local position and scale are saved before parenting and put back after, so what Make was
		// given becomes an offset from the parent.
		Vector3 p = child.transform.localPosition, s = child.transform.localScale;
		child.transform.parent = parent.transform;
		child.transform.localPosition = p;
		child.transform.localScale = s;
		return child;
	}

	static GameObject Shape(string name, Type collider, Vector3 scale)
	{
		// Every shape is tagged ElementSpawn and made at the origin; the caller picks its
		// collider.
		return Scene.Prefab(Make(name, "ElementSpawn", Vector3.zero, scale, typeof(MeshRenderer), collider));
	}

	static Material Mat(Color c) { return new Material(Shader.Find("Diffuse")) { color = c }; }

	static GameObject MainCamera(Vector3 position)
	{
		// Tagged MainCamera and given a Camera, which is how Camera.main finds it.
		return Make("Main Camera", "MainCamera", position, Vector3.one, typeof(Camera), typeof(AudioSource));
	}

	static void SelectScene()
	{
		// The card the menu copies for each task, with a Text child above its centre and a
		// TaskTexture child.
		GameObject card = Make("Card", "Untagged", Vector3.zero, new Vector3(2, 1.5f, 0.1f), typeof(BoxCollider));
		Child(card, Make("Text", "Untagged", new Vector3(0, 0.6f, 0), Vector3.one, typeof(TextMesh)));
		Child(card, Make("TaskTexture", "Untagged", Vector3.zero, Vector3.one, typeof(MeshRenderer)));
		Choix_Scene menu = MainCamera(new Vector3(0, 2, 0)).AddComponent<Choix_Scene>();
		menu.scenes = new[] { "Task1", "Task2", "Task3", "Task4", "Task5", "Task6" };
		// One material per task, named after its scene.
		menu.tasks = Array.ConvertAll(menu.scenes, s => new Material(Shader.Find("Diffuse")) { name = s });
		menu.goObject = Scene.Prefab(card);
	}

	static GameObject Avatar(string name, Type collider, Vector3 handScale)
	{
		GameObject avatar = Make(name, "Untagged", Vector3.zero, Vector3.one);
		foreach (string side in new[] { "Left", "Right" })
		{
			// The hands are named "Left Hand" and "Right Hand" and tagged LeftHand and RightHand,
			// the names LeapObjectInHierarchy and KinectController look for. They sit 0.02 to
			// either side of the avatar.
			GameObject hand = Child(avatar, Make(side + " Hand", side + "Hand", new Vector3(side == "Left" ? -0.02f : 0.02f, 0.02f, 0), handScale, typeof(MeshRenderer), collider));
			// A trigger, so Physics.Step counts its overlaps with the shapes.
			hand.GetComponent<Collider>().isTrigger = true;
		}
		return Scene.Prefab(avatar);
	}

	static T TaskScene<T>() where T : Task
	{
		// Objects that every task scene shares. The task component sits on the camera and is
		// returned, so callers can set their own fields.
		Make("Scene", "Untagged", Vector3.zero, Vector3.one);
		Make("Principal Light", "Untagged", new Vector3(0, 3, 0), Vector3.one, typeof(Light));
		T task = MainCamera(new Vector3(0, 0.6f, -0.8f)).AddComponent<T>();
		task.nonStaticCube = Shape("Cube", typeof(BoxCollider), new Vector3(0.1f, 0.1f, 0.1f));
		task.nonStaticCylindre = Shape("Cylindre", typeof(CapsuleCollider), new Vector3(0.1f, 0.1f, 0.1f));
		task.nonStaticPentagone = Shape("Pentagone", typeof(BoxCollider), new Vector3(0.1f, 0.08f, 0.1f));
		task.nonStaticRectangle = Shape("Rectangle", typeof(BoxCollider), new Vector3(0.1f, 0.05f, 0.1f));
		task.nonStaticSphere = Shape("Sphere", typeof(SphereCollider), new Vector3(0.1f, 0.1f, 0.1f));
		// Ground plane, 10 by 10 and nearly flat.
		task.plane = Scene.Prefab(Make("Plane", "Untagged", Vector3.zero, new Vector3(10, 0.001f, 10), typeof(MeshRenderer)));
		GameObject grid = Make("Grid", "Untagged", Vector3.zero, Vector3.one);
		// The wall stands at z 5, the far edge of the 10-wide floor, and rises from 0 to 10.
		Child(grid, Make("GridFloor", "Untagged", Vector3.zero, new Vector3(10, 0.001f, 10), typeof(MeshRenderer)));
		Child(grid, Make("GridWall", "Untagged", new Vector3(0, 5, 5), new Vector3(10, 10, 0.001f), typeof(MeshRenderer)));
		task.grid = Scene.Prefab(grid);
		// Centred at y -0.01 and 0.02 thick, so the table's top face is at 0.
		task.table = Scene.Prefab(Make("Table", "Untagged", new Vector3(0, -0.01f, 0), new Vector3(2, 0.02f, 1.2f), typeof(MeshRenderer)));
		task.trackIR = Scene.Prefab(Make("TrackIR Screen", "Untagged", new Vector3(0, 0.5f, 0.5f), new Vector3(0.1f, 1, 0.1f), typeof(MeshRenderer)));
		task.hand = Avatar("Hand", typeof(CapsuleCollider), new Vector3(0.08f, 0.02f, 0.1f));
		task.goAvatarPointeur = Avatar("Pointer", typeof(SphereCollider), new Vector3(0.01f, 0.01f, 0.01f));
		task.laser = Scene.Prefab(Make("Laser", "Untagged", Vector3.zero, new Vector3(0.002f, 0.002f, 2), typeof(MeshRenderer)));
		// The spawn area is 1 by 1 and 0.2 high, resting on y 0. With an object size of 10,
		// PopObject makes 0.1 places, 10 by 10 = 100 of them, each at y 0.05.
		task.AreaGlobal = Scene.Prefab(Make("Area", "Untagged", new Vector3(0, 0.1f, 0), new Vector3(1, 0.2f, 1), typeof(MeshRenderer)));
		return task;
	}

	static GameObject Box(string name)
	{
		// The points are spaced 0.2 apart from x -0.3, giving -0.3, -0.1, 0.1 and 0.3, at local y
		// 0.5, the top of the unit box.
		GameObject box = Make(name, "Untagged", Vector3.zero, new Vector3(0.4f, 0.1f, 0.4f), typeof(MeshRenderer), typeof(BoxCollider));
		string[] points = { "redPoint", "greenPoint", "yellowPoint", "bluePoint" };
		for (int i = 0; i < 4; i++)
			Child(box, Make(points[i], "Untagged", new Vector3(-0.3f + 0.2f * i, 0.5f, 0), Vector3.one));
		return Scene.Prefab(box);
	}

	static void Task3Scene()
	{
		Task3 task = TaskScene<Task3>();
		task.boiteCarreePrefab = Box("BoiteCarree");
		task.boiteCerclePrefab = Box("BoiteCercle");
		task.tigeCarreePrefab = Shape("TigeCarree", typeof(BoxCollider), new Vector3(0.04f, 0.15f, 0.04f));
		task.tigeCerclePrefab = Shape("TigeCercle", typeof(CapsuleCollider), new Vector3(0.04f, 0.15f, 0.04f));
		task.matRed = Mat(Colors[0]);
		task.matGreen = Mat(Colors[1]);
		task.matBlue = Mat(Colors[2]);
		task.matYellow = Mat(Colors[3]);
	}

	// The key of Task4 and protoTask1: its handle is what the hand takes
	static void Key()
	{
		// The lock sits 0.15 further along z than the key, at the same height.
		GameObject key = Make("protoKey", "Untagged", new Vector3(0.006f, 0.095f, 0.05f), Vector3.one);
		Child(key, Make("KeyHandle", "ElementSpawn", Vector3.zero, new Vector3(0.02f, 0.02f, 0.06f), typeof(MeshRenderer), typeof(BoxCollider)));
		Make("Lock", "Untagged", new Vector3(0.006f, 0.095f, 0.2f), new Vector3(0.05f, 0.05f, 0.05f), typeof(MeshRenderer));
	}

	static void Task5Scene()
	{
		TaskScene<Task5>();
		Make("Start", "Untagged", Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), typeof(MeshRenderer));
		Make("Object", "ElementSpawn", Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), typeof(MeshRenderer), typeof(BoxCollider));
		// End is a trigger carrying collisionDetection, so that component receives the trigger
		// messages when the object reaches it.
		GameObject end = Make("End", "Untagged", Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), typeof(MeshRenderer), typeof(BoxCollider), typeof(collisionDetection));
		end.GetComponent<Collider>().isTrigger = true;
	}

	static void Task6Scene()
	{
		TaskScene<Task6>();
		// A trigger sphere with a Rigidbody, 0.3 above the floor.
		GameObject goObject = Make("Object", "Untagged", new Vector3(0, 0.3f, 0.1f), Vector3.one, typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody));
		goObject.GetComponent<Collider>().isTrigger = true;
	}
}
