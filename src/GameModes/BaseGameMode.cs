/*
 * Holds a game mode's identity and running flag, and guards the OnBegin and OnEnd hooks so each
 * runs only on a real state change.
 */
namespace GameModes {
	public abstract class BaseGameMode {
		#region Members
		private GameMode		mode;
		private GameModeGroup	group;
		private bool			running;
		#endregion

		#region Protected functions
		protected abstract bool OnBegin();
		protected abstract bool OnEnd();
		#endregion

		#region Public functions
		public BaseGameMode( GameMode gameMode, GameModeGroup gameModeGroup ) {
			mode = gameMode;
			group = gameModeGroup;
		}

		/* Properties */
		public GameMode Mode { get { return mode; } }
		public GameModeGroup Group { get { return group; } }

		public bool Begin() {
			if( !running ) {
				// A failing OnBegin leaves the mode stopped, so Begin can be retried.
				running = OnBegin();
			}
			return running;
		}

		public virtual bool End() {
			if( running ) {
				running = !OnEnd();
			}
			// True when stopped, including when never started.
			return !running;
		}
		#endregion
	}
}
