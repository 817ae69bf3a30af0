namespace StaticConf {

	/// <summary>
	/// Ids of the game components that GameplayComponents holds. Callers pass them as they are or
	/// cast to uint; both take these constants.
	/// </summary>
	public static class GameComponentsID {
		public const uint Scheduler = 0;
		public const uint ActionController = 1;
		public const uint FootballGameEvents = 2;
		public const uint SphereTouchDetector = 3;
		public const uint PlayerMenuManager = 4;
		public const uint ActionTimeout = 5;
		public const uint TrainingWatcher = 6;
		public const uint MinigameManager = 7;
		public const uint CameraManager = 8;
	}

	public static class CommandPrograms {
		/// <summary>
		/// The scheduler's own programs. APPLY_ACTION sets up the next action: a safe point to go
		/// on after an interruption.
		/// </summary>
		public enum Self {
			APPLY_ACTION
		}
	}

	public static class Ball {
		public enum BallType {
			RandomType
		}
	}

	public static class LifeEvents {
		public static class ExtractorId {
			/// <summary>
			/// The extractor of the events every match must look at.
			/// </summary>
			public const int Mandatory = 1;
		}
	}
}
