/// <summary>
/// How a replayable is driven: read back (Backward, Stopped, Forward), recorded or paused.
/// </summary>
public enum PlayType {
	Backward,
	Stopped,
	Forward,
	Recording,
	Paused
}
