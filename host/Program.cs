// The host: does the engine's part for the game's scripts. It builds a scene in code, runs frames at a
// fixed step, feeds the actions given on the command line and prints what happens.
// dotnet run --project host -- [--seed N] [--prefs FILE] SCENE [ACTION ...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Entry point for the command line: options come first, then the scene name, then the actions,
	/// which are run in the order given.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			// Options are read in pairs for as long as the argument starts with "--", so i stops
			// at the scene name. For example, "--seed 7 Game click:Tile 01" gives seed 7, i = 2
			// and scene "Game".
			int? seed = null; string prefs = null; int i = 0;
			for (; i < args.Length && args[i].StartsWith("--"); i += 2)
			{
				// An option with no value after it ends the run with the usage text.
				if (i + 1 >= args.Length) return Usage();
				if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
				else if (args[i] == "--prefs") prefs = args[i + 1];
				else return Usage();
			}
			// Only options and no scene name is also a usage error.
			if (i >= args.Length) return Usage();
			// Prefs are cleared before loading, so a run starts from the file's lines alone, or
			// from nothing when no file is given or the file doesn't exist.
			PlayerPrefs.DeleteAll();
			if (prefs != null && File.Exists(prefs)) PlayerPrefs.Load(File.ReadAllLines(prefs));
			try
			{
				// Without --seed the tick count is the seed, so random draws differ from run to
				// run.
				var game = new Game(seed ?? Environment.TickCount);
				game.Start(args[i]);
				foreach (var action in args.Skip(i + 1))
				{
					// Once the game asks to quit, the remaining actions are dropped.
					if (Application.quitRequested) break;
					game.Act(action);
				}
			}
			finally
			{
				// This runs in finally, so the prefs file is written even when an action throws;
				// the exception still propagates after the write.
				if (prefs != null) File.WriteAllLines(prefs, PlayerPrefs.Lines());
			}
			return 0;
		}

		static int Usage()
		{
			// Returns exit code 2, which is different from the 0 of a normal run.
			Console.Error.WriteLine("usage: host [--seed N] [--prefs FILE] SCENE [click:T | hold:T:S | drag:T1:T2 | key:K | wait:S | show:NAME | prefs ...]");
			return 2;
		}
	}

	// One run of the game: tests drive it the same way the command line does.
	public class Game
	{
		/// <summary>
		/// Collects every output line, whether or not it is echoed, so tests can read what the game
		/// printed.
		/// </summary>
		public readonly List<string> Lines = new List<string>();
		/// <summary>
		/// Seconds run after a click, hold, drag or key so that the game reacts before the next
		/// action. The value is static and shared by every Game.
		/// </summary>
		public static float ActionSeconds = 0.5f;

		public Game(int seed, bool echo = true)
		{
			// Resets the engine first, so a new Game discards the scene and state of any earlier
			// one.
			Engine.Reset();
			Engine.Output = line => { Lines.Add(line); if (echo) Console.WriteLine(line); };
			// The seed is set before the scenes are registered and loaded, so the same seed
			// repeats the same random draws.
			UnityEngine.Random.InitState(seed);
			Scenes.RegisterAll();
		}

		public void Start(string scene)
		{
			Engine.LoadScene(scene);
			// One second runs after the load so that startup and opening animations finish before
			// the first action.
			Engine.Run(1f);
		}

		public void Act(string action)
		{
			// A part that is missing after the split throws an index error. "show" joins the rest
			// back together, so a name that holds ':' survives.
			var parts = action.Split(':');
			switch (parts[0])
			{
				case "click": Hold(parts[1], 0); break;
				case "hold": Hold(parts[1], Num(parts[2])); break;
				case "drag": Drag(Point(parts[1]), parts[2]); break;
				case "key": Input.PressKey(Input.Key(parts[1])); Engine.Run(ActionSeconds); break;
				case "wait": Engine.Run(Num(parts[1])); break;
				case "show": Show(string.Join(":", parts.Skip(1))); break;
				case "prefs": foreach (var l in PlayerPrefs.Lines()) Engine.Output("[prefs] " + l); break;
				default: throw new ArgumentException("unknown action " + action);
			}
		}

		static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		/// <summary>
		/// Prefers an active object but falls back to an inactive one of the same name, so show can
		/// report hidden objects; returns null if neither exists.
		/// </summary>
		public static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy)
			?? Engine.SceneObjects().FirstOrDefault(g => g.name == name);

		// A point "x,y", or the position of the active object of that name.
		public static Vector3 Point(string target)
		{
			var xy = target.Split(',');
			// The target is taken as coordinates only when it has exactly two comma parts and the
			// first part parses. "1.5,2" gives (1.5, 2, 0); a non-numeric second part then throws
			// in Num.
			if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
				return new Vector3(x, Num(xy[1]), 0);
			// Unlike Find, only active objects count here.
			var g = Engine.SceneObjects().FirstOrDefault(o => o.name == target && o.activeInHierarchy) ?? throw new ArgumentException("no active object " + target);
			return g.transform.position;
		}

		void Hold(string target, float seconds)
		{
			var p = Point(target);
			// One frame with the pointer up at the spot comes before the press, so the press reads
			// as a fresh down there. A click releases after a single pressed frame.
			Input.SetPointer(p, false); Engine.Frame();
			Input.SetPointer(p, true); Engine.Frame();
			if (seconds > 0) Engine.Run(seconds);
			Input.SetPointer(p, false);
			Engine.Run(ActionSeconds);
		}

		void Drag(Vector3 from, string to)
		{
			Input.SetPointer(from, false); Engine.Frame();
			Input.SetPointer(from, true); Engine.Frame();
			var end = Point(to);
			const int steps = 10;
			// The pointer moves in ten steps of one frame each. From (0,0) to (10,0) it passes 1,
			// 2, … 10, then holds one more frame at the end before the release.
			for (int k = 1; k <= steps; k++) { Input.SetPointer(Vector3.Lerp(from, end, k / (float)steps), true); Engine.Frame(); }
			Engine.Frame();
			Input.SetPointer(end, false);
			Engine.Run(ActionSeconds);
		}

		public void Show(string name)
		{
			int slash = name.IndexOf('/');
			// "Parent/Child" finds the parent with Find, then the path below it with
			// Transform.Find; a null at either step reports not found.
			var g = slash < 0 ? Find(name) : Find(name.Substring(0, slash))?.transform.Find(name.Substring(slash + 1))?.gameObject;
			if (g == null) { Engine.Output("[show] " + name + " not found"); return; }
			var sb = new StringBuilder();
			sb.Append("[show] ").Append(name).Append(" active=").Append(g.activeInHierarchy).Append(" pos=").Append(g.transform.position);
			foreach (var c in g.GetComponents<Component>())
			{
				sb.Append("\n  ").Append(c.GetType().Name);
				switch (c)
				{
					case Text t: sb.Append(" text=\"").Append(t.text).Append("\" color=").Append(t.color); break;
					case Image im: sb.Append(" color=").Append(im.color).Append(" fill=").Append(im.fillAmount.ToString(CultureInfo.InvariantCulture)); break;
					case Button b: sb.Append(" interactable=").Append(b.interactable); break;
					case SpriteRenderer sr: sb.Append(" color=").Append(sr.color); break;
					case SkeletonAnimation sa:
						sb.Append(" clip=").Append(sa.CurrentClip ?? "none");
						foreach (var a in sa.Skeleton.Attachments) sb.Append(" [").Append(a.Key).Append('=').Append(a.Value ?? "none").Append(']');
						break;
				}
				// For components from the assembly named "Game", the public primitive, string and
				// enum fields are printed with invariant formatting.
				if (c.GetType().Assembly.GetName().Name == "Game")
					foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.FieldType.IsEnum)
							sb.Append(' ').Append(f.Name).Append('=').Append(Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture));
			}
			// Lists the direct children only.
			sb.Append("\n  children: ").Append(string.Join(", ", g.transform.Cast<Transform>().Select(t => t.gameObject.name)));
			Engine.Output(sb.ToString());
		}
	}
}
