/*
 * Runs Facebook friends-list commands when the connector is initialized and a network is
 * reachable, and re-raises each command's completion as OnFriendsListCommandComplete.
 */
using System;

namespace Multiplayer {

	public class FacebookConnector : RemoteConnector {
		
		public event Action<FriendsListCommand> OnFriendsListCommandComplete;
		
		public FacebookConnector(): base(){}
		
		/// <summary>
		/// Subscribers are dropped before the base call, which is what marks the connector
		/// uninitialized.
		/// </summary>
		override protected bool OnDispose() {
			OnFriendsListCommandComplete = null;
			return base.OnDispose();
		}
		
		public void GetFriends<TFriendsListCommand>(
			TFriendsListCommand cmd, 
			Action<System.Collections.Generic.List<AccountCredentials>> onFriendsList = null,
			Action<FacebookCommand> onCommandComplete = null
		)where TFriendsListCommand : FriendsListCommand {
			// When inactive the command is neither subscribed nor executed, so no callback fires.
			if(Active){
				cmd.OnFacebookCommandComplete += HandleOnFriendsListCommandComplete;
				if(onFriendsList != null) cmd.OnFriendsListUpdate += onFriendsList;
				if(onCommandComplete != null) cmd.OnFacebookCommandComplete += onCommandComplete;
				cmd.Execute();
			}
		}
		
		private void HandleOnFriendsListCommandComplete (FacebookCommand cmd){
			if(OnFriendsListCommandComplete != null) OnFriendsListCommandComplete(cmd as FriendsListCommand);
		}
		
	}

}
