/*
 * Resign request for one match, sent as POST with the ResignMatch preset, a page and row count of
 * 0, and its own command ID.
 */
namespace Multiplayer {
    public class ResignMatchCommand : MatchCommand {

        private const string PublicID = "ResignMatchCommand";


        public ResignMatchCommand(SessionAuth auth, Match match, Profile profile) :
            base(PublicID, auth, match, profile, 0, 0, MatchResourcePresets.ResignMatch, RequestMethod.Post) { }


        public static ResignMatchCommand Create(SessionAuth auth, Match match, Profile profile) {
            return new ResignMatchCommand (auth, match, profile);
        }

    }

}
