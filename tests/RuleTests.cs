/*
 * Checks single scripts against the rules that the whole-session jobs rest on: saved settings and
 * their defaults, the CSV layout, spawn places, the area split, the start condition, which object
 * a hand takes, Task2's outline match and the presets. xUnit makes a new instance for each test,
 * so the constructor runs before every one and gives it a fresh working folder, reloaded prefs, an
 * empty scene and a new log writer. The static VariablesManipulation and Interface state is still
 * shared, so each test sets the fields it relies on.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, on the scripts themselves
public class RuleTests
{
	public RuleTests()
	{
		// A new folder each time keeps one test's prefs and CSV files away from another, since the
		// saved CSV is looked for in the current directory.
		string dir = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
		PlayerPrefs.Reload();
		Scene.Close();
		// A fresh StringWriter lets a test read only its own log, as the inspector test does.
		Debug.output = new StringWriter();
	}

	/// <summary>
	/// Exposes PopObject's protected list and methods to the tests.
	/// </summary>
	class Places : PopObject
	{
		public ArrayList Left { get { return _alPosCanSpawn; } }
		public void Split(GameObject area, bool clear) { Init(area, clear); }
		public Vector3 Take(int i) { return GetPosObjectToSpawn(i); }
	}

	class NoColourTask : Task
	{
		public override void ChangeColor(GameObject goObject, int iEtat) { }
	}

	/// <summary>
	/// Builds a tagged, scaled object with the given collider type and a coloured MeshRenderer, the
	/// traits that the hand and the Task2 match look at.
	/// </summary>
	static GameObject Box(string name, string tag, Vector3 position, Vector3 scale, Type collider, Color colour)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		go.transform.localScale = scale;
		go.AddComponent(collider);
		go.AddComponent<MeshRenderer>().material.color = colour;
		return go;
	}

	[Fact]
	public void PlayerPrefsGiveBackTheSettingsAndDefaultsForAbsentKeys()
	{
		// With no prefs file yet, the values read are the defaults checked below.
		VariablesManipulation.GetPlayerPrefs();
		Assert.Equal(10f, VariablesManipulation.avatarSize);
		Assert.Equal(10, VariablesManipulation.iSizeObjects);
		Assert.Equal(1f, VariablesManipulation.fSensitivity);
		Assert.True(VariablesManipulation.bShadows);
		VariablesManipulation.bShadows = false;
		VariablesManipulation.bRightHand = true;
		VariablesManipulation.backgroundType = VariablesManipulation.backgroundTypes.Realistic;
		VariablesManipulation.socle = VariablesManipulation.socleType.circle;
		VariablesManipulation.sNumPatient = "P7";
		VariablesManipulation.fSensitivity = 2.5f;
		VariablesManipulation.SavePlayerPrefs();
		// Booleans are stored inverted: shadows false is saved as 1, and rightHand true as 0.
		Assert.Equal(1, PlayerPrefs.GetInt("shadows"));
		Assert.Equal(0, PlayerPrefs.GetInt("rightHand"));
		// The fields are changed before the reload, so the values read below must come from the
		// saved file.
		PlayerPrefs.Reload();
		VariablesManipulation.bShadows = true;
		VariablesManipulation.sNumPatient = "";
		VariablesManipulation.GetPlayerPrefs();
		Assert.False(VariablesManipulation.bShadows);
		Assert.True(VariablesManipulation.bRightHand);
		Assert.Equal(VariablesManipulation.backgroundTypes.Realistic, VariablesManipulation.backgroundType);
		Assert.Equal(VariablesManipulation.socleType.circle, VariablesManipulation.socle);
		Assert.Equal("P7", VariablesManipulation.sNumPatient);
		Assert.Equal(2.5f, VariablesManipulation.fSensitivity);
	}

	[Fact]
	public void SaveWritesTheLevelTheDataThenTheParameters()
	{
		VariablesManipulation.Clear();
		Assert.False(VariablesManipulation.AlreadySave());
		Application.loadedLevelName = "Task2";
		VariablesManipulation.sNumPatient = "P1";
		VariablesManipulation.AddData("Delta X", 0.5);
		VariablesManipulation.AddParam("Shadows;True");
		VariablesManipulation.Save();
		Assert.True(VariablesManipulation.AlreadySave());
		string file = Directory.GetFiles(".", "*_P1.csv").Single();
		// The file is named after the patient number and holds the level name, each data line as
		// ;name;value, a blank line, the Task Parameters heading, then each parameter line.
		Assert.Equal(new[] { "Task2", ";Delta X;0.5", "", "Task Parameters", ";Shadows;True" }, File.ReadAllLines(file));
		VariablesManipulation.Clear();
		Assert.False(VariablesManipulation.AlreadySave());
	}

	[Fact]
	public void PopObjectHandsOutDistinctPlacesInsideTheAreaUntilNoneIsLeft()
	{
		VariablesManipulation.iSizeObjects = 10;
		GameObject area = new GameObject("Area");
		area.transform.position = new Vector3(1, 0.1f, 0);
		area.transform.localScale = new Vector3(0.3f, 0.2f, 0.2f);
		Places places = new GameObject("Spawner").AddComponent<Places>();
		// With 10 cm objects, a 0.3 x 0.2 area gives floor(0.3/0.1) = 3 by floor(0.2/0.1) = 2,
		// that is 6 places.
		places.Split(area, false);
		Assert.Equal(6, places.Left.Count);
		// Taking index 0 six times empties the list. The centres fall at x 0.9, 1.0, 1.1 and z
		// -0.05, 0.05, at y 0.1 - 0.1 + 0.05 = 0.05.
		Vector3[] taken = Enumerable.Range(0, 6).Select(i => places.Take(0)).ToArray();
		Assert.Equal(6, taken.Distinct().Count());
		Assert.All(taken, p => Assert.True(p.x > 0.85f && p.x < 1.15f && p.z > -0.1f && p.z < 0.1f && Math.Abs(p.y - 0.05f) < 1e-5f));
		Assert.Empty(places.Left);
		// Without clear, each split appends, 6 + 6 = 12; with clear, the count starts again at 6.
		places.Split(area, false);
		places.Split(area, false);
		Assert.Equal(12, places.Left.Count);
		places.Split(area, true);
		Assert.Equal(6, places.Left.Count);
	}

	[Fact]
	public void SplitAreaGivesEachChoiceItsHalves()
	{
		// choice -> Origin's centre, on a 1 x 1 area at the origin (Task1's own split)
		float[][] origins = { new[] { 0f, -0.25f }, new[] { 0f, 0.25f }, new[] { -0.25f, 0f }, new[] { 0.25f, 0f } };
		foreach (string[] c in new[] { new[] { "0", "Task1", "0" }, new[] { "1", "Task1", "1" }, new[] { "2", "Task1", "2" }, new[] { "3", "Task1", "3" },
			new[] { "0", "Task2", "1" }, new[] { "1", "Task3", "0" } })
		{
			// Closing the scene each round lets Find see only this round's Origin and Destination;
			// Destination is always Origin mirrored through the centre.
			Scene.Close();
			NoColourTask task = new GameObject("Main Camera").AddComponent<NoColourTask>();
			task.AreaGlobal = new GameObject("Area");
			VariablesManipulation.splitArea = int.Parse(c[0]);
			VariablesManipulation.sTaskName = c[1];
			task.SplitArea();
			float[] o = origins[int.Parse(c[2])];
			Assert.Equal(new Vector3(o[0], 0, o[1]).ToString(), GameObject.Find("Origin").transform.position.ToString());
			Assert.Equal(new Vector3(-o[0], 0, -o[1]).ToString(), GameObject.Find("Destination").transform.position.ToString());
		}
		VariablesManipulation.sTaskName = "Task1";
		VariablesManipulation.splitArea = 4;
		NoColourTask random = new GameObject("Main Camera").AddComponent<NoColourTask>();
		random.AreaGlobal = new GameObject("Area");
		// With splitArea 4 the choice is drawn at random, and forty calls return exactly four
		// distinct results.
		Assert.Equal(4, Enumerable.Range(0, 40).Select(i => random.SplitArea()).Distinct().Count());
	}

	[Fact]
	public void TheStartNeedsTheActionOfEachHandInUse()
	{
		VariablesManipulation.bLeftHand = VariablesManipulation.bRightHand = true;
		Interface.InitInterface();
		// With both hands in use, the right action alone leaves the task unstarted, and the left
		// one completes the start and sets the time.
		Interface.setValidateRight(true);
		Assert.False(Interface.getInterfaceInit());
		Interface.setValidateLeft(true);
		Assert.True(Interface.getInterfaceInit());
		Assert.NotEmpty(Interface.sTime);
		// InitInterface clears the start and the validate flags; with the left hand out of use,
		// the right action alone starts the task.
		Interface.InitInterface();
		Assert.False(Interface.getInterfaceInit() || Interface.getValidateLeft());
		VariablesManipulation.bLeftHand = false;
		Interface.setValidateRight(true);
		Assert.True(Interface.getInterfaceInit());
	}

	[Fact]
	public void TheHandTakesTheClosestObjectItTouches()
	{
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<NoColourTask>();
		GameObject hand = Box("Right Hand", "RightHand", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), typeof(SphereCollider), Color.white);
		hand.GetComponent<Collider>().isTrigger = true;
		hand.AddComponent<HandCollision>();
		GameObject far = Box("Far", "ElementSpawn", new Vector3(0.12f, 0, 0), new Vector3(0.1f, 0.1f, 0.1f), typeof(BoxCollider), Color.white);
		GameObject near = Box("Near", "ElementSpawn", new Vector3(0, 0, -0.05f), new Vector3(0.1f, 0.1f, 0.1f), typeof(BoxCollider), Color.white);
		// The 0.2 trigger sphere touches both boxes. Near's centre is 0.05 from the hand and Far's
		// 0.12, so Near is taken; two frames are run before each check.
		Scene.Frame();
		Scene.Frame();
		Assert.Same(near, Collision.goRightCollider);
		// Moving Near 5 m away leaves Far as the only object touched.
		near.transform.position = new Vector3(5, 0, 0);
		Scene.Frame();
		Scene.Frame();
		Assert.Same(far, Collision.goRightCollider);
	}

	[Fact]
	public void Task2DetectionMatchesShapeSizeAndColourAndTakesTheNearest()
	{
		Color red = new Color(1, 0, 0);
		GameObject moved = Box("Object_0", "ElementSpawn", Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), typeof(BoxCollider), red);
		Task2Detection detection = moved.AddComponent<Task2Detection>();
		Box("Sphere", "ElementDestination", new Vector3(0.01f, 0, 0), new Vector3(0.1f, 0.001f, 0.1f), typeof(SphereCollider), red);
		Box("Blue", "ElementDestination", new Vector3(0.01f, 0, 0), new Vector3(0.1f, 0.001f, 0.1f), typeof(BoxCollider), new Color(0, 0, 1));
		Box("Big", "ElementDestination", new Vector3(0.01f, 0, 0), new Vector3(0.2f, 0.001f, 0.2f), typeof(BoxCollider), red);
		// Each of the three outlines differs from the moved red cube in one trait (collider shape,
		// colour or size), so none of them matches.
		Assert.Null(detection.findNearestDestinationObject());
		Box("Far", "ElementDestination", new Vector3(0.5f, 0, 0), new Vector3(0.1f, 0.001f, 0.1f), typeof(BoxCollider), red);
		GameObject nearest = Box("Near", "ElementDestination", new Vector3(0, 0, 0.2f), new Vector3(0.1f, 0.001f, 0.1f), typeof(BoxCollider), red);
		// Of the two matching red outlines, Near at 0.2 is taken over Far at 0.5.
		Assert.Same(nearest, detection.findNearestDestinationObject());
	}

	[Fact]
	public void PresetsReachTheSessionAndTheInspectorShowsWhatApplies()
	{
		GameObject presets = Scene.Prefab(new GameObject("Presets"));
		VariablesManipulationInterface preset = presets.AddComponent<VariablesManipulationInterface>();
		preset.nbObjects = 7;
		preset.sceneName = "Task3";
		preset.selectionType = VariablesManipulationInterface.selectionTypes.Raycasting;
		VariablesManipulationInspector inspector = new VariablesManipulationInspector { target = preset };
		// The inspector's Light ray control is answered False. The printed controls show the
		// attachment choice but no interval, and the edited preset is marked dirty.
		UnityEditor.EditorGUILayout.answerLabel = "Light ray";
		UnityEditor.EditorGUILayout.answerValue = "False";
		inspector.OnInspectorGUI();
		string shown = Debug.output.ToString();
		Assert.Contains("Light ray: False", shown);
		Assert.Contains("AttachToHand", shown);
		Assert.DoesNotContain("Intervale", shown);
		Assert.False(preset.withLigthRay);
		Assert.Equal(VariablesManipulationInterface.objectAttachements.AttachToHand, preset.objectAttachement);
		Assert.Same(preset, UnityEditor.EditorUtility.dirty);
		// Instantiating the prefab copies the preset's object count, scene, light ray and
		// selection type into VariablesManipulation.
		Instantiate(presets);
		Assert.Equal(7, VariablesManipulation.iNbObjects);
		Assert.Equal("Task3", VariablesManipulation.sSceneName);
		Assert.False(VariablesManipulation.bWithLigthRay);
		Assert.Equal(VariablesManipulation.selectionTypes.Raycasting, VariablesManipulation.selectionType);
	}

	/// <summary>
	/// UnityEngine is named in full because Object alone would be ambiguous between System.Object
	/// and UnityEngine.Object under the two usings.
	/// </summary>
	static void Instantiate(GameObject go) { UnityEngine.Object.Instantiate(go); }
}
