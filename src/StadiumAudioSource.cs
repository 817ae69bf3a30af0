using UnityEngine;

/// <summary>
/// Puts the AudioSource of its object on the stadium channel (the options' StadiumVolume and StadiumMuted).
/// </summary>
public class StadiumAudioSource : MonoBehaviour
{
	static readonly AudioChannel channel = new AudioChannel("Stadium");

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
