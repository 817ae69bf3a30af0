/*
 * Keeps the former controller API only as obsolete members whose Obsolete attribute is marked as
 * an error, so any call to them fails to compile and their empty bodies never run. The class adds
 * just a parameterless constructor, so an instance otherwise behaves as a MultiplayerConnector,
 * where the same operations take a prepared command object plus optional result and completion
 * callbacks.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Multiplayer {
	public class DefaultMultiplayerController : MultiplayerConnector {
		
		public DefaultMultiplayerController() : base(){}

		/// <summary>
		/// Each member below carries the same message; the second attribute argument being true is
		/// what turns a use into a compile error rather than a warning.
		/// </summary>
		[Obsolete ("DefaultMultiplayerController is deprecated, please use MultiplayerController instead.", true)]
		public void ConnectAccount(AccountCredentials credentials, Action<AccountCredentials> onConnectAccount = null, Action<MultiplayerCommand> onCommandComplete = null){}

		[Obsolete ("DefaultMultiplayerController is deprecated, please use MultiplayerController instead.", true)]
		public void ConnectPlayer(ServerPlayer player, Action<ServerPlayer> onConnectPlayer = null, Action<MultiplayerCommand> onCommandComplete = null){}
		
		[Obsolete ("DefaultMultiplayerController is deprecated, please use MultiplayerController instead.", true)]
		public void CreateMatch(
			AccountCredentials credentials, 
			ServerMatch match, 
			Action<ServerMatch> onMatchCreate = null, 
			Action<MultiplayerCommand> onCommandComplete = null
		){}
		
		[Obsolete ("DefaultMultiplayerController is deprecated, please use MultiplayerController instead.", true)]
		public void GetMatches(AccountCredentials credentials, Action<System.Collections.Generic.List<ServerMatch>> onMatchList = null, Action<MultiplayerCommand> onCommandComplete = null){}
		
		[Obsolete ("DefaultMultiplayerController is deprecated, please use MultiplayerController instead.", true)]
		public void GetLeaderboards(Action<System.Collections.Generic.List<ServerLeaderboard>> onLeaderboardList = null, Action<MultiplayerCommand> onCommandComplete = null){}
		
		/// <summary>
		/// Two UpdateMatch overloads exist, one without callbacks; both take the turn options as a
		/// params array, so they can be listed inline or omitted.
		/// </summary>
		[Obsolete ("DefaultMultiplayerController is deprecated, please use MultiplayerController instead.", true)]
		public void UpdateMatch(AccountCredentials credentials, ServerMatch match, params UpdateTurnCommand.UpdateTurnOption[] options){}

	 	[Obsolete ("DefaultMultiplayerController is deprecated, please use MultiplayerController instead.", true)]
		public void UpdateMatch(
			AccountCredentials credentials, ServerMatch match, 
			Action<ServerMatch> onMatchUpdate, 
			Action<MultiplayerCommand> onCommandComplete, 
			params UpdateTurnCommand.UpdateTurnOption[] options
		){}
		
		[Obsolete ("DefaultMultiplayerController is deprecated, please use MultiplayerController instead.", true)]
		public void ResignMatch(
			ServerPlayer player, ServerMatch match, 
			Action<ServerMatch> onMatchResign = null,
			Action<MultiplayerCommand> onCommandComplete = null
		){}
		
	}
	
}
