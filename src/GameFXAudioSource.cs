/// <summary>
/// Puts the AudioSource of its object on the effects channel (the options' GameFxVolume and GameFxMuted).
/// </summary>
public class GameFXAudioSource : ChannelAudioSource<GameFXAudioSource>, IAudioChannelName
{
	public static string ChannelName { get { return "GameFx"; } }
}
