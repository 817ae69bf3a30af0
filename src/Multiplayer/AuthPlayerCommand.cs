/*
 * Authenticates a player with a POST player command built on the AuthPlayer preset, first making
 * sure the shared OAuth2 plugin is set up from the session's id and token.
 */
namespace Multiplayer {
    using System;

    public class AuthPlayerCommand : PlayerCommand {
        public const string PublicID = "AuthPlayerCommand";

        private SessionAuth _auth;

        public AuthPlayerCommand(SessionAuth auth, Player player)
            : base("AuthPlayerCommand", auth, player, 0, 0,
                   PlayerProfileCommand.PlayerResourcePresets.AuthPlayer,
                   RequestMethod.Post) {

            _auth = auth;
        }

        public static AuthPlayerCommand Create(SessionAuth auth, Player player) {
            return new AuthPlayerCommand(auth, player);
        }

        protected override void Hook_PreSending(Action release) {

            // Sending waits for the callback: Init is handed release to call once it is done, and
            // if the plugin is already set up, release runs at once.
            if (!APIOauth2Plugin.Instance.initialized) {

                APIOauth2Plugin.Instance.Init("https://server-test.game-server.example/oauth2/token", "demoapp", _auth.facebookId, _auth.facebookToken, release);
            }
            else {

                release();
            }
        }
    }
}
