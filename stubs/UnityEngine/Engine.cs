// Stand-in for the engine's services that the scripts call: Time, Input, Screen, Application, Debug,
// PlayerPrefs, Physics, collisions, attributes and the calls that do nothing here (Shader, Resources).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum KeyCode { M, O, P, T }

	public static class Input
	{
		internal static bool mouse;
		internal static KeyCode? key;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return mouse && button == 0; }
		public static bool GetKeyDown(KeyCode key) { return Input.key == key; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool showCursor = true;
	}

	public static class Application
	{
		/// <summary>Loads the scene at the end of the frame; an unknown name changes nothing.</summary>
		public static void LoadLevel(string name)
		{
			if (Host.scenes.ContainsKey(name))
				Host.next = name;
			else
				Debug.LogError("no scene named " + name);
		}

		public static void Quit()
		{
			Host.quit = true;
			Host.log.Add("quit");
		}
	}

	public static class Debug
	{
		public static void LogWarning(object message) { Host.log.Add("warning: " + message); }
		public static void LogError(object message) { Host.log.Add("error: " + message); }
	}

	/// <summary>Kept in a plain text file, a key and a value a line; each change is written at once.</summary>
	public static class PlayerPrefs
	{
		/// <summary>The file's path, set by the host.</summary>
		public static string path = "playerprefs.txt";
		static Dictionary<string, string> data;
		static string loaded;

		static Dictionary<string, string> Data
		{
			get
			{
				if (loaded != path)
				{
					loaded = path;
					data = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('\t')))
							data[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
				}
				return data;
			}
		}

		static string Get(string key)
		{
			string value;
			Data.TryGetValue(key ?? "", out value);
			return value;
		}

		static void Set(string key, string value)
		{
			Data[key ?? ""] = value;
			Save();
		}

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(Get(key), out value);
			return value;
		}

		public static float GetFloat(string key)
		{
			float value;
			float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void Save() { File.WriteAllLines(path, Data.Select(p => p.Key + "\t" + p.Value)); }
	}

	public struct RaycastHit
	{
		public Vector3 normal;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled collider of an active object along the ray, within maxDistance; a box that the
		/// ray starts inside is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool hit = false;
			foreach (GameObject g in Host.objects)
			{
				Collider c = g.collider;
				if (!g.activeInHierarchy || !c || !c.enabled)
					continue;
				Vector3 half = g.transform.lossyScale * 0.5f, min = g.transform.position - half, max = g.transform.position + half;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = 0;
				for (int a = 0; a < 3; a++)
				{
					if (d[a] == 0)
					{
						if (origin[a] < min[a] || origin[a] > max[a])
							exit = -1;
						continue;
					}
					float t1 = (min[a] - origin[a]) / d[a], t2 = (max[a] - origin[a]) / d[a];
					if (System.Math.Min(t1, t2) > enter)
					{
						enter = System.Math.Min(t1, t2);
						axis = a;
					}
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				if (enter >= 0 && enter <= exit && enter <= best)
				{
					best = enter;
					hit = true;
					hitInfo.normal = new Vector3(axis == 0 ? -System.Math.Sign(d.x) : 0, axis == 1 ? -System.Math.Sign(d.y) : 0, axis == 2 ? -System.Math.Sign(d.z) : 0);
				}
			}
			return hit;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;

		public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
	}

	/// <summary>What the host delivers to OnCollisionEnter: the object hit and the contacts.</summary>
	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;

		public Collision(GameObject gameObject, params ContactPoint[] contacts)
		{
			this.gameObject = gameObject;
			this.contacts = contacts;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Shader
	{
		public static void WarmupAllShaders() { }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	public class HideInInspector : System.Attribute
	{
	}

	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
