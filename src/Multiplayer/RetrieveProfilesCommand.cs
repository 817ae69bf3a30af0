/*
 * Lists the auth player's profiles as GET with RetrieveProfiles (6291604): /player, the player ID
 * and /profiles, plus page and rows_per_page queries that are null when zero or less.
 */
namespace Multiplayer {
    public class RetrieveProfilesCommand : ProfileCommand {
        
        private const string PublicID = "RetrieveProfilesCommand";
        
        public RetrieveProfilesCommand(SessionAuth auth, int page, int rows) :
            base(PublicID, auth, null, page, rows, ProfileResourcePresets.RetrieveProfiles, RequestMethod.Get) { }

        public static RetrieveProfilesCommand Create(SessionAuth auth, int page, int rows) {
            return new RetrieveProfilesCommand (auth, page, rows);
        }

    }

}
