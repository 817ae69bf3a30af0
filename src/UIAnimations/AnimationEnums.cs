namespace UIAnimations
{
	/// <summary>
	/// The states a group animation can be put in, one per UIGroupAnimation call.
	/// </summary>
	public enum ANIMATION_STATES
	{
		PLAY,
		PAUSE,
		STOP,
		SKIP,
		RESET
	}

	public enum ANIMATION_DIRECTION
	{
		FORWARD,
		BACKWARD
	}
}
