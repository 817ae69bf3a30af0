/*
 * Keeps a table of game modes keyed by GameMode and lets only one run at a time. Subclasses fill
 * the table in OnInit through AddGameMode, and Init calls OnInit once. BeginMode records the mode
 * and group and stores Begin's result as the running flag; configurable modes are first configured
 * with the given value. ExitMode ends the recorded mode and stays running if End fails.
 */
using System.Collections.Generic;
using Multiplayer;

namespace GameModes {
	public class GameModeLauncher {
		#region Members
		private Dictionary<GameMode, BaseGameMode>  gameModes;
		private bool                                initialized;
		private bool                                running;
		private GameMode                            runningGameMode;
		private GameModeGroup                       runningGameModeGroup;
		#endregion 

		#region Public functions
		public GameModeLauncher() {
			initialized         = false;
			running             = false;
			gameModes           = new Dictionary<GameMode, BaseGameMode>();
		}
		#endregion

		#region Protected functions
		protected virtual void OnInit() {}
		#endregion

		#region Protected functions
		protected void AddGameMode( GameMode gameMode, BaseGameMode gameModeInstance ) {
			// Adding the same GameMode twice throws, since Dictionary.Add rejects duplicate keys.
			gameModes.Add( gameMode, gameModeInstance );
		}

		protected BaseGameMode GetGameMode( GameMode gameMode ) {
			// An unknown mode throws KeyNotFoundException rather than returning null.
			return gameModes[ gameMode ];
		}

		protected TGameMode GetGameMode<TGameMode>( GameMode gameMode ) where TGameMode : BaseGameMode {
			return gameModes[ gameMode ] as TGameMode;
		}
		#endregion
			
		#region Public functions
		public void Init() {
			if( !initialized ) {
				OnInit();
				initialized = true;
			}
		}

		/// <summary>
		/// Returns false while a mode runs, or when the mode is not a ConfigurableGameMode of
		/// exactly this configuration type.
		/// </summary>
		public bool ConfigureMode<TGameModeConfiguration>( GameMode gameMode, TGameModeConfiguration conf ) {
			if( !running ) {
				var gameModeScheduled = GetGameMode( gameMode ) as ConfigurableGameMode<TGameModeConfiguration>;
				if( gameModeScheduled != null ) {
					return gameModeScheduled.Configure( conf );
				}
			}
			return false;
		}

		/// <summary>
		/// Leaves conf unchanged when the mode has no matching configuration type.
		/// </summary>
		public void GetModeConfiguration<TGameModeConfiguration>( GameMode gameMode, ref TGameModeConfiguration conf ) {
			var gameModeScheduled = GetGameMode( gameMode ) as ConfigurableGameMode<TGameModeConfiguration>;
			if( gameModeScheduled != null ) {
				conf = gameModeScheduled.Configuration;
			}
		}

		public void BeginMode<TGameModeConfiguration>( GameMode gameMode, TGameModeConfiguration conf ) {
			if( !running ) {
				var gameModeScheduled = GetGameMode( gameMode ) as ConfigurableGameMode<TGameModeConfiguration>;
				if( gameModeScheduled != null && gameModeScheduled.Configure( conf ) ) {
					// RunningGameMode and its group are recorded even if Begin then fails; Running
					// tells which case happened.
					runningGameMode = gameModeScheduled.Mode;
					runningGameModeGroup = gameModeScheduled.Group;
					running = gameModeScheduled.Begin();
				}
			}
		}

		public void BeginMode( GameMode gameMode ) {
			if( !running ) {
				var gameModeScheduled = GetGameMode( gameMode );
				if( gameModeScheduled != null ) {
					runningGameMode = gameModeScheduled.Mode;
					runningGameModeGroup = gameModeScheduled.Group;
					running = gameModeScheduled.Begin();
				}
			}
		}

		public void ExitMode() {
			if( running ) {
				var gameModeScheduled = GetGameMode( runningGameMode );
				// Looks the mode up by the recorded id, so the mode must still be in the table.
				running = !gameModeScheduled.End();
			}
		}
		#endregion

		#region Properties
		public bool Initialized		{ get { return initialized; } }
		public bool Running			{ get { return running; } }

		public GameMode RunningGameMode			{ get { return runningGameMode; } }
		public GameModeGroup RunningGameModeGroup	{ get { return runningGameModeGroup; } }
		#endregion
	}
}
