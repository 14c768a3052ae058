// Stand-in for the Unity engine (UnityEngine.dll): the host's side. It keeps the scene, builds
// scenes with the builders the host registers, sends the behaviours their messages by reflection
// as Unity does, and runs the player loop one step at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class PendingInvoke
		{
			public string method;
			public float due;
			public float rate;
		}

		class PendingDestroy
		{
			public Object target;
			public float due;
		}

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static List<Behaviour> deferred;
		static GameObject mouseOver, mouseDown;

		public static string activeScene = "";
		public static int frameCount;

		/// <summary>Registers the code that builds a scene's objects when the scene loads.</summary>
		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Makes an asset (a prefab): an object outside the scene that gets no messages.</summary>
		public static GameObject Asset(string name) { return new GameObject(name, false); }

		/// <summary>Makes an asset as a child of another asset.</summary>
		public static GameObject Asset(string name, GameObject parent)
		{
			GameObject go = new GameObject(name, false);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		/// <summary>Forgets every object, scene, asset and time, as a fresh start of the player.</summary>
		public static void Reset()
		{
			scene.Clear();
			destroys.Clear();
			builders.Clear();
			pendingScene = null;
			deferred = null;
			activeScene = "";
			frameCount = 0;
			mouseOver = mouseDown = null;
			Time.time = 0f;
			Resources.assets.Clear();
			Input.Reset();
		}

		/// <summary>Loads a scene at once, as the player does for its first scene.</summary>
		public static void LoadFirstScene(string name)
		{
			pendingScene = name;
			ApplySceneLoad();
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>One frame of the player loop.</summary>
		public static void Step()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			ApplySceneLoad();

			foreach (Behaviour b in Behaviours())
				if (!b.started && b.awoken && IsLive(b) && b.isActiveAndEnabled)
				{
					b.started = true;
					Call(b, "Start");
				}

			// Invokes and coroutines run here before Update, while Unity resumes yield-null and
			// WaitForSeconds coroutines after Update and before LateUpdate.
			foreach (Behaviour b in Behaviours())
				if (b is MonoBehaviour mb && IsLive(mb))
				{
					RunInvokes(mb);
					RunCoroutines(mb);
				}

			DispatchMouse();
			// No FixedUpdate is sent by this loop, though Unity sends it on its fixed timestep.
			Every("Update");
			Every("LateUpdate");
			// OnGUI is called once a step here, while Unity calls it once for each GUI event, so
			// usually more than once a frame.
			Every("OnGUI");
			RunDestroys();
			Input.EndFrame();
		}

		/// <summary>Runs steps until the game time has moved on by the given seconds.</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds - Time.deltaTime / 2f;
			while (Time.time < end) Step();
		}

		/// <summary>Sends OnApplicationPause to every behaviour, as the player does when the app goes to the background or back.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (Behaviour b in Behaviours())
				if (IsLive(b) && b.isActiveAndEnabled) Call(b, "OnApplicationPause", paused);
		}

		/// <summary>A click on an object as the player makes it: the mouse goes to the object's place on the main camera's screen, down, one step, up, one step.</summary>
		public static void Click(GameObject go)
		{
			Camera cam = Camera.main;
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			Input.mousePosition = new Vector3(p.x, p.y, 0f);
			Input.SetMouseButton(0, true);
			Step();
			Input.SetMouseButton(0, false);
			Step();
		}

		static void Every(string message)
		{
			foreach (Behaviour b in Behaviours())
				if (b.started && IsLive(b) && b.isActiveAndEnabled) Call(b, message);
		}

		static bool IsLive(Component c) { return !c.destroyed && c.gameObject.inScene && !c.gameObject.destroyed; }

		internal static List<GameObject> SceneObjects() { return new List<GameObject>(scene); }

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b) list.Add(b);
			return list;
		}

		internal static void Join(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
		}

		// Awake and OnEnable, at once, or at the end of the scene build that is running.
		internal static void Awaken(Behaviour b)
		{
			if (deferred != null) { deferred.Add(b); return; }
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && IsLive(b) && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
			{
				if (nowActive)
				{
					if (b.gameObject.activeInHierarchy) Awaken(b);
				}
				else if (b.awoken)
				{
					if (b.enabled) Call(b, "OnDisable");
					if (b is MonoBehaviour mb) mb.StopAllCoroutines();
				}
			}
		}

		static void ApplySceneLoad()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			activeScene = name;
			Debug.Log("[host] scene " + name);
			Action builder;
			// With no builder registered under the name, the old scene is still torn down and
			// activeScene still takes the name, which leaves an empty scene; Unity instead logs an
			// error for a scene that is not in the build and loads nothing.
			if (!builders.TryGetValue(name, out builder)) return;
			deferred = new List<Behaviour>();
			builder();
			List<Behaviour> built = deferred;
			deferred = null;
			foreach (Behaviour b in built)
				if (IsLive(b) && b.gameObject.activeInHierarchy) Awaken(b);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			destroys.Add(new PendingDestroy { target = obj, due = Time.time + t });
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy d in destroys.ToArray())
				if (d.due <= Time.time + 1e-4f)
				{
					destroys.Remove(d);
					DestroyNow(d.target);
				}
		}

		/// <summary>
		/// A Transform passed here destroys its whole GameObject, where Unity refuses to destroy a
		/// Transform and logs an error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && go.inScene && b.awoken)
					{
						if (active && b.enabled) Call(b, "OnDisable");
						Call(b, "OnDestroy");
					}
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				scene.Remove(go);
			}
			else if (obj is Transform)
				DestroyNow(((Transform)obj).gameObject);
			else if (obj is Component c)
			{
				if (c is Behaviour b && c.gameObject.inScene && b.awoken)
				{
					if (b.isActiveAndEnabled) Call(b, "OnDisable");
					Call(b, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is Component comp)
			{
				GameObject copy = (GameObject)Instantiate(comp.gameObject, position, rotation);
				return copy.GetComponent(original.GetType());
			}
			if (!(original is GameObject))
			{
				Object o = original.ShallowCopy();
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy((GameObject)original, map);
			root.name = original.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform)) Remap(c, map);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			List<GameObject> all = new List<GameObject>();
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) all.Add(t.gameObject);
			foreach (GameObject go in all) Join(go);
			if (root.activeInHierarchy)
				foreach (Behaviour b in root.GetComponentsInChildren<Behaviour>()) Awaken(b);
			return root;
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeFlag = source.activeFlag;
			map[source] = go;
			if (source.transform is RectTransform) go.AddComponent<RectTransform>();
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)c.ShallowCopy();
				copy.gameObject = go;
				copy.ResetCopy();
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = Copy(child.gameObject, map);
				childCopy.transform.SetParent(go.transform, false);
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
				childCopy.transform.localScale = child.localScale;
			}
			return go;
		}

		// References inside the copied hierarchy point at the copies, as in Unity.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!typeof(Object).IsAssignableFrom(f.FieldType)) continue;
					Object value = f.GetValue(c) as Object;
					Object mapped;
					if (!ReferenceEquals(value, null) && map.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
				}
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			return null;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static void Call(Behaviour b, string message) { Call(b, message, null); }

		internal static void Call(Behaviour b, string message, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			object result;
			try
			{
				result = m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, a script's exception is logged and the player goes on.
				Debug.LogError(e.InnerException);
				return;
			}
			if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine, null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { routine = routine, methodName = name };
			owner.coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			if (c.done) return;
			if (!c.routine.MoveNext()) { c.done = true; return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds w) c.waitFor = Time.time + w.seconds;
			else c.waitFor = y;
		}

		static bool Ready(Coroutine c)
		{
			// Any yielded value other than a WaitForSeconds (kept as a float) or a Coroutine
			// resumes the routine on the next step here, a nested IEnumerator or a
			// WaitForEndOfFrame among them; Unity runs a nested IEnumerator as an inner coroutine
			// and holds the others until what they wait for.
			if (c.waitFor is float until) return Time.time + 1e-4f >= until;
			if (c.waitFor is Coroutine inner) return inner.done;
			return true;
		}

		static void RunCoroutines(MonoBehaviour mb)
		{
			if (!mb.gameObject.activeInHierarchy) return;
			foreach (Coroutine c in mb.coroutines.ToArray())
			{
				if (!c.done && Ready(c)) Advance(c);
				if (c.done) mb.coroutines.Remove(c);
			}
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			if (!mb.gameObject.activeInHierarchy) return;
			foreach (PendingInvoke i in mb.invokes.ToArray())
			{
				if (Time.time + 1e-4f < i.due || !mb.invokes.Contains(i)) continue;
				if (i.rate > 0f) i.due += i.rate;
				else mb.invokes.Remove(i);
				Call(mb, i.method);
			}
		}

		// Unity's mouse messages: OnMouseEnter/Exit as the pointer moves over colliders, OnMouseDown on
		// a press over one, OnMouseUp to that object on release.
		static void DispatchMouse()
		{
			// OnMouseOver and OnMouseDrag are never sent here, though Unity sends them each frame
			// while the pointer is over a collider or held on one.
			Camera cam = Camera.main;
			GameObject over = null;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) over = hit.collider.gameObject;
			if (over != mouseOver)
			{
				if (mouseOver != null) mouseOver.SendMessage("OnMouseExit");
				if (over != null) over.SendMessage("OnMouseEnter");
				mouseOver = over;
			}
			if (Input.GetMouseButtonDown(0) && over != null)
			{
				mouseDown = over;
				over.SendMessage("OnMouseDown");
			}
			if (Input.GetMouseButtonUp(0) && mouseDown != null)
			{
				GameObject down = mouseDown;
				mouseDown = null;
				down.SendMessage("OnMouseUp");
				if (down == over) down.SendMessage("OnMouseUpAsButton");
			}
		}
	}
}
