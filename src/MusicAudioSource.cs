/// <summary>
/// Puts the AudioSource of its object on the music channel (the options' MusicVolume and MusicMuted).
/// </summary>
public class MusicAudioSource : ChannelAudioSource<MusicAudioSource>, IAudioChannelName
{
	public static string ChannelName { get { return "Music"; } }
}
