/// <summary>
/// Puts the AudioSource of its object on the stadium channel (the options' StadiumVolume and StadiumMuted).
/// </summary>
public class StadiumAudioSource : ChannelAudioSource<StadiumAudioSource>, IAudioChannelName
{
	public static string ChannelName { get { return "Stadium"; } }
}
