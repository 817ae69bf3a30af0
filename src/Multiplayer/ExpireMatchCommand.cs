/*
 * Expires a match with a POST match command. The ExpireMatch preset encodes /match, the match's
 * server id and /expire as path parts and the profile id as a query, so the match must not be
 * null.
 */
namespace Multiplayer {
    public class ExpireMatchCommand : MatchCommand {
        private const string PublicID = "ExpireMatchCommand";

        public ExpireMatchCommand(SessionAuth auth, Match match, Profile profile)
            : base("ExpireMatchCommand", auth, match, profile, 0, 0,
                MatchCommand.MatchResourcePresets.ExpireMatch,
                RequestMethod.Post) {

        }

        public static ExpireMatchCommand Create(SessionAuth auth, Match match, Profile profile) {
            return new ExpireMatchCommand(auth, match, profile);
        }
    }
}
