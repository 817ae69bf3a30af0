/*
 * Connects an account through a multiplayer connector. On login, a connect-account command goes to
 * the server. When it completes, the reply's credentials replace the local ones and the account
 * raises its connect notification.
 */
using System;

namespace Multiplayer {
	public class MultiplayerAccount : Account {
		private MultiplayerConnector _connector;
		private CharactersList _characters;
		private FriendsList _friends;
		
		public MultiplayerAccount(AccountCredentials credentials, MultiplayerConnector connector) : base(credentials) {
			_connector = connector;
			// The connector is initialized at most once, so a connector that is already
			// initialized can be shared between accounts.
			if (!_connector.Initialized) {
				_connector.Init ();
			}

			// The character list gets a new connector of its own instead of the one passed in, and
			// the friend list works through a Facebook connector.
			_characters = new CharactersList(credentials, new MultiplayerConnector());
			_friends = new FriendsList(credentials, new FacebookConnector());
		}

		protected override void OnLoginRequest(Action<Account> onConnect) {
			ConnectAccountCommand cmd = ConnectAccountCommand.Create(this);
			cmd.OnMultiplayerCommandComplete += HandleOnMultiplayerCommandComplete;
			cmd.OnConnectAccount += onConnect;
			_connector.ConnectAccount(cmd, null, null);
		}

		private void HandleOnMultiplayerCommandComplete (MultiplayerCommand cmd) {
			var castedCmd = cmd as ConnectAccountCommand;
			InternalOnLoginEnded(castedCmd.AuthCredentials);
		}

		protected override void OnLogoutRequest(Action<Account> onDisconnect) {
			NotifyOnAccountDisconnect();
		}

		private void InternalOnLoginEnded(AccountCredentials authCredentials) {
			// Credentials change only when the reply's user name equals the current one. A reply
			// for any other user changes nothing and raises no connect notification.
			if(authCredentials.UserName == _credentials.UserName) {
				_credentials = authCredentials; // Setup server credentials
				NotifyOnAccountConnect();
			}
		}

		public MultiplayerConnector AccountConnector {
			get {
				return _connector;
			}
		}

		public CharactersList AccountCharacters {
			get {
				return _characters;
			}
		}

		public FriendsList AccountFriends {
			get {
				return _friends;
			}
		}
	}
}
