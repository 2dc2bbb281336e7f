/*
 * Holds the global sound flag and, after Start, the static click-sound holder.
 */
using UnityEngine;

public class SoundSingleTon : MonoBehaviour
{
	public static bool isSoundOn = true;
	
	public static SoundSingleTon instance;
	
	public AudioClip btnClickSound;
	
	void Start ()
	{
		instance = this;
	}
}
