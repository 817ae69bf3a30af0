/*
 * Keeps the local player's friends as accounts: Retrieve runs a friends-list command through the
 * Facebook connector, and the update handler rebuilds the list, dropping repeated user names, then
 * raises OnFriendsListRetrieved.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer {
	
	public class FriendsList {
		
		public event Action OnFriendsListRetrieved;
		
		private AccountCredentials _credentials;
		private List<MultiplayerAccount> _friends;
		private FacebookConnector _connector;
		
		public FriendsList(AccountCredentials credentials, FacebookConnector connector){
			_connector = connector;
			_credentials = credentials;
			_friends = new List<MultiplayerAccount>();
			// Initializes the connector if needed, since GetFriends does nothing on an
			// uninitialized connector.
			if(!_connector.Initialized){
				_connector.Init();
			}
		}
		
		public void Retrieve (Action<List<AccountCredentials>> onFriendsList = null){
			// Unauthorized credentials make this a no-op, and no callback is invoked.
			if(_credentials.Authorized){
				FriendsListCommand cmd = new FriendsListCommand(_credentials);
				cmd.OnFriendsListUpdate += HandleOnFriendsListUpdate;
				if(onFriendsList != null) cmd.OnFriendsListUpdate += onFriendsList;
				_connector.GetFriends(cmd);
			}
		}

		private void HandleOnFriendsListUpdate (List<AccountCredentials> friends){
			// Cleared first so each update replaces the list instead of adding to it; an empty
			// result leaves zero friends.
			_friends.Clear();
			for(int friendIndex = 0; friendIndex < friends.Count; friendIndex++){
				AddFriend(friends[friendIndex]);
			}
			if(OnFriendsListRetrieved != null) OnFriendsListRetrieved();
		}
		
		private void AddFriend(AccountCredentials friendCredentials){
			if(!FriendExists(friendCredentials)){
				MultiplayerAccount account = new MultiplayerAccount(friendCredentials, new MultiplayerConnector());
				_friends.Add(account);
			}
		}
		
		public bool FriendExists(AccountCredentials friendCredentials){
			for(int friendIndex = 0; friendIndex < _friends.Count; friendIndex++){
				// Matches by UserName only; for example, two entries with the same user name and
				// different display names keep just the first.
				if(_friends[friendIndex].Credentials.UserName == friendCredentials.UserName)
					return true;
			}
			return false;
		}
		
		public MultiplayerAccount GetFriendByIndex(int index){
			if(index >= 0 && index < _friends.Count){
				return _friends[index];
			}else {
				return null;
			}
		}
		
		public int Count{
			get{
				return _friends.Count;
			}
		}
		
		public MultiplayerAccount this[int index]{
			get{
				return GetFriendByIndex(index);
			}
		}
	}
}
