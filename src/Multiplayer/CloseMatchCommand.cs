/*
 * Closes a match with a POST match command. The CloseMatch preset encodes /match, the match's
 * server id and /close as path parts and the profile id as a query, so the match must not be null.
 */
namespace Multiplayer {
    public class CloseMatchCommand : MatchCommand {
        private const string PublicID = "CloseMatchCommand";

        public CloseMatchCommand(SessionAuth auth, Match match, Profile profile)
            : base("CloseMatchCommand", auth, match, profile, 0, 0,
                   MatchCommand.MatchResourcePresets.CloseMatch,
                   RequestMethod.Post) { }

        public static CloseMatchCommand Create(SessionAuth auth, Match match, Profile profile) {
            return new CloseMatchCommand(auth, match, profile);
        }
    }
}
