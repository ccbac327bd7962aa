// Stand-in for the Spine animation runtime, written for this project: named clips on tracks, no drawing.
// Every clip lasts ClipLength seconds (0.5 s). When a clip ends its Complete fires (each loop for a looping
// clip) and a clip queued with AddAnimation starts after its delay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class TrackEntry
	{
		public string Animation;
		public bool Loop;
		public float Delay, TrackTime;
		public float TimeScale = 1f;
		public event AnimationState.TrackEntryDelegate Complete;
		internal void OnComplete() => Complete?.Invoke(this);
	}

	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public static float ClipLength = 0.5f;
		readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
		readonly Dictionary<int, Queue<TrackEntry>> queued = new Dictionary<int, Queue<TrackEntry>>();

		/// <summary>
		/// Any name is taken here, unlike the Spine runtime, which throws when the skeleton data
		/// has no animation of that name.
		/// </summary>
		public TrackEntry SetAnimation(int track, string name, bool loop)
		{
			Queue(track).Clear();
			return current[track] = new TrackEntry { Animation = name, Loop = loop };
		}
		public TrackEntry AddAnimation(int track, string name, bool loop, float delay)
		{
			var e = new TrackEntry { Animation = name, Loop = loop, Delay = delay };
			if (!current.ContainsKey(track)) current[track] = e; else Queue(track).Enqueue(e);
			return e;
		}
		public TrackEntry GetCurrent(int track) => current.TryGetValue(track, out var e) ? e : null;
		Queue<TrackEntry> Queue(int track) => queued.TryGetValue(track, out var q) ? q : queued[track] = new Queue<TrackEntry>();

		public void Update(float delta)
		{
			foreach (int track in new List<int>(current.Keys))
			{
				var e = current[track];
				float before = e.TrackTime;
				e.TrackTime += delta * e.TimeScale;
				if (e.TrackTime < ClipLength) continue;
				if (e.Loop)
				{
					for (float end = (float)Math.Floor(before / ClipLength + 1) * ClipLength; end <= e.TrackTime && current[track] == e; end += ClipLength) e.OnComplete();
					if (current[track] == e && Queue(track).Count > 0 && e.TrackTime >= ClipLength + Queue(track).Peek().Delay) current[track] = Queue(track).Dequeue();
				}
				else if (before < ClipLength)
				{
					e.OnComplete();
					if (current[track] == e && Queue(track).Count > 0 && Queue(track).Peek().Delay <= 0) current[track] = Queue(track).Dequeue();
				}
				else if (Queue(track).Count > 0 && e.TrackTime >= ClipLength + Queue(track).Peek().Delay) current[track] = Queue(track).Dequeue();
			}
		}
	}

	public class Skeleton
	{
		public readonly Dictionary<string, string> Attachments = new Dictionary<string, string>();
		/// <summary>
		/// Any slot and attachment pair is stored here, whereas the Spine runtime throws when the
		/// slot is not found.
		/// </summary>
		public void SetAttachment(string slotName, string attachmentName) => Attachments[slotName] = attachmentName;
	}

	/// <summary>
	/// The arguments are ignored here; in Spine these attributes shape the inspector's name
	/// pickers.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class SpineAnimation : Attribute { public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SpineEvent : Attribute { public SpineEvent(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false, bool audioOnly = false) { } }
}

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		AnimationState animationState;
		Skeleton skeleton;
		public AnimationState state => animationState ?? (animationState = new AnimationState());
		public Skeleton Skeleton => skeleton ?? (skeleton = new Skeleton());
		public string CurrentClip => state.GetCurrent(0)?.Animation;
		/// <summary>
		/// Only advances track times here; the Spine component also poses the skeleton from the
		/// animation.
		/// </summary>
		void Update() => state.Update(Time.deltaTime);
	}
}
