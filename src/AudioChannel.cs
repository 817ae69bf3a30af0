using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One sound channel of the options (music, effects, stadium): its volume and mute, applied at once
/// to every AudioSource of the channel. They start from the saved options: PlayerPrefs
/// "<name>Volume" (default 1) and "<name>Muted" (0 muted, 1 not, as the options screen writes it).
/// </summary>
public class AudioChannel
{
	readonly string name;
	readonly List<AudioSource> sources = new List<AudioSource>();
	float volume;
	bool mute;
	bool loaded;

	public AudioChannel(string name)
	{
		this.name = name;
	}

	public float Volume
	{
		get { Load(); return volume; }
		set { Load(); volume = value; Apply(); }
	}

	public bool MuteState
	{
		get { Load(); return mute; }
		set { Load(); mute = value; Apply(); }
	}

	public void Add(AudioSource source)
	{
		Load();
		sources.Add(source);
		Apply();
	}

	public void Remove(AudioSource source)
	{
		sources.Remove(source);
	}

	void Load()
	{
		if (loaded) return;
		loaded = true;
		volume = PlayerPrefs.GetFloat(name + "Volume", 1f);
		mute = PlayerPrefs.GetInt(name + "Muted", 1) == 0;
	}

	void Apply()
	{
		foreach (AudioSource source in sources)
		{
			source.volume = volume;
			source.mute = mute;
		}
	}
}
