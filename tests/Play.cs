/*
 * Base class for the scene tests. Its constructor runs before each test and resets the static
 * state held by Host, the sound settings and PlayerPrefs, and its helpers find objects by name and
 * click or read them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes on a fresh PlayerPrefs file.</summary>
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		SoundSingleTon.isSoundOn = true;
		AudioListener.volume = 1;
		Host.quit = false;
		Host.log.Clear();
		Scenes.Register();
	}

	/// <summary>Loads the scene and runs its first frame.</summary>
	protected static void Load(string scene)
	{
		Host.Load(scene);
		Host.Frame();
	}

	protected static GameObject Get(string name, int n = 1)
	{
		// n counts from 1 among all objects of that name, active or not, and fewer than n throws.
		return Host.objects.Where(g => g.name == name).ElementAt(n - 1);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Get(name).GetComponent<T>();
	}

	protected static bool Click(string name, int n = 1, float seconds = 0)
	{
		return Host.Click(Get(name, n), seconds);
	}

	protected static string Text(string name, int n = 1)
	{
		TextMesh t = Get(name, n).GetComponent<TextMesh>();
		return t ? t.text : Get(name, n).GetComponent<UILabel>().text;
	}

	protected static GameObject Spawn(string prefab)
	{
		var g = (GameObject)Object.Instantiate(Scenes.prefabs[prefab]);
		Host.Frame();
		return g;
	}
}
