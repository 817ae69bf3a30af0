using System;
using System.Collections.Generic;
using UnityEngine;

namespace Multiplayer {
	/// <summary>
	/// Turns static command events into one set of game-wide events that can be switched on and off
	/// together.
	/// </summary>
	public class MultiplayerCommandsBroadcast {

		/// <summary>
		/// Occurs when a leaderboards retrieve operation completes.
		/// </summary>
		public static event Action<List<ServerLeaderboard>> OnLeaderboardsUpdate;

		/// <summary>
		/// Occurs when a match list retrieve operation completes.
		/// </summary>
		public static event Action<List<ServerMatch>> OnMatchListUpdate;
		/// <summary>
		/// Occurs when a match retrieve operation completes.
		/// </summary>
		public static event Action<ServerMatch> OnMatchUpdate;
		/// <summary>
		/// Occurs when a match creation operation completes.
		/// </summary>
		public static event Action<ServerMatch> OnMatchCreate;
		/// <summary>
		/// Occurs when a match got a new turn.
		/// </summary>
		public static event Action<ServerMatch> OnTurnUpdate;
		/// <summary>
		/// Occurs when a match got a another player play.
		/// </summary>
		public static event Action<ServerMatch> OnPlayerUpdate;
		/// <summary>
		/// Occurs when a match completes a turn change.
		/// </summary>
		public static event Action<ServerMatch> OnTurnComplete;
		/// <summary>
		/// Occurs when a match complets its all turns.
		/// </summary>
		public static event Action<ServerMatch> OnMatchComplete;
		/// <summary>
		/// Occurs when a match is finished by a player resignation.
		/// </summary>
		public static event Action<ServerMatch> OnMatchResign;


		private static void _onLeaderboardsUpdate(List<ServerLeaderboard> leaderboards) {
			RaiseEvent(OnLeaderboardsUpdate, leaderboards);
		}


		private static void _onMatchListUpdate(List<ServerMatch> matches) {
			RaiseEvent(OnMatchListUpdate, matches);
		}

		private static void _onMatchUpdate(ServerMatch match) {
			RaiseEvent(OnMatchUpdate, match);
		}

		private static void _onMatchCreate(ServerMatch match) {
			RaiseEvent(OnMatchCreate, match);
		}

		private static void _onTurnUpdate(ServerMatch match) {
			RaiseEvent(OnTurnUpdate, match);
		}

		private static void _onPlayerUpdate(ServerMatch match) {
			RaiseEvent(OnPlayerUpdate, match);
		}

		private static void _onTurnComplete(ServerMatch match) {
			RaiseEvent(OnTurnComplete, match);
		}

		private static void _onMatchComplete(ServerMatch match) {
			RaiseEvent(OnMatchComplete, match);
		}

		private static void _onMatchResign(ServerMatch match) {
			RaiseEvent(OnMatchResign, match);
		}

		private static bool _initialized = false;

		/// <summary>
		/// Repeat calls do nothing, so handlers are attached only once and the enabled value passed
		/// later is ignored.
		/// </summary>
		public static void Init (bool enabled = true) {
			if (!_initialized) {
				LeaderboardCommand.OnGlobalLeaderboardsUpdate += _onLeaderboardsUpdate;
				MatchListCommand.OnGlobalMatchListUpdate += _onMatchListUpdate;
				MatchCommand.OnGlobalMatchUpdate += _onMatchUpdate;
				CreateMatchCommand.OnGlobalMatchCreate += _onMatchCreate;
				UpdateTurnCommand.OnGlobalTurnUpdate += _onTurnUpdate;
				UpdateTurnCommand.OnGlobalPlayerUpdate += _onPlayerUpdate;
				UpdateTurnCommand.OnGlobalTurnComplete += _onTurnComplete;
				UpdateTurnCommand.OnGlobalMatchComplete += _onMatchComplete;
				ResignMatchCommand.OnGlobalMatchResign += _onMatchResign;

				Enabled = enabled;
				_initialized = true;
			}
		}

		private static bool _enabled;

		public static bool Enabled {
			get { return _enabled; }
			// OnEnabled or OnDisabled is raised only when the value actually changes.
			set {
				if (_enabled != value) {
					_enabled = value;
					if (_enabled && OnEnabled != null) {
						RaiseEvent(OnEnabled);
					} else if (!_enabled && OnDisabled != null) {
						RaiseEvent(OnDisabled);
					}
				}
			}
		}

		/// <summary>
		/// Occurs when a broadcast of commands is enabled.
		/// </summary>
		public static event Action OnEnabled;

		/// <summary>
		/// Occurs when a broadcast of commands is disabled.
		/// </summary>
		public static event Action OnDisabled;

		/// <summary>
		/// This overload ignores the enabled flag, so the enable and disable notices themselves
		/// always go out.
		/// </summary>
		private static void RaiseEvent(Action action) {
			if (action != null) {
				action();
			}
		}

		/// <summary>
		/// While broadcasting is disabled, every command event is dropped rather than queued.
		/// </summary>
		private static void RaiseEvent<TActionParam>(Action<TActionParam> action, TActionParam param) {
			if (_enabled && action != null) {
				action(param);
			}
		}
	}
}
