/*
 * Single match retrieval, sent as GET with the RetrieveMatch preset, a page and row count of 0,
 * and its own command ID.
 */
namespace Multiplayer {
    public class RetrieveMatchCommand : MatchCommand {

        private const string PublicID = "RetrieveMatchCommand";


        public RetrieveMatchCommand(SessionAuth auth, Match match, Profile profile) :
            base(PublicID, auth, match, profile, 0, 0, MatchResourcePresets.RetrieveMatch, RequestMethod.Get) { }


        public static RetrieveMatchCommand Create(SessionAuth auth, Match match, Profile profile) {
            return new RetrieveMatchCommand (auth, match, profile);
        }

    }

}
