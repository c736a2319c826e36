// The host's part: plays Unity and the devices, running a session from an input script read on standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Windows.Kinect;

public static class Program
{
	/// <summary>
	/// Numbers in the script are read with the invariant culture, so "0.5" parses the same on every
	/// machine.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// The presets object kept as a template: Presets copies it into a loaded scene and Inspect
	/// edits its component.
	/// </summary>
	static GameObject _presets;

	public static void Main()
	{
		Run(Console.In);
	}

	public static void Run(TextReader input)
	{
		Scenes.Register();
		_presets = Scene.Prefab(new GameObject("Presets"));
		_presets.AddComponent<VariablesManipulationInterface>();
		Scene.Load("SelectScene");
		string line;
		while (!Application.isQuitting && (line = input.ReadLine()) != null)
		{
			// Text after a '#' is dropped and the rest is split on spaces and tabs, so "key Space
			// 3 # jump" gives key, Space, 3. A blank or comment-only line gives no words and is
			// skipped.
			string[] a = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			// The uncommented line goes along for commands that need its inner spaces. A failing
			// command is only logged, and the script goes on with the next line.
			try { Command(a, line.Split('#')[0].Trim()); }
			catch (Exception e) { Debug.LogError(line + ": " + e.Message); }
		}
		Scene.Quit();
	}

	static float F(string s) { return float.Parse(s, Inv); }
	static Vector3 V(string[] a, int i) { return new Vector3(F(a[i]), F(a[i + 1]), F(a[i + 2])); }

	static void Frames(int n)
	{
		// Stops early once the application is quitting; a count of zero or less runs no frame.
		for (int i = 0; i < n && !Application.isQuitting; i++) Scene.Frame();
	}

	static void Command(string[] a, string line)
	{
		switch (a[0])
		{
			case "seed": UnityEngine.Random.seed = int.Parse(a[1]); break;
			case "load":
				// LoadLevel only records the name, so one frame is run before an optional third
				// word "presets" copies the presets into the new scene.
				Application.LoadLevel(a[1]);
				Frames(1);
				if (a.Length > 2 && a[2] == "presets") Presets(a[1]);
				break;
			case "wait": Frames(int.Parse(a[1])); break;
			case "key":
				// The key is held for the given count of frames, one by default, and exactly those
				// frames are run. The name is matched ignoring case, so "space" works.
				int n = a.Length > 2 ? int.Parse(a[2]) : 1;
				Input.Hold((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true), n);
				Frames(n);
				break;
			case "click": GUI.Click(F(a[1]), F(a[2])); Frames(1); break;
			// Everything after the command word is typed with its inner spaces kept: "type  two
			// words" types "two words".
			case "type": GUI.Type(line.Substring(4).Trim()); Frames(1); break;
			case "screen": foreach (GUI.Control c in GUI.drawn) Debug.Log(c); break;
			case "objects":
				foreach (GameObject o in Scene.Active())
					Debug.Log(o.name + " tag=" + o.tag + " pos=" + o.transform.position + " scale=" + o.transform.lossyScale
						+ (o.renderer != null ? " colour=" + o.renderer.material.color : ""));
				break;
			case "hydra":
				// Words are the side, x y z, optionally "rot" with three Euler angles, then button
				// names. "hydra right 100 0 50 rot 0 90 0 TRIGGER" sets the position, a 90 degree
				// yaw and the trigger. Rotation and buttons are reset first, so anything not named
				// is released.
				SixenseInput.Controller controller = SixenseInput.GetController(a[1] == "left" ? SixenseHands.LEFT : SixenseHands.RIGHT);
				controller.Position = V(a, 2);
				int next = 5;
				controller.Rotation = Quaternion.identity;
				if (a.Length > 8 && a[5] == "rot") { controller.Rotation = Quaternion.Euler(V(a, 6)); next = 9; }
				controller.Buttons = 0;
				foreach (string b in a.Skip(next)) controller.Buttons |= (SixenseButtons)Enum.Parse(typeof(SixenseButtons), b, true);
				break;
			case "leap":
				// The word "none" takes the hand out of sight; otherwise x y z, grab and pinch
				// strength follow. Any side but "left" sets the right hand.
				Leap.Hand hand = a[2] == "none" ? null : new Leap.Hand { IsLeft = a[1] == "left", PalmPosition = new Leap.Vector(F(a[2]), F(a[3]), F(a[4])), GrabStrength = F(a[5]), PinchStrength = F(a[6]) };
				if (a[1] == "left") Leap.Controller.LeftHand = hand; else Leap.Controller.RightHand = hand;
				break;
			case "kinect":
				Body body = KinectSensor.GetDefault().Body;
				CameraSpacePoint p = new CameraSpacePoint { X = F(a[2]), Y = F(a[3]), Z = F(a[4]) };
				HandState state = (HandState)Enum.Parse(typeof(HandState), a[5], true);
				// A kinect command marks the body tracked, and no command here clears it.
				body.IsTracked = true;
				if (a[1] == "left") { body.HandLeft = p; body.HandLeftState = state; }
				else { body.HandRight = p; body.HandRightState = state; }
				break;
			case "trackir":
				TrackIRUnity.TrackIRClient.Pose = new TrackIRUnity.TrackIRClient.LPTRACKIRDATA { fNPX = F(a[1]), fNPY = F(a[2]), fNPZ = F(a[3]), fNPPitch = F(a[4]), fNPYaw = F(a[5]), fNPRoll = F(a[6]) };
				break;
			// Without a label and value, every control is only shown. Otherwise the label is the
			// text between "inspect " and the last space, and the value is the last word: "inspect
			// Size objects 5" answers "Size objects" with 5.
			case "inspect": Inspect(a.Length > 2 ? line.Substring(8, line.LastIndexOf(' ') - 8).Trim() : null, a.Length > 2 ? a[a.Length - 1] : null); break;
			default: Debug.LogError("unknown command " + a[0]); break;
		}
	}

	// The scene holds a copy of the presets, which names that scene (or its scripts go to the scene it names):
	// its Awake copies them before the scene's scripts start
	static void Presets(string scene)
	{
		VariablesManipulationInterface presets = _presets.GetComponent<VariablesManipulationInterface>();
		string sceneName = presets.sceneName;
		// sceneName is swapped only while the copy is made, so the template keeps its own name.
		presets.sceneName = scene;
		UnityEngine.Object.Instantiate(_presets);
		presets.sceneName = sceneName;
	}

	// Shows the inspector of the presets, as the editor finds it by its CustomEditor attribute
	static void Inspect(string label, string value)
	{
		// Loads the editor assembly so its types are in the search below. First throws if no
		// editor names the presets type, and Run logs the error.
		System.Reflection.Assembly.Load("Assembly-CSharp-Editor");
		Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(x => x.GetTypes())
			.First(t => t.GetCustomAttributes(typeof(CustomEditor), false).Cast<CustomEditor>().Any(c => c.inspectedType == typeof(VariablesManipulationInterface)));
		Editor editor = (Editor)Activator.CreateInstance(type);
		editor.target = _presets.GetComponent<VariablesManipulationInterface>();
		// OnEnable runs only after target is set, so it sees the presets.
		type.GetMethod("OnEnable").Invoke(editor, null);
		// The answer is set before the GUI is drawn; the control with that label takes it once.
		EditorGUILayout.answerLabel = label;
		EditorGUILayout.answerValue = value;
		editor.OnInspectorGUI();
	}
}
