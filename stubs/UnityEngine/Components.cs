// Stand-in for the engine's built-in components and assets that the scripts use: Renderer, Material,
// Collider, Camera, TextMesh, TextAsset and the audio ones. Nothing is drawn or heard; a sound played
// is written to Host.log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		bool own;
		public Material sharedMaterial;

		/// <summary>The first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!own)
					sharedMaterial = new Material(sharedMaterial);
				own = true;
				return sharedMaterial;
			}
		}

		internal override void Fresh() { own = false; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	/// <summary>A box of its transform's position and scale, for Physics.Raycast.</summary>
	public class Collider : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera of the active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject g = Host.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy);
				return g ? g.GetComponent<Camera>() : null;
			}
		}

		/// <summary>For an orthographic view 10 units tall, centred on the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width - 0.5f) * 10f * Screen.width / Screen.height,
				c.y + (position.y / Screen.height - 0.5f) * 10f, c.z + position.z);
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class TextAsset : Object
	{
		public string text;

		public TextAsset(string text) { this.text = text; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() { Host.log.Add("play " + clip.name); }
		public void Stop() { Host.log.Add("stop " + clip.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.log.Add("play " + clip.name); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}
