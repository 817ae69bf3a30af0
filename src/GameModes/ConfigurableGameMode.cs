namespace GameModes {
	/// <summary>
	/// Adds a configure step that must succeed before Begin. It hides the base Begin, so a Begin
	/// made through a BaseGameMode reference skips the configured check.
	/// </summary>
	public abstract class ConfigurableGameMode<TGameModeConfiguration> : BaseGameMode {
		#region Members
		private bool						configured;
		private TGameModeConfiguration		configuration;
		#endregion

		#region Public functions
		public ConfigurableGameMode( GameMode gameMode, GameModeGroup group ) :
			base( gameMode, group ) {
			configured = false;
			configuration = default( TGameModeConfiguration );
		}

		public bool Configured { get { return configured; } }
		public TGameModeConfiguration Configuration { get { return configuration; } }

		/// <summary>
		/// After configuring succeeds, later configurations are ignored until End. A failed
		/// OnConfigure still keeps the conf that was passed in.
		/// </summary>
		public bool Configure( TGameModeConfiguration conf ) {
			if( !configured ) {
				configuration = conf;
				configured = OnConfigure( configuration );
			}
			return configured;
		}

		public bool Begin( TGameModeConfiguration conf ) {
			if( Configure( conf ) ) {
				return Begin();
			}
			return false;
		}

		public bool Begin() {
			if( configured ) {
				return base.Begin();
			}
			return false;
		}

		/// <summary>
		/// This always clears the configuration flag, even if OnEnd fails.
		/// </summary>
		public override bool End() {
			configured = false;
			return base.End();
		}
		#endregion

		#region Protected functions
		protected virtual bool OnConfigure( TGameModeConfiguration conf ) {
			return true;
		}
		#endregion
	}
}
