using System;

namespace GameLogic
{
	/// <summary>
	/// A clock of the game timer: it counts the seconds while something listens to it (the training
	/// clock runs while the training HUD shows it) and starts again from zero after.
	/// </summary>
	public class GameTimedComponent
	{
		event Action<float> onUpdateSecond;

		public float CurrentTime { get; private set; }

		public void RegisterUpdateSecond(Action<float> onSecond) { onUpdateSecond += onSecond; }

		public void UnregisterUpdateSecond(Action<float> onSecond)
		{
			onUpdateSecond -= onSecond;
			if(onUpdateSecond == null) { CurrentTime = 0; }
		}

		internal void Tick()
		{
			if(onUpdateSecond == null) { return; }
			CurrentTime += 1;
			onUpdateSecond(CurrentTime);
		}
	}
}
