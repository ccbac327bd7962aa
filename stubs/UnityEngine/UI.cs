// Stand-in for the Unity engine's UI (Graphic, Text, Image, Button), events and event system, written for this project.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		// Listeners set in the scene, as the inspector would: copied with the object, pointing at the copies.
		internal readonly List<(Object target, string method, object arg)> persistent = new List<(Object, string, object)>();
		internal abstract UnityEventBase CloneWith(Func<Object, Object> remap);
		public void AddPersistentListener(Object target, string method, object arg = null) => persistent.Add((target, method, arg));
		protected void InvokePersistent()
		{
			foreach (var (target, method, arg) in persistent.ToList())
			{
				if (target == null) continue;
				var m = target.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
				m.Invoke(target, arg == null ? null : new[] { arg });
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) => listeners.Add(a);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke()
		{
			InvokePersistent();
			foreach (var a in listeners.ToList()) a();
		}
		internal override UnityEventBase CloneWith(Func<Object, Object> remap)
		{
			var e = (UnityEvent)Activator.CreateInstance(GetType());
			foreach (var (target, method, arg) in persistent) e.persistent.Add((remap(target), method, arg is Object o ? remap(o) : arg));
			return e;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public float canvasAlpha = 1f;
		/// <summary>
		/// The alpha is set at once and the duration and time-scale arguments are ignored, whereas
		/// Unity fades the canvas renderer's alpha over the duration.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasAlpha = alpha;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class PointerEventData
	{
		public Vector2 position;
		/// <summary>
		/// The event system argument is dropped, whereas Unity keeps it on the event data.
		/// </summary>
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class EventSystem
	{
		/// <summary>
		/// This is a fixed instance that always exists, whereas Unity's current can be set and is
		/// null until an event system is enabled.
		/// </summary>
		public static EventSystem current { get; } = new EventSystem();
		// The active graphics that take raycasts and hold the point, topmost first.
		public void RaycastAll(PointerEventData data, List<RaycastResult> results)
		{
			results.Clear();
			results.AddRange(Engine.RaycastAt(data.position).Select(g => new RaycastResult { gameObject = g }));
		}
	}
}
