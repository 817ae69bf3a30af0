/*
 * Joins a match with a POST match command. The JoinMatch preset encodes /match, the match's server
 * id and /join as path parts and the profile id as a query, so the match must not be null.
 */
namespace Multiplayer {
    public class JoinMatchCommand : MatchCommand {
        private const string PublicID = "JoinMatchCommand";

        public JoinMatchCommand(SessionAuth auth, Match match, Profile profile)
            : base("JoinMatchCommand", auth, match, profile, 0, 0, 
                   MatchCommand.MatchResourcePresets.JoinMatch,
                   RequestMethod.Post) { }

        public static JoinMatchCommand Create(SessionAuth auth, Match match, Profile profile) {
            return new JoinMatchCommand(auth, match, profile);
        }
    }
}
