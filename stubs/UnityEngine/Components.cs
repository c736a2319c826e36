// Stand-in for the Unity engine (UnityEngine): the built-in components, physics, input, application and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			if (!_shaders.TryGetValue(name, out s)) _shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Material(Shader shader) { this.shader = shader; name = shader.name; }
		public Material(Material source) { name = source.name; shader = source.shader; color = source.color; mainTextureScale = source.mainTextureScale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] _materials = { new Material(Shader.Find("Diffuse")) };
		public Material material { get { return _materials[0]; } set { _materials[0] = value; } }
		public Material[] materials { get { return _materials; } set { _materials = value; } }
		internal override void OnCloned() { _materials = _materials.Select(m => new Material(m)).ToArray(); }
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text;
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.Soft;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				GameObject go = Scene.Active().FirstOrDefault(o => o.tag == "MainCamera" && o.camera != null);
				return go == null ? null : go.camera;
			}
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	// Every collider's volume is its object's unit box, scaled and turned with it
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;

		/// <summary>
		/// Gives the axis-aligned box around the turned box, so a turned collider reaches further
		/// here than in Unity, which tests the turned shape itself.
		/// </summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			Vector3 h = t.lossyScale / 2, c = t.position, e = Vector3.zero;
			Quaternion r = t.rotation;
			foreach (Vector3 axis in new[] { Vector3.right * h.x, Vector3.up * h.y, Vector3.forward * h.z })
			{
				Vector3 a = r * axis;
				e = e + new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
			}
			min = c - e;
			max = c + e;
		}
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> _touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			return Scene.Active().SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToList();
		}

		internal static void Clear() { _touching.Clear(); }

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		// Trigger messages: Enter on the first frame two boxes overlap, Stay each frame, Exit when they part
		internal static void Step()
		{
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
						now.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
			foreach (KeyValuePair<Collider, Collider> p in _touching.Where(p => !now.Contains(p)).ToList())
				if (p.Key && p.Value) Notify(p, "OnTriggerExit");
			foreach (KeyValuePair<Collider, Collider> p in now)
				Notify(p, _touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			_touching = now;
		}

		static void Notify(KeyValuePair<Collider, Collider> p, string message)
		{
			foreach (Component c in p.Key.gameObject.components.ToList()) Scene.Send(c, message, p.Value);
			foreach (Component c in p.Value.gameObject.components.ToList()) Scene.Send(c, message, p.Key);
		}

		// The nearest collider box that the ray enters ahead of its origin
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				c.Bounds(out min, out max);
				float near = float.MinValue, far = float.MaxValue;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(dir[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > 0 && near <= far && near < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
			}
			return hitInfo.collider != null;
		}
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Fixed at 0.02 in this stub, unlike Unity, where it is the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Debug
	{
		public static TextWriter output = Console.Out;
		public static void Log(object message) { output.WriteLine(message); }
		public static void LogError(object message) { output.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		internal static string _levelToLoad;
		internal static bool _quit;
		public static string loadedLevelName;
		public static bool runInBackground, isQuitting;

		public static void LoadLevel(string name) { _levelToLoad = name; }

		// Unity quits after the frame (Scene.Quit)
		public static void Quit() { _quit = true; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32,
		A = 97, D = 100, Q = 113, S = 115, Z = 122,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public static class Input
	{
		static Dictionary<KeyCode, int> _held = new Dictionary<KeyCode, int>();
		static HashSet<KeyCode> _down = new HashSet<KeyCode>(), _before = new HashSet<KeyCode>();

		// the host holds a key for a number of frames
		public static void Hold(KeyCode key, int frames) { _held[key] = frames; }

		internal static void NextFrame()
		{
			HashSet<KeyCode> now = new HashSet<KeyCode>(_held.Where(k => k.Value > 0).Select(k => k.Key));
			foreach (KeyCode k in now) _held[k]--;
			_down = new HashSet<KeyCode>(now.Where(k => !_before.Contains(k)));
			_before = now;
		}

		public static bool GetKey(KeyCode key) { return _before.Contains(key); }
		public static bool GetKey(string name) { return GetKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
	}

	// Kept in PlayerPrefs.txt in the current folder, one "key<TAB>type<TAB>value" a line
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, object> _prefs;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (_prefs == null)
				{
					_prefs = new Dictionary<string, object>();
					if (System.IO.File.Exists(File))
						foreach (string[] l in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).Where(l => l.Length == 3))
							_prefs[l[0]] = l[1] == "int" ? int.Parse(l[2]) : l[1] == "float" ? (object)float.Parse(l[2], CultureInfo.InvariantCulture) : l[2];
				}
				return _prefs;
			}
		}

		// forgets what was read, so that the next call reads the file again
		public static void Reload() { _prefs = null; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }

		/// <summary>
		/// Only this call writes the file in this stub, unlike Unity, which also saves PlayerPrefs
		/// when the application quits.
		/// </summary>
		public static void Save()
		{
			System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
				+ (p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString().Replace('\t', ' ').Replace('\n', ' '))));
		}
	}
}
