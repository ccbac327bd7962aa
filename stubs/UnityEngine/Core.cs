// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, MonoBehaviour), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives the bare name here, while Unity's ToString also appends the type in parentheses.
		/// </summary>
		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0f) => Engine.ScheduleDestroy(obj, t);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, position, rotation);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled));
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab, active = true;
		public Transform transform;
		public GameObject gameObject => this;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			transform.owner = this;
			components.Add(transform);
			Engine.Register(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);
		internal bool InScene { get { var t = transform; while (t.parentTransform != null) t = t.parentTransform; return !t.gameObject.isPrefab && !destroyed; } }
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.ActiveChanged(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var child in transform.children.ToList())
				foreach (var g in child.gameObject.Tree(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				var parts = name.Trim('/').Split('/');
				var root = Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.transform.parentTransform == null && g.name == parts[0]);
				var t = root == null ? null : root.transform.Find(string.Join("/", parts.Skip(1)));
				return t != null && t.gameObject.activeInHierarchy && parts.Length > 1 ? t.gameObject : parts.Length == 1 ? root : null;
			}
			return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
		/// <summary>
		/// A tag that is not defined gives null, or an empty array from FindGameObjectsWithTag, in
		/// this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag { get => owner.tag; set => owner.tag = value; }
		public override string name { get => owner.name; set => owner.name = value; }
		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so changing it runs no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && owner.activeInHierarchy;
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion localRot = Quaternion.identity;
		// Set rotations are normalised, as the engine does.
		public Quaternion localRotation
		{
			get => localRot;
			set { float m = (float)Math.Sqrt(Quaternion.Dot(value, value)); localRot = m < 1e-6f ? Quaternion.identity : new Quaternion(value.x / m, value.y / m, value.z / m, value.w / m); }
		}
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		/// <summary>
		/// Walks a copy taken when the loop starts, so children reparented inside a foreach leave
		/// the loop unchanged, whereas Unity's enumerator reads the live child list.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			Engine.Reparent(this, p);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(ws.x / ps.x, ws.y / ps.y, ws.z / ps.z);
			}
		}
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public void SetAsLastSibling() => Engine.MoveSibling(this, int.MaxValue);

		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Conj(parentTransform.rotation) * value;
		}
		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + Rotate(parentTransform.rotation, Vector3.Scale(parentTransform.lossyScale, localPosition));
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 v = Rotate(Conj(parentTransform.rotation), value - parentTransform.position), s = parentTransform.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
			}
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Translate(Vector3 v) => position += Rotate(rotation, v);

		static Quaternion Conj(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		internal static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * Conj(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	// Every object carries a rectangle, so that UI raycasts and pointer hits have an area to test.
	public class RectTransform : Transform
	{
		/// <summary>
		/// Starts at 1 by 1 in this stub, where a new Unity RectTransform starts at 100 by 100.
		/// </summary>
		public Vector2 sizeDelta = new Vector2(1, 1);
		internal bool Contains(Vector2 p)
		{
			Vector3 c = position, s = lossyScale;
			return Math.Abs(p.x - c.x) <= Math.Abs(sizeDelta.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(sizeDelta.y * s.y) / 2;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal object waitingOn;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForFixedUpdate : YieldInstruction { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, null, routine);
		public void Invoke(string method, float time) => Engine.AddInvoke(this, method, time);
		public void CancelInvoke(string method) => Engine.CancelInvoke(this, method);
		public static void print(object message) => Debug.Log(message);
	}
}
