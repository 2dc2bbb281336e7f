// Plays the engine's part on the stand-in: builds the scene named by the argument (default "Burst"),
// reads the player's acts from standard input, one a line, runs the frames and prints what changed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	static Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
	static Dictionary<Component, string> texts = new Dictionary<Component, string>();

	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
		Scenes.Register();
		string scene = args.Length > 0 ? args[0] : "Burst";
		if (!Host.scenes.ContainsKey(scene))
		{
			Console.WriteLine("unknown scene " + scene + "; scenes: " + string.Join(", ", Host.scenes.Keys));
			return 1;
		}
		Host.Load(scene);
		Host.Frame();
		Report();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + string.Join(" ", w));
			try
			{
				Act(w);
			}
			catch (Exception e)
			{
				Console.WriteLine("failed: " + e.Message);
			}
			// A scene loaded by the act starts before the player's next act.
			if (Time.timeSinceLevelLoad == 0 && !Host.quit)
				Host.Frame();
			Report();
		}
		return 0;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Act(string[] w)
	{
		GameObject g;
		switch (w[0])
		{
			case "click":
				g = Named(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
				if (g && !Host.Click(g, w.Length > 3 ? Number(w[3]) : 0))
					Console.WriteLine(w[1] + " can't be clicked");
				break;
			case "tap":
				Host.Tap(Number(w[1]), Number(w[2]));
				break;
			case "key":
				KeyCode key;
				if (Enum.TryParse(w[1], out key))
					Host.Key(key);
				else
					Console.WriteLine("unknown key " + w[1]);
				break;
			case "send":
				g = Named(w[1], 1);
				if (g)
					Host.Frame(() => g.SendMessage(w[2]));
				break;
			case "spawn":
				if (!Scenes.prefabs.ContainsKey(w[1]))
					Console.WriteLine("no prefab " + w[1]);
				else
				{
					Object.Instantiate(Scenes.prefabs[w[1]]);
					Host.Frame();
				}
				break;
			case "hit":
				if (!Scenes.prefabs.ContainsKey("Bullet"))
					Console.WriteLine("no enemy bullet in this scene");
				else if (g = Named(w[1], 1))
				{
					Scenes.Hit(g);
					Host.Frame();
				}
				break;
			case "wait":
				Host.Run(Number(w[1]));
				break;
			case "show":
				g = Named(w[1], 1);
				if (g)
					Show(g);
				break;
			default:
				Console.WriteLine("unknown command " + w[0]);
				break;
		}
	}

	/// <summary>The Nth active object of that name.</summary>
	static GameObject Named(string name, int n)
	{
		GameObject g = Host.objects.Where(o => o.name == name && o.activeInHierarchy).Skip(n - 1).FirstOrDefault();
		if (!g)
			Console.WriteLine("no active object " + name + (n > 1 ? " " + n : ""));
		return g;
	}

	/// <summary>Prints the log, each object shown or hidden and each changed text on an active object.</summary>
	static void Report()
	{
		bool loaded = Host.log.Any(l => l.StartsWith("loaded "));
		foreach (string line in Host.log)
			Console.WriteLine(line);
		Host.log.Clear();
		var now = new Dictionary<Component, string>();
		var nowShown = new Dictionary<GameObject, bool>();
		foreach (GameObject g in Host.objects)
		{
			bool was;
			if (shown.TryGetValue(g, out was) ? was != g.activeSelf : !loaded && g.activeInHierarchy)
				Console.WriteLine((g.activeSelf ? "shown " : "hidden ") + g.name);
			nowShown[g] = g.activeSelf;
			if (g.activeInHierarchy)
				foreach (Component c in g.components.Where(c => c is TextMesh || c is UILabel))
					now[c] = c is TextMesh ? ((TextMesh)c).text : ((UILabel)c).text;
		}
		foreach (var t in now)
		{
			string old;
			if (!texts.TryGetValue(t.Key, out old) || old != t.Value)
				Console.WriteLine(t.Key.name + ": " + (t.Value ?? "").Replace("\n", "\\n"));
		}
		shown = nowShown;
		texts = now;
	}

	static void Show(GameObject g)
	{
		Console.WriteLine(g.name + " at " + g.transform.position);
		foreach (Component c in g.components)
		{
			Console.WriteLine("  " + c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? " (off)" : ""));
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.Name != "gameObject"))
			{
				object v = f.GetValue(c);
				if (v is IEnumerable && !(v is string))
				{
					int i = 0;
					foreach (object item in (IEnumerable)v)
						Console.WriteLine("    " + f.Name + "[" + i++ + "] = " + Format(item));
				}
				else
					Console.WriteLine("    " + f.Name + " = " + Format(v));
			}
		}
	}

	static string Format(object v)
	{
		if (v is Object)
			return (Object)v ? ((Object)v).name : "null";
		if (v == null)
			return "null";
		if (v is IEnumerable && !(v is string))
			return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Format)) + "]";
		if (v.GetType().IsClass && !(v is string))
			return "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + "=" + Format(f.GetValue(v)))) + "}";
		return v.ToString();
	}
}
