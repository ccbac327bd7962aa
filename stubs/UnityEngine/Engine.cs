// Stand-in for the Unity engine's player loop, written for this project: the host drives it frame by frame.
// It keeps the objects, calls Awake, Start and Update, runs coroutines and Invoke, handles pointer input
// for the UI and for OnMouse messages, destroys objects at the end of a frame and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> Output = Console.WriteLine;
		public static float FixedStep = 0.02f;
		public static int FrameCount;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Transform> roots = new List<Transform>();
		static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		class InvokeEntry { public MonoBehaviour mb; public string method; public float at; }
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static string pendingScene, activeScene = "";
		static int suppressAwake;
		static GameObject pressHit, enterHit, clickTarget, mouseTarget;

		public static void Reset()
		{
			foreach (var g in objects.ToList()) DestroyNow(g);
			objects.Clear(); roots.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			pendingScene = null; activeScene = ""; FrameCount = 0; Time.time = 0; Errors.Clear(); Application.quitRequested = false;
			pressHit = enterHit = clickTarget = mouseTarget = null;
			Input.Clear();
		}

		public static void RegisterScene(string name, Action builder) => builders[name] = builder;

		// An object outside the scene: never found, updated or hit; Instantiate copies it into the scene.
		public static GameObject Prefab(string name)
		{
			var g = new GameObject(name);
			g.isPrefab = true;
			return g;
		}

		public static void LoadScene(string name)
		{
			if (!builders.TryGetValue(name, out var build)) throw new ArgumentException("no scene " + name);
			foreach (var g in objects.ToList()) DestroyNow(g);
			pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			pressHit = enterHit = clickTarget = mouseTarget = null;
			activeScene = name;
			Output("[scene] " + name);
			suppressAwake++;
			try { build(); } finally { suppressAwake--; }
			foreach (var mb in Behaviours().ToList()) AwakeIfActive(mb);
		}

		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Round(seconds / FixedStep));
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>
		/// Each frame lasts exactly FixedStep, and this loop calls no FixedUpdate or LateUpdate,
		/// unlike Unity, which varies deltaTime from frame to frame and calls both.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = FixedStep;
			Input.BeginFrame();
			foreach (var mb in Behaviours().Where(b => !b.started && b.isActiveAndEnabled).ToList())
			{
				if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e);
			}
			ProcessPointer();
			foreach (var mb in Behaviours().Where(b => b.started && b.isActiveAndEnabled).ToList())
				if (!mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
			foreach (var c in coroutines.ToList()) if (!c.done) Resume(c);
			coroutines.RemoveAll(c => c.done);
			foreach (var inv in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
			{
				invokes.Remove(inv);
				if (!inv.mb.destroyed) Call(inv.mb, inv.method);
			}
			foreach (var d in pendingDestroy.Where(d => d.at <= Time.time + 1e-4f).ToList())
			{
				pendingDestroy.Remove(d);
				DestroyNow(d.obj);
			}
			Time.time += FixedStep;
			FrameCount++;
			if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
		}

		public static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && g.InScene);
		static IEnumerable<MonoBehaviour> Behaviours() => SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed);

		// Objects in drawing order: roots as created, each followed by its children.
		internal static IEnumerable<GameObject> DrawOrder()
		{
			IEnumerable<GameObject> Walk(Transform t) => new[] { t.gameObject }.Concat(t.children.ToList().SelectMany(Walk));
			return roots.ToList().Where(t => t.gameObject.InScene).SelectMany(Walk);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(type, name)] = m;
		}
		internal static object Call(Object target, string name)
		{
			var m = Method(target.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(target, null); }
			catch (TargetInvocationException e) { LogError(target.GetType().Name + "." + name, e.InnerException); return null; }
		}

		// As in the engine, a script's exception is logged and the frame goes on.
		public static readonly List<string> Errors = new List<string>();
		internal static void LogError(string where, Exception e)
		{
			string line = "[error] " + where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault(l => l.Contains(".cs:"))?.Trim();
			Errors.Add(line);
			Output(line);
		}

		internal static void Register(GameObject g) { objects.Add(g); roots.Add(g.transform); }

		static void AwakeIfActive(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed || !mb.gameObject.InScene || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void ComponentAdded(Component c)
		{
			if (suppressAwake == 0 && c is MonoBehaviour mb) AwakeIfActive(mb);
		}

		internal static void ActiveChanged(GameObject g)
		{
			if (suppressAwake > 0 || !g.InScene) return;
			foreach (var mb in g.GetComponentsInChildren<MonoBehaviour>(true).ToList())
			{
				if (mb.gameObject.activeInHierarchy) AwakeIfActive(mb);
				else StopCoroutine(mb, null, null);
			}
		}

		internal static void Reparent(Transform t, Transform p)
		{
			if (t.parentTransform != null) t.parentTransform.children.Remove(t); else roots.Remove(t);
			t.parentTransform = p;
			if (p != null) p.children.Add(t); else roots.Add(t);
			ActiveChanged(t.gameObject);
		}
		internal static void MoveSibling(Transform t, int i)
		{
			var list = t.parentTransform != null ? t.parentTransform.children : roots;
			list.Remove(t);
			list.Insert(Math.Max(0, Math.Min(i, list.Count)), t);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null)) pendingDestroy.Add((obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform); else roots.Remove(g.transform);
				foreach (var c in g.components) Forget(c);
				g.destroyed = true;
				objects.Remove(g);
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.gameObject.components.Remove(c);
				Forget(c);
			}
		}
		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb) { StopCoroutine(mb, null, null); invokes.RemoveAll(x => x.mb == mb); }
		}

		// Coroutines: run at once to the first yield, then resumed after Update each frame as their yields allow.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = owner };
			if (owner.destroyed || !owner.gameObject.activeInHierarchy) { c.done = true; return c; }
			coroutines.Add(c);
			Step(c);
			return c;
		}
		class Wait { public int frame; public float until; public object what; }
		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { c.done = true; LogError("coroutine of " + c.owner.GetType().Name, e); return; }
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			if (y is IEnumerator nested) y = StartCoroutine(c.owner, nested);
			// Only WaitForSeconds and a yielded coroutine or IEnumerator are waited on; any other
			// yield, such as WaitUntil or WaitForEndOfFrame, just waits one frame, unlike Unity,
			// which honours each of them.
			c.waitingOn = new Wait { frame = FrameCount, until = y is WaitForSeconds ws ? Time.time + ws.seconds : 0, what = y };
		}
		static void Resume(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			var w = (Wait)c.waitingOn;
			if (w.frame >= FrameCount) return;
			if (w.what is WaitForSeconds && Time.time + 1e-4f < w.until) return;
			if (w.what is Coroutine inner && !inner.done) return;
			Step(c);
		}
		internal static void StopCoroutine(MonoBehaviour owner, Coroutine c, IEnumerator routine)
		{
			foreach (var x in coroutines.Where(x => x.owner == owner && (c == null && routine == null || x == c || x.routine == routine))) x.done = true;
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time) => invokes.Add(new InvokeEntry { mb = mb, method = method, at = Time.time + time });
		internal static void CancelInvoke(MonoBehaviour mb, string method) => invokes.RemoveAll(i => i.mb == mb && (method == null || i.method == method));

		// Instantiate: copies the hierarchy with its components; references inside it point at the copies.
		internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
		{
			var source = original is Component oc ? oc.gameObject : original as GameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			suppressAwake++;
			try
			{
				copy = CopyTree(source, map);
				foreach (var pair in map.ToList()) if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
				copy.transform.SetParent(parent, false);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { suppressAwake--; }
			foreach (var mb in copy.GetComponentsInChildren<MonoBehaviour>(true).ToList()) AwakeIfActive(mb);
			return (T)map[original];
		}
		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = g;
			var st = (RectTransform)src.transform; var dt = (RectTransform)g.transform;
			dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale; dt.sizeDelta = st.sizeDelta;
			map[st] = dt;
			foreach (var c in src.components) if (!(c is Transform)) map[c] = g.AddComponent(c.GetType());
			foreach (var child in src.transform.children) CopyTree(child.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}
		/// <summary>
		/// Fields typed with one of the project's own classes or structs are not copied, so the
		/// clone keeps the values its new component got from AddComponent, unlike Unity's
		/// Instantiate, which copies serializable ones.
		/// </summary>
		static bool Serializable(Type t) => t.IsPrimitive || t == typeof(string) || t.IsEnum || t.IsValueType && t.Namespace == "UnityEngine"
			|| typeof(Object).IsAssignableFrom(t) || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(t)
			|| t.IsArray && Serializable(t.GetElementType()) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
		static readonly HashSet<Type> bases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(MonoBehaviour), typeof(Transform) };
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != null && !bases.Contains(t); t = t.BaseType)
			{
				string asm = t.Assembly.GetName().Name;
				bool engine = asm == "UnityEngine" || asm == "Spine";
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((engine || f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType))
						f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case UnityEngine.Events.UnityEventBase e: return e.CloneWith(o => (Object)Remap(o, map));
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
					return arr;
				case IList l when v.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) list.Add(Remap(x, map));
					return list;
				default: return v;
			}
		}

		// Pointer input: UI raycasts for pointer handlers and buttons, and OnMouse messages for the object pressed.
		internal static List<GameObject> RaycastAt(Vector2 p) => DrawOrder().Reverse()
			.Where(g => g.activeInHierarchy && g.components.OfType<Graphic>().Any(x => x.enabled && x.raycastTarget) && ((RectTransform)g.transform).Contains(p)).ToList();
		static GameObject Up<T>(GameObject g) where T : class
		{
			for (var t = g?.transform; t != null; t = t.parentTransform) if (t.gameObject.components.Any(c => c is T && !(c is Behaviour b && !b.enabled))) return t.gameObject;
			return null;
		}
		static void Send<T>(GameObject g, Action<T> a) where T : class
		{
			if (g == null || !g.activeInHierarchy) return;
			foreach (var h in g.components.OfType<T>().ToList()) if (!(h is Behaviour b) || b.enabled) a(h);
		}
		static void SendMouse(GameObject g, string message)
		{
			if (g == null || !g.activeInHierarchy) return;
			foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) if (mb.enabled && !mb.destroyed) Call(mb, message);
		}
		static void ProcessPointer()
		{
			Vector2 p = Input.mousePosition;
			var data = new PointerEventData(EventSystem.current) { position = p };
			var top = RaycastAt(p).FirstOrDefault();
			if (enterHit != null && (enterHit.destroyed || top == null || !top.transform.IsUnder(enterHit.transform)))
			{
				for (var t = enterHit.destroyed ? null : enterHit.transform; t != null; t = t.parentTransform)
					if (top == null || !top.transform.IsUnder(t)) Send<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(data));
				enterHit = null;
			}
			// Pointer-enter handlers are never called here, only exit ones, unlike Unity's event
			// system, which sends OnPointerEnter when the pointer comes over an object.
			if (enterHit == null) enterHit = top;
			if (Input.GetMouseButtonDown(0))
			{
				pressHit = top;
				clickTarget = Up<Button>(top);
				Send<IPointerDownHandler>(Up<IPointerDownHandler>(top), h => h.OnPointerDown(data));
				// The OnMouse target is the topmost object whose rect holds the pointer and that
				// has OnMouseDown or OnMouseDrag, with no collider needed, unlike Unity, which
				// hits colliders through the camera. OnMouseEnter, OnMouseOver, OnMouseExit and
				// OnMouseUpAsButton are never sent here.
				mouseTarget = DrawOrder().Reverse().FirstOrDefault(g => g.activeInHierarchy && ((RectTransform)g.transform).Contains(p)
					&& g.components.OfType<MonoBehaviour>().Any(m => Method(m.GetType(), "OnMouseDrag") != null || Method(m.GetType(), "OnMouseDown") != null));
				SendMouse(mouseTarget, "OnMouseDown");
			}
			if (Input.GetMouseButton(0) && mouseTarget != null && !Input.GetMouseButtonDown(0)) SendMouse(mouseTarget, "OnMouseDrag");
			if (Input.GetMouseButtonUp(0))
			{
				Send<IPointerUpHandler>(Up<IPointerUpHandler>(pressHit), h => h.OnPointerUp(data));
				// On release only a Button's onClick runs; IPointerClickHandler components get no
				// OnPointerClick, unlike Unity.
				var release = Up<Button>(top);
				if (release != null && release == clickTarget)
				{
					var b = release.GetComponent<Button>();
					if (b.interactable && b.enabled)
						try { b.onClick.Invoke(); } catch (Exception e) { LogError("click on " + release.name, e is TargetInvocationException t ? t.InnerException : e); }
				}
				SendMouse(mouseTarget, "OnMouseUp");
				pressHit = clickTarget = mouseTarget = null;
			}
		}
		static bool IsUnder(this Transform t, Transform ancestor)
		{
			for (; t != null; t = t.parentTransform) if (t == ancestor) return true;
			return false;
		}
	}
}
