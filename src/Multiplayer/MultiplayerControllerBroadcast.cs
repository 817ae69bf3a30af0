/*
 * Merges the completion events of several MultiplayerConnector instances into one set of events,
 * so listeners subscribe once regardless of which connector ran the command. Six of the
 * connectors' events are forwarded; players-list and leaderboard completions are not. While
 * Enabled is false, completions are dropped, not queued. Dispose detaches from every added
 * connector and clears this object's subscribers.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer {
	
	public class MultiplayerControllerBroadcast {
		
		private List<MultiplayerConnector> controllers;
		
		public event Action<ConnectAccountCommand> OnConnectAccountComplete;
		public event Action<UploadPlayerCommand> OnUploadPlayerComplete;
		public event Action<CreateMatchCommand> OnCreateMatchComplete;
		public event Action<MatchListCommand> OnMatchListComplete;
		public event Action<UpdateTurnCommand> OnUpdateTurnComplete;
		public event Action<ResignMatchCommand> OnResignMatchComplete;
		
		private bool _enabled = true;
		
		/// <summary>
		/// These events are static, so they are shared by all instances and fire when any
		/// instance's Enabled changes.
		/// </summary>
		public static event Action OnEnabled;
		public static event Action OnDisabled;
		
		public MultiplayerControllerBroadcast(){
			controllers = new List<MultiplayerConnector>();
		}
		
		public bool Enabled {
			get { return _enabled; }
			set {
				// Only a change fires an event; for example, setting false twice in a row raises
				// OnDisabled once.
				if(_enabled != value){
					_enabled = value;
					if(_enabled && OnEnabled != null){
						OnEnabled();
					} else if (!_enabled && OnDisabled != null){
						OnDisabled();
					}
				}
			}
		}
		
		public void AddController(MultiplayerConnector controller){
			// No duplicate check: adding the same connector twice subscribes twice, so each of its
			// completions is raised twice here.
			controllers.Add(controller);
			RegisterCallbacks(controller);
		}
		
		private void RegisterCallbacks(MultiplayerConnector controller){
			controller.OnConnectAccountCommandComplete += HandleOnConnectAccountCommandComplete;
			controller.OnUploadPlayerCommandComplete += HandleOnUploadPlayerCommandComplete;
			controller.OnCreateMatchCommandComplete += HandleOnCreateMatchCommandComplete;
			controller.OnGetMatchesCommandComplete += HandleOnGetMatchesCommandComplete;
			controller.OnUpdateMatchCommandComplete += HandleOnUpdateMatchCommandComplete;
			controller.OnResignMatchCommandComplete += HandleOnResignMatchCommandComplete;
		}
		
		
		private void UnregisterCallbacks(MultiplayerConnector controller){
			controller.OnConnectAccountCommandComplete -= HandleOnConnectAccountCommandComplete;
			controller.OnUploadPlayerCommandComplete -= HandleOnUploadPlayerCommandComplete;
			controller.OnCreateMatchCommandComplete -= HandleOnCreateMatchCommandComplete;
			controller.OnGetMatchesCommandComplete -= HandleOnGetMatchesCommandComplete;
			controller.OnUpdateMatchCommandComplete -= HandleOnUpdateMatchCommandComplete;
			controller.OnResignMatchCommandComplete -= HandleOnResignMatchCommandComplete;
		}
		
		/// <summary>
		/// The static OnEnabled and OnDisabled subscribers are not cleared here.
		/// </summary>
		public void Dispose(){
			OnConnectAccountComplete = null;
			OnUploadPlayerComplete = null;
			OnCreateMatchComplete = null;
			OnMatchListComplete = null;
			OnUpdateTurnComplete = null;
			OnResignMatchComplete = null;
			// Detaching before Clear is needed; otherwise the connectors would keep calling this
			// object's handlers after disposal.
			for(int controllerIndex = 0; controllerIndex < controllers.Count; controllerIndex++){
				UnregisterCallbacks(controllers[controllerIndex]);
			}
			controllers.Clear();
		}
		
		private void HandleOnResignMatchCommandComplete(ResignMatchCommand obj){
			RaiseEvent<ResignMatchCommand>(OnResignMatchComplete, obj);
		}

		private void HandleOnUpdateMatchCommandComplete(UpdateTurnCommand obj){
			RaiseEvent<UpdateTurnCommand>(OnUpdateTurnComplete, obj);
		}
		
		private void HandleOnGetMatchesCommandComplete(MatchListCommand obj){
			RaiseEvent<MatchListCommand>(OnMatchListComplete, obj);
		}
		
		private void HandleOnCreateMatchCommandComplete(CreateMatchCommand obj){
			RaiseEvent<CreateMatchCommand>(OnCreateMatchComplete, obj);
		}
		
		private void HandleOnUploadPlayerCommandComplete(UploadPlayerCommand obj){
			RaiseEvent<UploadPlayerCommand>(OnUploadPlayerComplete, obj);
		}
		
		private void HandleOnConnectAccountCommandComplete(ConnectAccountCommand obj){
			RaiseEvent<ConnectAccountCommand>(OnConnectAccountComplete, obj);
		}
		
		/// <summary>
		/// The event field is passed as a delegate value, so the subscribers present when the
		/// handler runs are the ones invoked; a disabled broadcaster skips them all.
		/// </summary>
		private void RaiseEvent<TActionParam>(Action<TActionParam> action, TActionParam param){
			if(_enabled && action != null) {
				Action<TActionParam> a = action;
				if (a != null) {
					a(param);
				}
			}
		}
	}
	
}
