using UnityEngine;

/// <summary>
/// Puts the AudioSource of its object on the music channel (the options' MusicVolume and MusicMuted).
/// </summary>
public class MusicAudioSource : MonoBehaviour
{
	static readonly AudioChannel channel = new AudioChannel("Music");

	public static float Volume
	{
		get { return channel.Volume; }
		set { channel.Volume = value; }
	}

	public static bool MuteState
	{
		get { return channel.MuteState; }
		set { channel.MuteState = value; }
	}

	AudioSource source;

	void Awake()
	{
		source = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();
		channel.Add(source);
	}

	void OnDestroy()
	{
		channel.Remove(source);
	}
}
