// Helpers for the scene builders: objects placed as a scene would hold them, with blank placeholders for art.
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Build
	{
		// An object at a local position under its parent, with a rectangle of w by h world units.
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float w = 1, float h = 1)
		{
			var g = new GameObject(name);
			if (parent != null) g.transform.SetParent(parent.transform, false);
			g.transform.localPosition = new Vector3(x, y, 0);
			((RectTransform)g.transform).sizeDelta = new Vector2(w, h);
			return g;
		}

		// A prefab: outside the scene until Instantiate copies it in.
		public static GameObject Prefab(string name, float w = 1, float h = 1)
		{
			var g = Engine.Prefab(name);
			((RectTransform)g.transform).sizeDelta = new Vector2(w, h);
			return g;
		}

		public static T Add<T>(GameObject g, Action<T> set = null) where T : Component
		{
			var c = g.AddComponent<T>();
			set?.Invoke(c);
			return c;
		}

		// An inspector field set by its name.
		public static void Set(object o, string field, object v) => o.GetType().GetField(field).SetValue(o, v);

		public static GameObject Tagged(this GameObject g, string tag) { g.tag = tag; return g; }
		public static GameObject Off(this GameObject g) { g.SetActive(false); return g; }

		public static GameObject Img(string name, GameObject parent = null, float x = 0, float y = 0, float w = 1, float h = 1)
		{
			var g = Obj(name, parent, x, y, w, h);
			g.AddComponent<Image>();
			return g;
		}

		public static Text Txt(string name, GameObject parent = null, float x = 0, float y = 0, string text = "")
		{
			var t = Obj(name, parent, x, y).AddComponent<Text>();
			t.text = text;
			t.raycastTarget = false;
			return t;
		}

		// A button wired as the inspector would: its click calls target.method(arg).
		public static GameObject Btn(string name, GameObject parent, float x, float y, UnityEngine.Object target = null, string method = null, object arg = null, float w = 1, float h = 1)
		{
			var g = Img(name, parent, x, y, w, h);
			var b = g.AddComponent<Button>();
			if (target != null) b.onClick.AddPersistentListener(target, method, arg);
			return g;
		}

		public static GameObject Skel(string name, GameObject parent = null, float x = 0, float y = 0, string clip = "Idle1")
		{
			var g = Obj(name, parent, x, y);
			g.AddComponent<MeshRenderer>();
			var s = g.AddComponent<SkeletonAnimation>();
			if (clip != null) s.state.SetAnimation(0, clip, true);
			return g;
		}

		public static SpriteRenderer Sprite(string name, GameObject parent = null, float x = 0, float y = 0)
			=> Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
	}
}
