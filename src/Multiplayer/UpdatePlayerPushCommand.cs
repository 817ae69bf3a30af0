/*
 * Push-token update for a player, passing auth, the player, the iOS and Android tokens and the
 * language to PlayerCommand. Its command ID is public, so code outside the class can read it.
 */
namespace Multiplayer {
    public class UpdatePlayerPushCommand : PlayerCommand {

        public const string PublicID = "UpdatePlayerPushCommand";


        public UpdatePlayerPushCommand(SessionAuth auth, Player player, string iosToken, string androidToken, string pushLanguage) :
            base(PublicID, auth, player, iosToken, androidToken, pushLanguage) { }


        public static UpdatePlayerPushCommand Create(SessionAuth auth, Player player, string iosToken, string androidToken, string pushLanguage) {
            return new UpdatePlayerPushCommand (auth, player, iosToken, androidToken, pushLanguage);
        }

    }

}
