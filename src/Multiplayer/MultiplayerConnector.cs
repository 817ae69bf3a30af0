/*
 * Runs multiplayer commands for account connection, player upload, player and match lists, match
 * creation, turn updates, resignation and leaderboards. Each public method takes a command the
 * caller has built, subscribes this connector's own completion handler, adds the optional result
 * and completion callbacks, and then executes it, but only while Active, meaning initialized and a
 * network is reachable; otherwise the command is dropped silently and no callback fires. The
 * private handlers turn the generic command completion into a typed connector event, which
 * MultiplayerControllerBroadcast subscribes to for most operations.
 */
using Multiplayer;
using System;

namespace Multiplayer {
	
	public class MultiplayerConnector : RemoteConnector {
		
		public event Action<ConnectAccountCommand> OnConnectAccountCommandComplete;
		public event Action<UploadPlayerCommand> OnUploadPlayerCommandComplete;
		public event Action<PlayersListCommand> OnPlayersListCommandComplete;
		public event Action<CreateMatchCommand> OnCreateMatchCommandComplete;
		public event Action<UpdateTurnCommand> OnUpdateMatchCommandComplete;
		public event Action<ResignMatchCommand> OnResignMatchCommandComplete;
		public event Action<MatchListCommand> OnGetMatchesCommandComplete;
		public event Action<LeaderboardCommand> OnGetLeaderboardsCommandComplete;
		
		public MultiplayerConnector():base(){}
		
		/// <summary>
		/// Clears every subscriber to the eight events, including those added by
		/// MultiplayerControllerBroadcast, before the base call marks the connector uninitialized;
		/// listeners must subscribe again after a later Init.
		/// </summary>
		override protected bool OnDispose() {
			OnConnectAccountCommandComplete = null;
			OnUploadPlayerCommandComplete = null;
			OnPlayersListCommandComplete = null;
			OnCreateMatchCommandComplete = null;
			OnUpdateMatchCommandComplete = null;
			OnResignMatchCommandComplete = null;
			OnGetMatchesCommandComplete = null;
			OnGetLeaderboardsCommandComplete = null;
			return base.OnDispose();
		}

		public void ConnectAccount<TConnectAccountCommand>(
			TConnectAccountCommand cmd, 
			Action<Account> onConnectAccount = null, 
			Action<MultiplayerCommand> onCommandComplete = null
		) where TConnectAccountCommand : ConnectAccountCommand {
			// Handlers are added to the passed command itself, so they stay attached as long as it
			// does; the connector's handler is added before the caller's completion callback.
			if(Active){
				cmd.OnMultiplayerCommandComplete += HandleOnConnectAccountCommandComplete;
				// onConnectAccount receives an Account, unlike the other methods, whose result
				// callbacks take lists or a ServerMatch.
				if(onConnectAccount != null) cmd.OnConnectAccount += onConnectAccount;
				if(onCommandComplete != null) cmd.OnMultiplayerCommandComplete += onCommandComplete;
				cmd.Execute ();
			}
		}
		
		public void UploadPlayer<TUploadPlayerCommand>(
			TUploadPlayerCommand cmd, 
			Action<System.Collections.Generic.List<MultiplayerCharacter>> onUploadPlayer = null, 
			Action<MultiplayerCommand> onCommandComplete = null
		) where TUploadPlayerCommand : UploadPlayerCommand {
			// Same pattern as ConnectAccount; onUploadPlayer receives the list of characters the
			// command reports.
			if(Active){
				cmd.OnMultiplayerCommandComplete += HandleOnUploadPlayerCommandComplete;
				if(onUploadPlayer != null) cmd.OnUploadPlayer += onUploadPlayer;
				if(onCommandComplete != null) cmd.OnMultiplayerCommandComplete += onCommandComplete;
				cmd.Execute ();
			}
		}
			
		public void GetPlayers<TPlayersListCommand>(
			TPlayersListCommand cmd,
			Action<System.Collections.Generic.List<MultiplayerCharacter>> onPlayersList = null,
			Action<MultiplayerCommand> onCommandComplete = null
		)where TPlayersListCommand : PlayersListCommand {
			// Same pattern; the connector-level OnPlayersListCommandComplete fires for every
			// completed players-list command run here, whether or not callbacks were passed.
			if(Active){
				cmd.OnMultiplayerCommandComplete += HandleOnPlayersListCommandComplete;
				if(onPlayersList != null) cmd.OnPlayersListUpdate += onPlayersList;
				if(onCommandComplete != null) cmd.OnMultiplayerCommandComplete += onCommandComplete;
				cmd.Execute();
			}
		}

		public void CreateMatch<TCreateMatchCommand>(
			TCreateMatchCommand cmd, 
			Action<ServerMatch> onMatchCreate = null, 
			Action<MultiplayerCommand> onCommandComplete = null
		) where TCreateMatchCommand : CreateMatchCommand {
			// Same pattern; onMatchCreate receives the ServerMatch the command reports as created.
			if(Active){
				cmd.OnMultiplayerCommandComplete += HandleOnCreateMatchCommandComplete;
				if(onMatchCreate != null) cmd.OnMatchCreate += onMatchCreate;
				if(onCommandComplete != null) cmd.OnMultiplayerCommandComplete += onCommandComplete;
				cmd.Execute ();
			}
		}
		
		public void GetMatches<TMatchListCommand>(
			TMatchListCommand cmd, 
			Action<System.Collections.Generic.List<ServerMatch>> onMatchList = null, 
			Action<MultiplayerCommand> onCommandComplete = null
		) where TMatchListCommand : MatchListCommand {
			// Same pattern; onMatchList receives the list of ServerMatch values the command
			// reports.
			if(Active){
				cmd.OnMultiplayerCommandComplete += HandleOnGetMatchesCommandComplete;
				if(onMatchList != null) cmd.OnMatchListUpdate += onMatchList;
				if(onCommandComplete != null) cmd.OnMultiplayerCommandComplete += onCommandComplete;
				cmd.Execute();
			}
		}
		
		public void GetLeaderboards<TLeaderboardsCommand>(
			TLeaderboardsCommand cmd, 
			Action<System.Collections.Generic.List<ServerLeaderboard>> onLeaderboardList = null, 
			Action<MultiplayerCommand> onCommandComplete = null
		) where TLeaderboardsCommand : LeaderboardCommand {
			// Same pattern for leaderboards; MultiplayerControllerBroadcast does not forward
			// OnGetLeaderboardsCommandComplete, so only direct subscribers of this connector hear
			// it.
			if(Active){
				cmd.OnMultiplayerCommandComplete += HandleOnGetLeaderboardsCommandComplete;
				if(onLeaderboardList != null) cmd.OnLeaderboardsUpdate += onLeaderboardList;
				if(onCommandComplete != null) cmd.OnMultiplayerCommandComplete += onCommandComplete;
				cmd.Execute();
			}
		}
		
		/// <summary>
		/// Unlike the other methods, both callbacks here have no default and must be passed
		/// explicitly, though null is accepted for either.
		/// </summary>
		public void UpdateMatch<TUpdateTurnCommand>(
			TUpdateTurnCommand cmd, 
			Action<ServerMatch> onMatchUpdate, 
			Action<MultiplayerCommand> onCommandComplete
		) where TUpdateTurnCommand : UpdateTurnCommand {
			if(Active){
				cmd.OnMultiplayerCommandComplete += HandleOnUpdateMatchCommandComplete;
				if(onMatchUpdate != null) cmd.OnMatchUpdate += onMatchUpdate;
				if(onCommandComplete != null) cmd.OnMultiplayerCommandComplete += onCommandComplete;
				cmd.Execute();
			}
		}
		
		public void ResignMatch<TResignMatchCommand>(
			TResignMatchCommand cmd, 
			Action<ServerMatch> onMatchResign = null,
			Action<MultiplayerCommand> onCommandComplete = null
		) where TResignMatchCommand : ResignMatchCommand {
			// Same pattern; onMatchResign receives a ServerMatch from the command.
			if(Active){
				cmd.OnMultiplayerCommandComplete += HandleOnResignMatchCommandComplete;
				if(onMatchResign != null) cmd.OnMatchResign += onMatchResign;
				if(onCommandComplete != null) cmd.OnMultiplayerCommandComplete += onCommandComplete;
				cmd.Execute ();
			}
		}
		
		/// <summary>
		/// Each handler casts with as, so a command of an unexpected type reaches subscribers as
		/// null rather than throwing.
		/// </summary>
		private void HandleOnConnectAccountCommandComplete(MultiplayerCommand cmd){
			if(OnConnectAccountCommandComplete != null) OnConnectAccountCommandComplete(cmd as ConnectAccountCommand);
		}
		
		private void HandleOnUploadPlayerCommandComplete(MultiplayerCommand cmd){
			if(OnUploadPlayerCommandComplete != null) OnUploadPlayerCommandComplete(cmd as UploadPlayerCommand);
		}
		
		private void HandleOnPlayersListCommandComplete(MultiplayerCommand cmd){
			if(OnPlayersListCommandComplete != null) OnPlayersListCommandComplete(cmd as PlayersListCommand);
		}
		
		private void HandleOnCreateMatchCommandComplete(MultiplayerCommand cmd){
			if(OnCreateMatchCommandComplete != null) OnCreateMatchCommandComplete(cmd as CreateMatchCommand);
		}
		
		private void HandleOnGetMatchesCommandComplete(MultiplayerCommand cmd){
			if(OnGetMatchesCommandComplete != null) OnGetMatchesCommandComplete(cmd as MatchListCommand);
		}
		
		private void HandleOnGetLeaderboardsCommandComplete(MultiplayerCommand cmd){
			if(OnGetLeaderboardsCommandComplete != null) OnGetLeaderboardsCommandComplete(cmd as LeaderboardCommand);
		}
		
		private void HandleOnUpdateMatchCommandComplete(MultiplayerCommand cmd){
			if(OnUpdateMatchCommandComplete != null) OnUpdateMatchCommandComplete(cmd as UpdateTurnCommand);
		}
		
		private void HandleOnResignMatchCommandComplete(MultiplayerCommand cmd){
			if(OnResignMatchCommandComplete != null) OnResignMatchCommandComplete(cmd as ResignMatchCommand);
		}
		
	}
	
}
