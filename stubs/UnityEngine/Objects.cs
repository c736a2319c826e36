// Stand-in for the Unity engine (UnityEngine): objects, the scene, components, transforms and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's objects, components and transforms, plus a static Scene class, which Unity
	/// lacks, for the host to drive: Load runs a registered builder and Frame runs Start, Update,
	/// coroutines, LateUpdate, OnGUI and then deferred destroys. Messages go by reflection to the
	/// first same-named method with at most one parameter.
	/// </summary>
	public class Object
	{
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }
		internal bool _destroyed;

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = Scene.Clone(go);
			clone.name = go.name + "(Clone)";
			return original is GameObject ? (Object)clone : clone.components[go.components.IndexOf((Component)original)];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		public static void Destroy(Object o) { if (!IsNull(o)) Scene.destroyLater.Add(o); }
		public static void DestroyObject(Object o) { Destroy(o); }
		public static void DestroyImmediate(Object o) { Scene.DestroyNow(o); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool _active = true, _prefab;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Unlike Unity, this sends no OnEnable or OnDisable, and neither does changing
		/// Behaviour.enabled.
		/// </summary>
		public void SetActive(bool value) { _active = value; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			return type == null ? null : AddComponent(type);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			components.Add(c);
			// Awake is sent even when the object is inactive, unlike Unity, which delays it until
			// the object is first active.
			if (!_prefab && type != typeof(Transform)) Scene.Send(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : class { return components.FirstOrDefault(c => c is T && !c._destroyed) as T; }
		public T[] GetComponents<T>() where T : class { return components.Where(c => c is T && !c._destroyed).Cast<T>().ToArray(); }
		/// <summary>
		/// Inactive children are searched too, unlike Unity, which by default returns only
		/// components on active objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			return GetComponent<T>() ?? transform.Cast<Transform>().Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public void SendMessage(string methodName, object value)
		{
			// A component with no such method is skipped silently, unlike Unity's default, which
			// logs an error when nothing receives the message.
			foreach (Component c in components.ToArray()) Scene.Send(c, methodName, value);
		}

		public static GameObject Find(string name) { return Scene.Active().FirstOrDefault(o => o.name == name); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Scene.Active().FirstOrDefault(o => o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Scene.Active().Where(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool _started;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public Collider collider { get { return _gameObject.collider; } }
		public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
		public Camera camera { get { return _gameObject.camera; } }
		public AudioSource audio { get { return _gameObject.audio; } }

		public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() where T : class { return _gameObject.GetComponents<T>(); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }

		// a clone's own copies of what a component may not share with its original
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (c.Step()) Scene.coroutines.Add(c);
			return c;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion _localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value.Normalized(); } }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (_parent != null) _parent.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value.Normalized(); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + _localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(_localRotation) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Rotate(Vector3 eulerAngles) { localRotation = _localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(Vector3 axis, float angle) { localRotation = _localRotation * Quaternion.AngleAxis(angle, axis); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? rotation * translation : translation);
		}

		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name && !c._destroyed); }

		public IEnumerator GetEnumerator() { return children.Where(c => !c._destroyed).ToList().GetEnumerator(); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;

		// runs to the next yield; false when the routine is over
		internal bool Step()
		{
			if (!routine.MoveNext()) return false;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds waits one frame, so a yielded coroutine
			// is not waited on to finish as in Unity.
			resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			frame = Scene.frameCount;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The scene and its frame loop: what the host drives
	public static class Scene
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyLater = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		public static int frameCount;

		public static IEnumerable<GameObject> Active() { return objects.ToList().Where(o => !o._destroyed && o.activeInHierarchy); }

		// An asset: kept out of the scene, not found, updated nor collided; Instantiate copies it into the scene
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			go._prefab = true;
			foreach (Transform t in go.transform) Prefab(t.gameObject);
			return go;
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!_methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
				_methods[key] = m;
			}
			return m;
		}

		// calls the message on the component, as Unity does: an exception is logged and the frame goes on
		internal static void Send(Component c, string name, object arg = null)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null || c._destroyed) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		static IEnumerable<Component> Behaviours()
		{
			return Active().SelectMany(o => o.components.ToList()).Where(c => !c._destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled));
		}

		// destroys every object of the scene
		public static void Close()
		{
			foreach (GameObject o in objects.ToList()) if (o.transform.parent == null) DestroyNow(o);
			objects.Clear();
		}

		public static void Load(string level)
		{
			Close();
			coroutines.Clear();
			Physics.Clear();
			Application.loadedLevelName = level;
			Action build;
			if (builders.TryGetValue(level, out build)) build();
			else Debug.LogError("Level '" + level + "' couldn't be loaded");
		}

		// One frame: Start, triggers, Update, coroutines, LateUpdate, OnGUI, then destroys and quit or level load
		public static void Frame()
		{
			Input.NextFrame();
			List<Component> toStart;
			while ((toStart = Behaviours().Where(c => !c._started && !DestroyPending(c.transform)).ToList()).Count > 0)
				foreach (Component c in toStart) { c._started = true; Send(c, "Start"); }
			Physics.Step();
			foreach (Component c in Behaviours().ToList()) Send(c, "Update");
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.owner._destroyed || co.owner.gameObject._destroyed) coroutines.Remove(co);
				else if (Scene.frameCount > co.frame && Time.time + 1e-4f >= co.resumeAt && !co.Step()) coroutines.Remove(co);
			}
			foreach (Component c in Behaviours().ToList()) Send(c, "LateUpdate");
			GUI.BeginFrame();
			// OnGUI is sent once per frame here, while Unity may send it several times per frame,
			// once for each GUI event.
			foreach (Component c in Behaviours().ToList()) Send(c, "OnGUI");
			GUI.EndFrame();
			foreach (Object o in destroyLater.ToList()) DestroyNow(o);
			destroyLater.Clear();
			Time.time += Time.deltaTime;
			frameCount++;
			if (Application._quit) Quit();
			else if (Application._levelToLoad != null)
			{
				string level = Application._levelToLoad;
				Application._levelToLoad = null;
				Load(level);
			}
		}

		// Quits as Unity does after the frame: OnApplicationQuit, PlayerPrefs saved, the scene closed
		public static void Quit()
		{
			if (Application.isQuitting) return;
			foreach (GameObject o in Active()) o.SendMessage("OnApplicationQuit", null);
			PlayerPrefs.Save();
			Application.isQuitting = true;
			Close();
		}

		// an object destroyed at the end of this frame never starts
		static bool DestroyPending(Transform t)
		{
			return t != null && (destroyLater.Contains(t.gameObject) || DestroyPending(t.parent));
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToList()) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else
			{
				Component c = (Component)o;
				if (c.gameObject.transform != c) c.gameObject.components.Remove(c);
				// Unlike Unity, OnDestroy is sent even to components whose object was never
				// active.
				if (!c.gameObject._prefab) Send(c, "OnDestroy");
			}
			o._destroyed = true;
		}

		internal static GameObject Clone(GameObject src)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = CloneTree(src, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
			{
				Component from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				Component to = (Component)pair.Value;
				for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(from), mapped;
						// All fields are copied, private and unserialized ones included, unlike
						// Unity, which copies only serialized fields.
						f.SetValue(to, v != null && map.TryGetValue(v, out mapped) ? mapped : v);
					}
				to.OnCloned();
			}
			foreach (Component c in map.Values.OfType<Component>().ToList()) if (!(c is Transform)) Send(c, "Awake");
			return clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, _active = src._active };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c._destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy._gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform)
			{
				GameObject childClone = CloneTree(child.gameObject, map);
				Vector3 p = childClone.transform.localPosition, s = childClone.transform.localScale;
				Quaternion r = childClone.transform.localRotation;
				childClone.transform.parent = go.transform;
				childClone.transform.localPosition = p;
				childClone.transform.localRotation = r;
				childClone.transform.localScale = s;
			}
			return go;
		}
	}
}
